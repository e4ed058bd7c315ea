// Stand-in for NGUI's event camera: the object the last touch or click selected.
using UnityEngine;

public static class UICamera {
	public static GameObject selectedObject;
}
