// Stand-in for NGUI's sprite widget: shown while enabled, with its fill amount.
using UnityEngine;

public class UISprite : MonoBehaviour {
	public float fillAmount = 1f;
}
