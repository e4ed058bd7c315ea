/*
 * Clicking equips a random template from the first database's list into the assigned equipment,
 * with a random quality and a level inside the template's range.
 */
using UnityEngine;

/// <summary>
/// Picks a random item and gives it to the player.
/// </summary>

[AddComponentMenu("NGUI/Examples/Equip Random Item")]
public class EquipRandomItem : MonoBehaviour
{
	public InvEquipment equipment;

	void OnClick ()
	{
		if (equipment == null) return;
		var items = InvDatabase.list[0].items;
		if (items.Count == 0) return;

		int q = 12;
		// Integer Random.Range excludes its upper bound, so five items give an index of 0 to 4.
		int id = Random.Range(0, items.Count);
		InvBaseItem template = items[id];
		InvGameItem item = new InvGameItem(id, template);
		item.quality = (InvGameItem.Quality)Random.Range(0, q);
		item.itemLevel = NGUITools.RandomRange(template.minItemLevel, template.maxItemLevel);
		equipment.Equip(item);
	}
}
