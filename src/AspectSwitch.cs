/*
 * Each time the object is enabled, it hides both layout objects and then shows one, picked from
 * the aspect ratio of the first camera.
 */
using UnityEngine;

public class AspectSwitch : MonoBehaviour {

	public GameObject iPhoneSize;
	public GameObject iPadSize;
	
	// Use this for initialization
	void Start () 
	{
	}
	
	// Update is called once per frame
	void Update () 
	{
	}
	
	void OnEnable()
	{
		iPhoneSize.SetActive(false);
		iPadSize.SetActive(false);
		// Aspect is width over height. 16:9 gives about 1.78 and selects iPhoneSize, while 3:2
		// (1.5) and 4:3 (about 1.33) both select iPadSize.
		if (((Camera.allCameras[0].aspect >= 1.7)))
		{
			Debug.Log ("16:9");
			iPhoneSize.SetActive(true);
		}
		else 
		if (((Camera.allCameras[0].aspect >= 1.5)))
		{
			Debug.Log ("3:2");
			iPadSize.SetActive(true);
		}
		else
		{
			Debug.Log ("4:3");
			iPadSize.SetActive(true);
		}
	}
	

}
