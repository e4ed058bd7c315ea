/*
 * Initialises the Vungle plugin in Start. ShowVideoAd plays an ad only when one is available and
 * reports whether it did.
 */
using UnityEngine;

public class VungleController : MonoBehaviour {
	public static VungleController instance;
	#region Loading/Unloading
	void Awake () {
		instance = this;
	}
	void Start()
	{
		Vungle.onAdEndedEvent += OnVungleAdWatched;
		Vungle.init(PluginsConfiguration.vungleAndroidId, PluginsConfiguration.vungleIOSId);
	}
	void OnDestroy()
	{
		// Unsubscribing keeps the static event from calling this component after it is destroyed.
		Vungle.onAdEndedEvent -= OnVungleAdWatched;
	}
	void Update () 
	{
	
	}
	#endregion

	#region Custom Methods
	public bool ShowVideoAd()
	{
		if (Vungle.isAdvertAvailable()) {
			Vungle.playAd(false, string.Empty);
			return true;
		}
		return false;
	}
	#endregion

	#region Callback Methods

	void OnVungleAdWatched() 
	{
	}
	#endregion
}
