 /*
  * Forces a garbage collection and unloads unused assets, then after two seconds loads the scene
  * following levelToLoad.
  */
 using UnityEngine;
using System.Collections;

public class Loader : MonoBehaviour {
	public static int levelToLoad = 0;
	
	void Start () {		
		System.GC.Collect();
		System.GC.WaitForPendingFinalizers();
		Resources.UnloadUnusedAssets();
		
		StartCoroutine(DelayedLoad());
	}
	
	IEnumerator DelayedLoad () {
		yield return new WaitForSeconds(2f);
		Application.LoadLevel (levelToLoad+1);
	}
}
