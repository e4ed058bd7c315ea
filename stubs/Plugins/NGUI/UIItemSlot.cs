// Stand-in for NGUI's inventory example: a slot that shows its item; a click swaps it with the item in hand.
using UnityEngine;

public abstract class UIItemSlot : MonoBehaviour {
	public UILabel label;

	static InvGameItem held;

	protected abstract InvGameItem observedItem { get; }

	protected abstract InvGameItem Replace(InvGameItem item);

	void OnClick() {
		held = Replace(held);
	}

	void LateUpdate() {
		InvGameItem item = observedItem;
		label.text = item != null ? item.name : "";
	}
}
