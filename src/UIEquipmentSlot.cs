using UnityEngine;

/// <summary>
/// Equipment slot class is a graphical representation of an InventoryEquipmentSlot class's contents.
/// It's responsible for displaying their contents, as well as allowing the player to move items around.
/// </summary>

[AddComponentMenu("NGUI/Examples/UI Equipment Slot")]
public class UIEquipmentSlot : UIItemSlot
{
	public InvEquipment equipment;
	public InvBaseItem.Slot slot;

	protected override InvGameItem observedItem
	{
		// With no equipment assigned, the slot shows as empty.
		get { return equipment != null ? equipment.GetItem(slot) : null; }
	}

	protected override InvGameItem Replace (InvGameItem item)
	{
		// With no equipment, the item is handed back unchanged, so nothing is taken from the
		// player.
		return equipment != null ? equipment.Replace(slot, item) : item;
	}
}
