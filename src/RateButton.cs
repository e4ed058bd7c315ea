using UnityEngine;

public class RateButton : MonoBehaviour {

	public int ButtonNumber;
	// Use this for initialization
	void Start () {
	
		// ButtonNumber must be 0 or 1, the size of RateUs.buttons.
		RateUs.buttons[ButtonNumber] = transform;
		
		if(RateUs.IsRated()) {
			gameObject.SetActive(false);
		}
		
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	void OnPress(bool pressed) {
		if(pressed) {
			RateUs.instance.Show();
		}
	}
}
