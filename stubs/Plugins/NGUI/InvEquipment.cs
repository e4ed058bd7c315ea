// Stand-in for NGUI's inventory example: the worn items, one a slot, shown on the slots' attachment points.
using System.Collections.Generic;
using UnityEngine;

public class InvEquipment : MonoBehaviour {
	Dictionary<InvBaseItem.Slot, InvGameItem> items = new Dictionary<InvBaseItem.Slot, InvGameItem>();

	public void Equip(InvGameItem item) {
		Replace(item.baseItem.slot, item);
	}

	public InvGameItem Replace(InvBaseItem.Slot slot, InvGameItem item) {
		// An item made for another slot is handed back.
		if (item != null && item.baseItem.slot != slot) return item;
		InvGameItem old = GetItem(slot);
		items[slot] = item;
		foreach (InvAttachmentPoint point in GetComponentsInChildren<InvAttachmentPoint>()) {
			if (point.slot == slot) point.Attach(item != null ? item.baseItem.attachment : null);
		}
		return old;
	}

	public InvGameItem GetItem(InvBaseItem.Slot slot) {
		InvGameItem item;
		items.TryGetValue(slot, out item);
		return item;
	}
}
