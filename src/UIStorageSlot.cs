using UnityEngine;

/// <summary>
/// Implementation of a single slot in the inventory storage.
/// </summary>

[AddComponentMenu("NGUI/Examples/UI Storage Slot")]
public class UIStorageSlot : UIItemSlot
{
	public UIItemStorage storage;
	public int slot;

	protected override InvGameItem observedItem
	{
		get { return (storage != null) ? storage.GetItem(slot) : null; }
	}

	protected override InvGameItem Replace (InvGameItem item)
	{
		// Without storage the offered item is handed back unchanged, and the slot reads as empty.
		return (storage != null) ? storage.Replace(slot, item) : item;
	}
}
