/*
 * Connects an NGUI item slot to one equipment slot. observedItem reads what equipment holds there,
 * and Replace passes the new item to equipment and returns what it gives back. Without equipment
 * the slot shows nothing and the offered item is returned unchanged.
 */
using UnityEngine;

/// <summary>
/// Small script used to link a UI Item to the InvEquipment script.
/// </summary>

[AddComponentMenu("NGUI/Examples/UI Equipment Slot")]
public class UIEquipmentSlot : UIItemSlot
{
	/// <summary>
	/// Equipment that will be used by this item slot.
	/// </summary>

	public InvEquipment equipment;

	/// <summary>
	/// Equipment slot that will be drawn in this UI slot.
	/// </summary>

	public InvBaseItem.Slot slot;

	/// <summary>
	/// Retrieve the item at the specified slot.
	/// </summary>

	protected override InvGameItem observedItem { get { return (equipment != null) ? equipment.GetItem(slot) : null; } }

	/// <summary>
	/// Not actually replacing anything -- just translating the call to the Equipment class.
	/// </summary>

	protected override InvGameItem Replace (InvGameItem item)
	{
		return (equipment != null) ? equipment.Replace(slot, item) : item;
	}
}
