using UnityEngine;

/// <summary>
/// Example script showing how an item can be equipped by a button.
/// </summary>

[AddComponentMenu("NGUI/Examples/Equip Random Item")]
public class EquipRandomItem : MonoBehaviour
{
	public InvEquipment equipment;

	void OnClick ()
	{
		if (equipment == null) return;

		// Inventory database is ready to be used
		// For the purpose of this demo, we'll just equip a random item
		System.Collections.Generic.List<InvBaseItem> items = InvDatabase.list[0].items;

		if (items.Count == 0) return;

		int qualityCount = 12;

		// The upper bound is exclusive, so the index is always valid. An empty list has already
		// returned.
		int index = Random.Range(0, items.Count);
		InvBaseItem bi = items[index];
		InvGameItem gi = new InvGameItem(index, bi);
		gi.quality = (InvGameItem.Quality)Random.Range(0, qualityCount);
		gi.itemLevel = NGUITools.RandomRange(bi.minItemLevel, bi.maxItemLevel);
		equipment.Equip(gi);
	}
}
