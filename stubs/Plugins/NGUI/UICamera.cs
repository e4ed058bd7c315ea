// Stand-in for NGUI's event camera: the object the last touch or click selected.
using UnityEngine;

public class UICamera : MonoBehaviour {
	public static GameObject selectedObject;
}
