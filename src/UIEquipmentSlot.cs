using UnityEngine;

#if UNITY_3_5
[AddComponentMenu("NGUI/Examples/UI Equipment Slot")]
#else
#pragma warning disable
[AddComponentMenu("NGUI/Examples/UI Equipment Slot")]
#endif
/// <summary>
/// This component goes straight onto the slot button. It links the slot with the item it should be displaying.
/// </summary>

public class UIEquipmentSlot : UIItemSlot
{
    public InvEquipment equipment;
    public InvBaseItem.Slot slot;

    // Game item this slot is linked to
    protected override InvGameItem observedItem
    {
        get
        {
            return (equipment != null) ? equipment.GetItem(slot) : null;
        }
    }

    // Get the item from the slot
    protected override InvGameItem Replace(InvGameItem item)
    {
        return (equipment != null) ? equipment.Replace(slot, item) : item;
    }
}
