/*
 * Builds the inventory example scene through the engine host and checks each of its scripts by
 * what the scene then shows. The constructor gives every test its own preferences file, builds the
 * scene and runs one frame, so start-up scripts have already acted before any assertion. Find,
 * Text and Click look objects up by hierarchy path, read a label's text, and click followed by a
 * frame. Tests share state only through the scene, which each constructor rebuilds. The Engine
 * collection keeps this class from running in parallel with the other engine classes.
 */
using System;
using System.IO;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

/// <summary>The inventory example scene as `--inventory` builds it, one test per script.</summary>
[Collection("Engine")]
public class InventoryTests
{
    public InventoryTests()
    {
        // The GUID in the file name gives each test instance a preferences file that no earlier
        // test has written, so no saved values are read back from another test.
        Host.Reset(Path.Combine(Path.GetTempPath(), "inventory-test-" + Guid.NewGuid().ToString("N") + ".prefs"), 7);
        Host.Build(Scenes.Inventory);
        // This single frame lets the scene's start-up scripts run, so the items they equip are
        // already in place when a test starts.
        Host.Frame();
    }

    static GameObject Find(string path)
    {
        GameObject go = Host.Find(path);
        // Fails with the path in the message instead of returning null, so callers can chain
        // GetComponent straight onto the result.
        Assert.True(go != null, "no active object " + path);
        return go;
    }

    static string Text(string path)
    {
        return Find(path).GetComponent<UILabel>().text;
    }

    static void Click(string path)
    {
        Host.Click(Find(path), false);
        // The frame after the click lets the handlers' changes reach labels and models before the
        // caller asserts.
        Host.Frame();
    }

    static InvEquipment Equipment()
    {
        return Find("Knight").GetComponent<InvEquipment>();
    }

    [Fact]
    public void EquipItemsEquipsTheListedItemsAtStartWithALevelInRangeThenGoes()
    {
        // Group 1 must name an InvGameItem.Quality value and group 2 must be a level from 1 to 10;
        // "(level 4)" after a valid quality passes, and "(level 11)" fails the range check.
        Match weapon = Regex.Match(Text("UI/WeaponSlot/Label"), @"^(\w+) Sword \(level (\d+)\)$");
        Assert.True(weapon.Success, Text("UI/WeaponSlot/Label"));
        Assert.True(Enum.IsDefined(typeof(InvGameItem.Quality), weapon.Groups[1].Value));
        Assert.InRange(int.Parse(weapon.Groups[2].Value), 1, 10);
        Assert.Equal("Helmet", Equipment().GetItem(InvBaseItem.Slot.Head).baseItem.name);
        // The EquipItems component is gone from the Knight after start, which is the "then goes"
        // part of the test name.
        Assert.Null(Find("Knight").GetComponent<EquipItems>());
    }

    [Fact]
    public void EquipRandomItemEquipsANewItemOnEachClick()
    {
        for (int i = 0; i < 3; i++)
        {
            InvGameItem weapon = Equipment().GetItem(InvBaseItem.Slot.Weapon);
            InvGameItem head = Equipment().GetItem(InvBaseItem.Slot.Head);
            Click("Knight");
            // Whichever slot changed is the one the click filled: the weapon slot if its item
            // differs from before, otherwise the head slot. That item must differ from both old
            // ones and have a level within its base item's range.
            InvGameItem now = Equipment().GetItem(InvBaseItem.Slot.Weapon) != weapon
                ? Equipment().GetItem(InvBaseItem.Slot.Weapon) : Equipment().GetItem(InvBaseItem.Slot.Head);
            Assert.True(now != weapon && now != head, "click " + i + " equipped nothing new");
            Assert.InRange(now.itemLevel, now.baseItem.minItemLevel, now.baseItem.maxItemLevel);
        }
    }

    [Fact]
    public void EquipmentSlotClickTakesTheWeaponOffAndPutsItBack()
    {
        string sword = Text("UI/WeaponSlot/Label");
        Click("UI/WeaponSlot");
        Assert.Equal("", Text("UI/WeaponSlot/Label"));
        // Taking the weapon off also removes its model from the right hand, and putting it back
        // creates the model again.
        Assert.Null(Host.Find("Knight/RightHand/Sword(Clone)"));
        Click("UI/WeaponSlot");
        Assert.Equal(sword, Text("UI/WeaponSlot/Label"));
        Find("Knight/RightHand/Sword(Clone)");
    }

    [Fact]
    public void StorageSlotSwapsTheHeldWeaponWithTheBaggedAxe()
    {
        string sword = Text("UI/WeaponSlot/Label");
        // The bag starts with a fixed axe. Clicking the weapon slot takes the sword off, clicking
        // the bag swaps the held sword with the axe, and clicking the weapon slot again equips the
        // held axe.
        Assert.Equal("Sturdy Axe (level 7)", Text("UI/BagSlot/Label"));
        Click("UI/WeaponSlot");
        Click("UI/BagSlot");
        Assert.Equal(sword, Text("UI/BagSlot/Label"));
        Click("UI/WeaponSlot");
        Assert.Equal("Sturdy Axe (level 7)", Text("UI/WeaponSlot/Label"));
        Assert.Equal(sword, Text("UI/BagSlot/Label"));
    }

    [Fact]
    public void AttachmentPointShowsTheEquippedWeaponsModelOnTheHand()
    {
        Transform hand = Find("Knight/RightHand").transform;
        Transform model = Find("Knight/RightHand/Sword(Clone)").transform;
        // The model sits at the hand's origin. The hand holds exactly one child both before and
        // after the swap, so the old model is removed and not kept beside the new one.
        Assert.True(model.position == hand.position && model.localPosition == Vector3.zero);
        Assert.Equal(1, hand.childCount);
        Click("UI/WeaponSlot");
        Click("UI/BagSlot");
        Click("UI/WeaponSlot");
        Assert.Null(Host.Find("Knight/RightHand/Sword(Clone)"));
        Find("Knight/RightHand/Axe(Clone)");
        Assert.Equal(1, hand.childCount);

        // Another helmet has the same prefab: the model on the head stays.
        GameObject helmetModel = Find("Knight/Head/Helmet(Clone)");
        InvGameItem helmet = Equipment().GetItem(InvBaseItem.Slot.Head);
        // Clicks the Knight up to 30 times until the head slot holds a different item, since a
        // click may change the weapon slot instead.
        for (int i = 0; i < 30 && Equipment().GetItem(InvBaseItem.Slot.Head) == helmet; i++) Click("Knight");
        Assert.NotSame(helmet, Equipment().GetItem(InvBaseItem.Slot.Head));
        // Same object, not a new one: equipping another item with the same prefab keeps the model
        // already on the head.
        Assert.Same(helmetModel, Find("Knight/Head/Helmet(Clone)"));
    }
}
