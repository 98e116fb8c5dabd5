/*
 * Ties a UI slot to one equipment slot. It reads the item from the equipment and swaps through it,
 * and returns the incoming item when no equipment is set.
 */
using UnityEngine;

/// <summary>
/// Slot that's capable of holding an item.
/// </summary>

[AddComponentMenu("NGUI/Examples/UI Equipment Slot")]
public class UIEquipmentSlot : UIItemSlot
{
	public InvEquipment equipment;
	public InvBaseItem.Slot slot;

	protected override InvGameItem observedItem { get { return (equipment != null) ? equipment.GetItem(slot) : null; } }

	protected override InvGameItem Replace (InvGameItem item)
	{
		return (equipment != null) ? equipment.Replace(slot, item) : item;
	}
}
