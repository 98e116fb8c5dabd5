using UnityEngine;

/// <summary>
/// Simple example that demonstrates use of the equipment system by equipping itself with the specified items.
/// This component doesn't stick around after it's done as it's not meant to be a part of your production game.
/// </summary>

[AddComponentMenu("NGUI/Examples/Equip Items")]
public class EquipItems : MonoBehaviour
{
	public int[] itemIDs;

	void Start ()
	{
		if (itemIDs != null && itemIDs.Length > 0)
		{
			InvEquipment equipment = GetComponent<InvEquipment>();
			if (equipment == null) equipment = gameObject.AddComponent<InvEquipment>();

			for (int i = 0; i < itemIDs.Length; ++i)
			{
				// Unresolved ids are logged and skipped. The rest are still equipped.
				InvBaseItem baseItem = InvDatabase.FindByID(itemIDs[i]);
				if (baseItem != null)
				{
					InvGameItem item = new InvGameItem(itemIDs[i], baseItem);
					// The int overload excludes the max, so quality is 0 to 11.
					item.quality = (InvGameItem.Quality)Random.Range(0, 12);
					item.itemLevel = NGUITools.RandomRange(baseItem.minItemLevel, baseItem.maxItemLevel);
					equipment.Equip(item);
				}
				else Debug.LogWarning("Can't resolve the item ID of " + itemIDs[i]);
			}
		}
		// The component removes itself after Start, even when nothing was equipped.
		Destroy(this);
	}
}
