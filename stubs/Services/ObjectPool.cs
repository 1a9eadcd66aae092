// Stand-in for the object-pool extension the game uses (Recycle): a recycled object goes back to
// the pool, that is, it is deactivated until it is taken again.
using UnityEngine;

public static class ObjectPool
{
    public static void Recycle(this GameObject obj)
    {
        obj.SetActive(false);
    }
}
