/*
 * Connects an NGUI item slot to one entry of a UIItemStorage, index 0 by default. observedItem
 * reads that entry, and Replace passes the new item to storage and returns what it gives back.
 * Without storage the slot shows nothing and the offered item is returned unchanged.
 */
using UnityEngine;

/// <summary>
/// Small script used to link a UI Item to the InvItemStorage script.
/// </summary>

[AddComponentMenu("NGUI/Examples/UI Storage Slot")]
public class UIStorageSlot : UIItemSlot
{
	/// <summary>
	/// Item storage that will be used by this item slot.
	/// </summary>

	public UIItemStorage storage;

	/// <summary>
	/// Slot index from the storage that will be drawn in this UI slot.
	/// </summary>

	public int slot = 0;

	/// <summary>
	/// Retrieve the item at the specified slot.
	/// </summary>

	protected override InvGameItem observedItem { get { return (storage != null) ? storage.GetItem(slot) : null; } }

	/// <summary>
	/// Not actually replacing anything -- just translating the call to the storage class.
	/// </summary>

	protected override InvGameItem Replace (InvGameItem item)
	{
		return (storage != null) ? storage.Replace(slot, item) : item;
	}
}
