/*
 * Wraps the Playhaven plugin as an interstitial source for AdsController. Awake initializes it
 * with the Android credentials and sends an app-open request, and OnApplicationPause sends another
 * one each time the app resumes. ShowAd asks for the "more_games" content. A failed content
 * request, or a dismissal caused by having no content, hands the request back through
 * AdsController.ShowNextAd so the next network in the placement is tried.
 */
using UnityEngine;

public class PlayHavenController : MonoBehaviour
{
	public static PlayHavenController instance;
	
	void Awake()
	{
		instance = this;
		Playhaven.init(PluginsConfiguration.PlayhavenandroidAppToken,
		               PluginsConfiguration.PlayhavenandroidAppSecret);
		
		// Each app-open request is sent only after init on the line above.
		Playhaven.requestAppOpen();
	}

	void Start()
	{

	}

	void Update()
	{

	}

	public void ShowAd()
	{
		Playhaven.sendContentRequest( "more_games", true, true );
	}

	void OnApplicationPause( bool pauseStatus )
	{
		if( !pauseStatus )
			Playhaven.requestAppOpen();
	}

    /// <summary>
    /// The handlers are added here and removed in OnDisable, so a disabled controller receives no
    /// events.
    /// </summary>
    void OnEnable()
    {
        // Listen for all Playhaven events
        PlayhavenManager.contentRequestFailedEvent += contentRequestFailedEvent;
        PlayhavenManager.openRequestFailedEvent += openRequestFailedEvent;
        PlayhavenManager.contentDismissedEvent += contentDismissedEvent;
    }


    void OnDisable()
    {
        // Remove all event handlers
        PlayhavenManager.contentRequestFailedEvent -= contentRequestFailedEvent;
        PlayhavenManager.openRequestFailedEvent -= openRequestFailedEvent;
        PlayhavenManager.contentDismissedEvent -= contentDismissedEvent;
    }
    
    // Content request failed
    void contentRequestFailedEvent( string placement, string error )
    {
        Debug.Log( string.Format( "contentRequestFailedEvent. placement: {0}, error: {1}", placement, error ) );
		// The name passed must match the one the placement uses, or getNextAd cannot find its
		// place in the list.
		AdsController.instance.ShowNextAd("playhaven");
    }
    
    // Open request failed
    void openRequestFailedEvent( string error )
    {
        Debug.Log( "openRequestFailedEvent: " + error );
    }
    
    // Content dismissed
    void contentDismissedEvent( string placement, string dismissType )
    {
        Debug.Log( string.Format( "contentDismissedEvent. placement: {0}, dismissType: {1}", placement, dismissType ) );
		print("Dismiss Type: " + dismissType);
		// Only this dismiss type counts as a failure; a normal close by the user does not move to
		// the next network.
		if(dismissType == "NoContentTriggeredDismiss")
			AdsController.instance.ShowNextAd("playhaven");
    }
}
