/*
 * Runs once. It looks up each listed ID, builds an item with random quality and level, and equips
 * it on the InvEquipment component, adding that component if it is missing. It then removes
 * itself.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Attach this script to a character to automatically equip the specified items on Start().
/// </summary>

[AddComponentMenu("NGUI/Examples/Equip Items")]
public class EquipItems : MonoBehaviour
{
	/// <summary>
	/// List of item IDs to equip.
	/// </summary>

	public int[] itemIDs;

	void Start ()
	{
		if (itemIDs != null && itemIDs.Length > 0)
		{
			InvEquipment eq = GetComponent<InvEquipment>();
			if (eq == null) eq = gameObject.AddComponent<InvEquipment>();

			int max = 12;

			for (int i = 0, imax = itemIDs.Length; i < imax; ++i)
			{
				int id = itemIDs[i];
				InvBaseItem bi = InvDatabase.FindByID(id);

				if (bi != null)
				{
					InvGameItem item = new InvGameItem(id, bi);
					// Random.Range with int bounds excludes the upper bound, so quality is one of
					// 0 to 11.
					item.quality = (InvGameItem.Quality)UnityEngine.Random.Range(0, max);
					item.itemLevel = NGUITools.RandomRange(bi.minItemLevel, bi.maxItemLevel);
					eq.Equip(item);
				}
				else Debug.LogWarning("Can't resolve the item ID of " + id);
			}
		}
		// Removed even when nothing was equipped, so the script never runs again.
		Destroy(this);
	}
}
