using UnityEngine;

/// <summary>
/// This script is meant to be attached to UI elements (buttons). Hovering over these items will update the
/// item description, the box in the upper right corner of the screen. Right-clicking on it will
/// place selected inventory item in its place (if possible), or pick it up and put it in the cursor.
/// </summary>

[AddComponentMenu("NGUI/Examples/UI Storage Slot")]
public class UIStorageSlot : UIItemSlot
{
	public UIItemStorage storage;
	public int slot;

	/// <summary>
	/// Without storage, this slot reports no item.
	/// </summary>
	protected override InvGameItem observedItem { get { return (storage != null) ? storage.GetItem(slot) : null; } }

	protected override InvGameItem Replace (InvGameItem item)
	{
		// Without storage, nothing is placed, and the same item returns to the caller.
		return (storage != null) ? storage.Replace(slot, item) : item;
	}
}
