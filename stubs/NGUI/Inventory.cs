// Stands in for NGUI's inventory example classes (global namespace), written from the game's callers
// (EquipItems, EquipRandomItem, UIEquipmentSlot, UIStorageSlot, InvAttachmentPoint): item databases
// looked up by id, items with a quality and a level, a character's equipment that attaches the item's
// prefab at its attachment point for the slot, a storage, and the slot that swaps the held item on click.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

/// <summary>An item kind as a database lists it.</summary>
public class InvBaseItem
{
    public enum Slot
    {
        None,
        Weapon,
        Shield,
        Head,
        Body
    }

    public string name = "";
    public Slot slot;
    public int minItemLevel = 1;
    public int maxItemLevel = 1;

    /// <summary>The prefab shown on the character while the item is equipped.</summary>
    public GameObject attachment;
}

/// <summary>One item a player has: its kind, a quality and a level.</summary>
public class InvGameItem
{
    public enum Quality
    {
        Broken,
        Poor,
        Worn,
        Plain,
        Common,
        Sturdy,
        Fine,
        Superior,
        Masterwork,
        Enchanted,
        Epic,
        Legendary
    }

    public readonly int id;
    public readonly InvBaseItem baseItem;
    public Quality quality = Quality.Common;
    public int itemLevel = 1;

    /// <param name="id">The database id it was made from.</param>
    public InvGameItem(int id, InvBaseItem baseItem)
    {
        this.id = id;
        this.baseItem = baseItem;
    }

    public string name
    {
        get { return baseItem != null ? quality + " " + baseItem.name : null; }
    }
}

/// <summary>
/// A list of item kinds. The databases in the running scene are listed; an id holds the database's
/// id in its upper 16 bits and the item's index in the database in its lower 16 bits.
/// </summary>
public class InvDatabase : MonoBehaviour
{
    private static readonly List<InvDatabase> mList = new List<InvDatabase>();

    public int databaseID;
    public List<InvBaseItem> items = new List<InvBaseItem>();

    public static List<InvDatabase> list
    {
        get
        {
            // Host.Reset drops the scene without disabling it; such databases are gone too.
            mList.RemoveAll(db => db == null);
            return mList;
        }
    }

    void OnEnable()
    {
        if (!mList.Contains(this)) mList.Add(this);
    }

    void OnDisable()
    {
        mList.Remove(this);
    }

    public static InvBaseItem FindByID(int id)
    {
        int dbID = id >> 16;
        int index = id & 0xFFFF;
        foreach (InvDatabase db in list)
            if (db.databaseID == dbID)
                return index < db.items.Count ? db.items[index] : null;
        return null;
    }
}

/// <summary>What a character wears, one item a slot; equipping shows the item's prefab at its attachment point.</summary>
public class InvEquipment : MonoBehaviour
{
    private readonly Dictionary<InvBaseItem.Slot, InvGameItem> mItems = new Dictionary<InvBaseItem.Slot, InvGameItem>();

    /// <summary>Puts the item into its own slot; returns what was there.</summary>
    public InvGameItem Equip(InvGameItem item)
    {
        if (item == null || item.baseItem == null) return null;
        return Replace(item.baseItem.slot, item);
    }

    public InvGameItem GetItem(InvBaseItem.Slot slot)
    {
        InvGameItem item;
        return mItems.TryGetValue(slot, out item) ? item : null;
    }

    /// <summary>
    /// Puts the item (or nothing) into the slot and returns what was there. An item made for
    /// another slot doesn't fit and is handed back.
    /// </summary>
    public InvGameItem Replace(InvBaseItem.Slot slot, InvGameItem item)
    {
        if (slot == InvBaseItem.Slot.None || (item != null && (item.baseItem == null || item.baseItem.slot != slot))) return item;
        InvGameItem previous = GetItem(slot);
        if (item != null) mItems[slot] = item;
        else mItems.Remove(slot);
        Attach(slot, item != null ? item.baseItem.attachment : null);
        return previous;
    }

    // The attachment point is the game's InvAttachmentPoint (built over this library, so named here
    // by its public members): each one of that slot under the character attaches the prefab.
    private void Attach(InvBaseItem.Slot slot, GameObject prefab)
    {
        foreach (MonoBehaviour mb in GetComponentsInChildren<MonoBehaviour>())
        {
            Type t = mb.GetType();
            if (t.Name != "InvAttachmentPoint") continue;
            FieldInfo field = t.GetField("slot");
            MethodInfo attach = t.GetMethod("Attach", new[] { typeof(GameObject) });
            if (field != null && attach != null && Equals(field.GetValue(mb), slot))
                attach.Invoke(mb, new object[] { prefab });
        }
    }
}

/// <summary>A numbered store of items.</summary>
public class UIItemStorage : MonoBehaviour
{
    private readonly List<InvGameItem> mItems = new List<InvGameItem>();

    public InvGameItem GetItem(int slot)
    {
        return slot >= 0 && slot < mItems.Count ? mItems[slot] : null;
    }

    /// <summary>Puts the item (or nothing) at the slot and returns what was there; a negative slot hands it back.</summary>
    public InvGameItem Replace(int slot, InvGameItem item)
    {
        if (slot < 0) return item;
        while (mItems.Count <= slot) mItems.Add(null);
        InvGameItem previous = mItems[slot];
        mItems[slot] = item;
        return previous;
    }
}

/// <summary>
/// A slot button: its label shows the item it holds; a click swaps the held item (the one picked up
/// by an earlier click, or none) with the slot's through Replace.
/// </summary>
public abstract class UIItemSlot : MonoBehaviour
{
    private static InvGameItem mHeld;
    private static UIItemSlot mHeldFrom;

    public UILabel label;

    protected abstract InvGameItem observedItem { get; }

    protected abstract InvGameItem Replace(InvGameItem item);

    // The held item belongs to the running scene (Host.Reset drops it with the slots).
    private static InvGameItem held
    {
        get { return mHeldFrom != null ? mHeld : null; }
    }

    void OnClick()
    {
        mHeld = Replace(held);
        mHeldFrom = mHeld != null ? this : null;
    }

    void Update()
    {
        if (label == null) return;
        InvGameItem item = observedItem;
        label.text = item != null ? item.name + " (level " + item.itemLevel + ")" : "";
    }
}
