// The inventory example scene (written with the inventory stand-ins): a database of three items, a
// knight who equips two of them at start (EquipItems), equips a random one when clicked
// (EquipRandomItem) and shows them at his hand and head (InvAttachmentPoint), a weapon slot
// (UIEquipmentSlot) and a bag slot holding an axe (UIStorageSlot). `click WeaponSlot` picks the
// weapon up, `click BagSlot` puts it in the bag and picks the axe up, and so on. It also holds the
// scripts no game scene places: UIViewport, FontFinder and TEstScript.
using UnityEngine;

public static partial class Scenes
{
    public static void Inventory()
    {
        InvDatabase db = Add<InvDatabase>("Items", null);
        Transform prefabs = Obj("Prefabs", db.transform, false).transform;
        Item(db, prefabs, "Sword", InvBaseItem.Slot.Weapon, 1, 10);
        InvBaseItem axe = Item(db, prefabs, "Axe", InvBaseItem.Slot.Weapon, 5, 15);
        Item(db, prefabs, "Helmet", InvBaseItem.Slot.Head, 1, 5);

        GameObject knight = Obj("Knight", null);
        InvEquipment equipment = knight.AddComponent<InvEquipment>();
        knight.AddComponent<EquipItems>().itemIDs = new[] { 0, 2 }; // database 0 << 16 | item index: Sword, Helmet
        knight.AddComponent<EquipRandomItem>().equipment = equipment;
        Point("RightHand", knight.transform, InvBaseItem.Slot.Weapon, new Vector3(0.5f, 1f, 0f));
        Point("Head", knight.transform, InvBaseItem.Slot.Head, new Vector3(0f, 2f, 0f));

        UIItemStorage bag = Add<UIItemStorage>("Bag", null);
        bag.Replace(0, new InvGameItem(1, axe) { quality = InvGameItem.Quality.Sturdy, itemLevel = 7 });

        Transform ui = Obj("UI", null).transform;
        UIEquipmentSlot weaponSlot = Add<UIEquipmentSlot>("WeaponSlot", ui);
        weaponSlot.equipment = equipment;
        weaponSlot.slot = InvBaseItem.Slot.Weapon;
        weaponSlot.label = Label("Label", weaponSlot.transform);
        UIStorageSlot bagSlot = Add<UIStorageSlot>("BagSlot", ui);
        bagSlot.storage = bag;
        bagSlot.slot = 0;
        bagSlot.label = Label("Label", bagSlot.transform);

        // The UI's camera; a window whose corners frame the knight's camera (UIViewport), and the
        // editor's font tool over the UI's labels (FontFinder: ticking Check restyles them once).
        UIViewport view = Add<Camera>("KnightCamera", null).gameObject.AddComponent<UIViewport>();
        view.sourceCamera = ui.gameObject.AddComponent<Camera>();
        Transform window = Obj("Window", ui).transform;
        window.localPosition = new Vector3(880, 360, 0);
        (view.topLeft = Obj("TopLeft", window).transform).localPosition = new Vector3(-240, 240, 0);
        (view.bottomRight = Obj("BottomRight", window).transform).localPosition = new Vector3(240, -240, 0);
        ui.gameObject.AddComponent<FontFinder>();
        // The test switch (TEstScript): one launch in nine shows Obj1 instead of Obj2.
        TEstScript test = Add<TEstScript>("TEstScript", null);
        test.Obj1 = Obj("Obj1", test.transform, false);
        test.Obj2 = Obj("Obj2", test.transform);
    }

    // An item kind whose prefab (a blank model with a label naming it) waits under the inactive holder.
    static InvBaseItem Item(InvDatabase db, Transform prefabs, string name, InvBaseItem.Slot slot, int minLevel, int maxLevel)
    {
        var item = new InvBaseItem { name = name, slot = slot, minItemLevel = minLevel, maxItemLevel = maxLevel };
        item.attachment = Label(name, prefabs, name).gameObject;
        db.items.Add(item);
        return item;
    }

    static void Point(string name, Transform character, InvBaseItem.Slot slot, Vector3 position)
    {
        InvAttachmentPoint point = Add<InvAttachmentPoint>(name, character);
        point.slot = slot;
        point.transform.localPosition = position;
    }
}
