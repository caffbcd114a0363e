// Stand-in for the NGUI inventory example's UIItemSlot: shows the item of a place and, on a tap, swaps it with the item in the player's hand.
using UnityEngine;

public abstract class UIItemSlot : MonoBehaviour
{
	/// <summary>Shows the item's icon (hidden when empty).</summary>
	public UISprite icon;
	/// <summary>Shows the item's name (empty when empty).</summary>
	public UILabel label;

	/// <summary>The item picked up by a tap and not yet put down, shared by all slots.</summary>
	static InvGameItem mHeld;

	/// <summary>The item this slot shows.</summary>
	abstract protected InvGameItem observedItem { get; }

	/// <summary>Puts item in this slot's place and returns the one that was there (or item itself when refused).</summary>
	abstract protected InvGameItem Replace (InvGameItem item);

	void OnClick ()
	{
		// Empty hand: picks the item up; full hand: puts it down and picks up the one it replaced.
		mHeld = Replace(mHeld);
		Show();
	}

	void Update ()
	{
		Show();
	}

	void Show ()
	{
		InvGameItem item = observedItem;
		if (icon != null)
		{
			string sp = item != null && item.baseItem != null ? item.baseItem.iconName : null;
			icon.enabled = !string.IsNullOrEmpty(sp);
			if (icon.enabled) icon.spriteName = sp;
		}
		if (label != null) label.text = item != null ? item.name : "";
	}
}
