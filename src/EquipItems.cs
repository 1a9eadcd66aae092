/*
 * On Start, looks up each ID in itemIDs in the item database, builds a game item with a random
 * quality and an item level inside the base item's range, and equips it on this object's
 * InvEquipment, adding that component if it is missing. IDs that don't resolve only log a warning.
 */
using UnityEngine;

#pragma warning disable
[AddComponentMenu("NGUI/Examples/Equip Items")]
public class EquipItems : MonoBehaviour
{
    public int[] itemIDs;

    void Start()
    {
        if (itemIDs != null && itemIDs.Length > 0)
        {
            InvEquipment eq = GetComponent<InvEquipment>();

            if (eq == null)
            {
                eq = gameObject.AddComponent<InvEquipment>();
            }

            int variation = 12;

            for (int i = 0, imax = itemIDs.Length; i < imax; ++i)
            {
                int databaseID = itemIDs[i];
                InvBaseItem baseItem = InvDatabase.FindByID(databaseID);

                if (baseItem != null)
                {
                    InvGameItem item = new InvGameItem(databaseID, baseItem);
                    item.quality = (InvGameItem.Quality)Random.Range(0, variation);
                    item.itemLevel = NGUITools.RandomRange(baseItem.minItemLevel, baseItem.maxItemLevel);
                    eq.Equip(item);
                }
                else
                {
                    Debug.LogWarning("Can't resolve the item ID of " + databaseID);
                }
            }
        }
        // Runs once: the component removes itself even when itemIDs is null or empty.
        Destroy(this);
    }
}
