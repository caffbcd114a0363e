using UnityEngine;

/// <summary>
/// Example script showing how to equip a bunch of items.
/// </summary>

[AddComponentMenu("NGUI/Examples/Equip Items")]
public class EquipItems : MonoBehaviour
{
    public int[] itemIDs;

    void Start ()
    {
        if (itemIDs != null && itemIDs.Length > 0)
        {
            // Make sure there is an InvEquipment script attached before trying to do anything
            InvEquipment eq = GetComponent<InvEquipment>();
            // Adds the equipment component if absent, so every equip below has a target.
            if (eq == null) eq = gameObject.AddComponent<InvEquipment>();

            // Random.Range with ints excludes the upper bound, so quality is 0 to 11.
            int qualityCount = 12;

            // Go through all the items and equip them one by one
            for (int i = 0, imax = itemIDs.Length; i < imax; ++i)
            {
                int id = itemIDs[i];
                InvBaseItem bi = InvDatabase.FindByID(id);

                if (bi != null)
                {
                    InvGameItem gi = new InvGameItem(id, bi);
                    gi.quality = (InvGameItem.Quality)UnityEngine.Random.Range(0, qualityCount);
                    gi.itemLevel = NGUITools.RandomRange(bi.minItemLevel, bi.maxItemLevel);
                    eq.Equip(gi);
                }
                else Debug.LogWarning("Can't resolve the item ID of " + id);
            }
        }

        // I don't need this script anymore
        Destroy(this);
    }
}
