using UnityEngine;

/// <summary>
/// Storage slot class is a graphical representation of a list of items it stores.
/// It's responsible for displaying their contents, as well as allowing the player to move items around.
/// </summary>

[AddComponentMenu("NGUI/Examples/UI Storage Slot")]
public class UIStorageSlot : UIItemSlot
{
	public UIItemStorage storage;
	public int slot;

	protected override InvGameItem observedItem
	{
		// With no storage assigned, the slot shows as empty.
		get { return storage != null ? storage.GetItem(slot) : null; }
	}

	protected override InvGameItem Replace (InvGameItem item)
	{
		// With no storage, the item is handed back unchanged rather than stored.
		return storage != null ? storage.Replace(slot, item) : item;
	}
}
