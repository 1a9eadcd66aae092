/*
 * On click, equips a random item from the first database list onto the linked equipment; it does
 * nothing without equipment or when that list is empty.
 */
using UnityEngine;

#pragma warning disable
[AddComponentMenu("NGUI/Examples/Equip Random Item")]
public class EquipRandomItem : MonoBehaviour
{
    public InvEquipment equipment;

    void OnClick()
    {
        if (equipment == null) return;
        var list = InvDatabase.list[0].items;
        if (list.Count == 0) return;

        int variation = 12;
        int index = Random.Range(0, list.Count);
        var baseItem = list[index];
        var item = new InvGameItem(index, baseItem);
        // Integer Random.Range excludes its upper bound, so the cast value runs from 0 to 11.
        item.quality = (InvGameItem.Quality)Random.Range(0, variation);
        item.itemLevel = NGUITools.RandomRange(baseItem.minItemLevel, baseItem.maxItemLevel);

        equipment.Equip(item);
    }
}
