// The inventory example scene (written with the inventory stand-ins).
using UnityEngine;

public static partial class Scenes
{
    public static void Inventory()
    {
    }
}
