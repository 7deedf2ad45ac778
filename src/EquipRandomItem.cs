/*
 * On click, picks a random entry from the first database's item list. It gives the item a random
 * quality from 0 to 11 and a level within the item's range, then equips it on equipment. Returns
 * with no effect when equipment is unset or the list is empty, and at least one database must
 * exist.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Easy way to equip a random item into the specified equipment slot.
/// </summary>

[AddComponentMenu("NGUI/Examples/Equip Random Item")]
public class EquipRandomItem : MonoBehaviour
{
	/// <summary>
	/// Equipment component where new items will go.
	/// </summary>

	public InvEquipment equipment;

	void OnClick ()
	{
		if (equipment == null) return;

		List<InvBaseItem> list = InvDatabase.list[0].items;

		if (list.Count == 0) return;

		int max = 12;
		int index = UnityEngine.Random.Range(0, list.Count);
		InvBaseItem bi = list[index];

		// Create a new item
		InvGameItem item = new InvGameItem(index, bi);
		item.quality = (InvGameItem.Quality)UnityEngine.Random.Range(0, max);
		item.itemLevel = NGUITools.RandomRange(bi.minItemLevel, bi.maxItemLevel);

		// Attempt to equip it
		equipment.Equip(item);
	}
}
