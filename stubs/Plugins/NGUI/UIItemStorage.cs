// Stand-in for NGUI's inventory example: a storage with a fixed number of places.
using UnityEngine;

public class UIItemStorage : MonoBehaviour {
	public int places = 8;

	InvGameItem[] items;

	InvGameItem[] Items {
		get { return items ?? (items = new InvGameItem[places]); }
	}

	public InvGameItem GetItem(int slot) {
		return Items[slot];
	}

	public InvGameItem Replace(int slot, InvGameItem item) {
		InvGameItem old = Items[slot];
		Items[slot] = item;
		return old;
	}
}
