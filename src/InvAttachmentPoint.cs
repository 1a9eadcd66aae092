using UnityEngine;

#pragma warning disable
/// <summary>
/// This script is attached to item attachment points, such as hands and head.
/// </summary>
[AddComponentMenu("NGUI/Examples/Item Attachment Point")]
public class InvAttachmentPoint : MonoBehaviour
{
    public InvBaseItem.Slot slot;

    GameObject mPrefab;
    GameObject mChild;

    /// <summary>
    /// Attach the specified prefab to this attachment point. Returns the instantiated child object.
    /// </summary>
    public GameObject Attach(GameObject prefab)
    {
        // Attaching the same prefab again keeps the current child. A different or null prefab
        // destroys the old child first.
        if (mPrefab != prefab)
        {
            mPrefab = prefab;

            if (this.mChild != null)
            {
                Destroy(this.mChild);
            }

            if (mPrefab != null)
            {
                Transform t = transform;
                mChild = Instantiate(mPrefab, t.position, t.rotation) as GameObject;
                Transform ct = mChild.transform;
                // The child is parented first, then its local transform is reset. This places it
                // exactly on the point, with the point's rotation and unit scale.
                ct.parent = t;
                ct.localPosition = Vector3.zero;
                ct.localRotation = Quaternion.identity;
                ct.localScale = Vector3.one;
            }
        }
        return mChild;
    }
}
