using UnityEngine;

#pragma warning disable
[AddComponentMenu("NGUI/Examples/UI Storage Slot")]
public class UIStorageSlot : UIItemSlot
{
    public UIItemStorage storage;
    public int slot = 0;

    // Item in the storage at this slot
    protected override InvGameItem observedItem
    {
        get
        {
            return (storage != null) ? storage.GetItem(slot) : null;
        }
    }

    // Place the item into the storage
    protected override InvGameItem Replace(InvGameItem item)
    {
        // Without storage, the offered item is handed back so the caller keeps it.
        return (storage != null) ? storage.Replace(slot, item) : item;
    }
}
