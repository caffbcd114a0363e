// Stand-in for the NGUI inventory example's UIItemStorage: a numbered list of item places (a bag).
using System.Collections.Generic;
using UnityEngine;

public class UIItemStorage : MonoBehaviour
{
	/// <summary>Number of places.</summary>
	public int maxItemCount = 8;

	List<InvGameItem> mItems = new List<InvGameItem>();

	/// <summary>The item at place slot, or null.</summary>
	public InvGameItem GetItem (int slot)
	{
		return slot >= 0 && slot < mItems.Count ? mItems[slot] : null;
	}

	/// <summary>Puts item (or nothing) at place slot and returns what was there; outside the bag the item is handed back.</summary>
	public InvGameItem Replace (int slot, InvGameItem item)
	{
		if (slot < 0 || slot >= maxItemCount) return item;
		while (mItems.Count <= slot) mItems.Add(null);
		InvGameItem previous = mItems[slot];
		mItems[slot] = item;
		return previous;
	}
}
