/*
 * On click, equips the assigned equipment with a random item from the first database list, giving
 * it a random quality and a level within the item's range.
 */
using UnityEngine;

/// <summary>
/// Equips a random item onto the equipment that was set.
/// </summary>

[AddComponentMenu("NGUI/Examples/Equip Random Item")]
public class EquipRandomItem : MonoBehaviour
{
	public InvEquipment equipment;

	void OnClick ()
	{
		if (equipment == null) return;

		var items = InvDatabase.list[0].items;
		if(items.Count == 0) return;

		// Integer Random.Range excludes its upper bound, so five items give an index from 0 to 4.
		// That list position is then passed as the item's ID.
		int index = Random.Range(0, items.Count);
		InvBaseItem baseItem = items[index];
		InvGameItem item = new InvGameItem(index, baseItem);

		item.quality = (InvGameItem.Quality)Random.Range(0, 12);
		item.itemLevel = NGUITools.RandomRange(baseItem.minItemLevel, baseItem.maxItemLevel);
		equipment.Equip(item);
	}
}
