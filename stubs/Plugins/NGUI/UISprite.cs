// Stand-in for NGUI's sprite widget: shown while enabled, with its sprite name and fill amount.
using UnityEngine;

public class UISprite : MonoBehaviour {
	public string spriteName;
	public float fillAmount = 1f;
}
