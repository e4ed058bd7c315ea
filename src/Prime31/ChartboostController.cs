/*
 * Connects the Chartboost plugin to AdsController for interstitials and rewarded video. Awake
 * stores the instance and initializes the plugin with the IDs for both platforms, and Start caches
 * one rewarded video at the "None" location. OnEnable and OnDisable add and remove the event
 * handlers in pairs. Most handlers only log; the interstitial cache failure hands the request to
 * AdsController.ShowNextAd so the placement falls through to its next network. ShowVideo reports
 * whether a cached video was shown, which AdsController.ShowVideo uses to decide whether to try
 * another network.
 */
using UnityEngine;

namespace Prime31
{
	public class ChartboostController : MonoBehaviour
	{
	    public static ChartboostController instance;
		void Awake()
		{
            instance = this;
			// The argument order is Android ID, Android signature, iOS ID, iOS signature; init
			// runs in Awake, before the Start call below caches a video.
			Chartboost.init( PluginsConfiguration.chartboostAndroidId, PluginsConfiguration.chartboostAndroidSignature,
		                    PluginsConfiguration.chartboostIOSId, PluginsConfiguration.chartboostIOSSignature );
		}
        
        
        void Start()
        {
            // "None" is the same location that ShowVideo checks and shows, so it must stay the
            // same in both places.
            Chartboost.cacheRewardedVideo( "None" );
        }
        
        void OnEnable()
        {
            // listen for all the possible events
            Chartboost.didCacheInterstitialEvent += didCacheInterstitialEvent;
            Chartboost.didFailToCacheInterstitialEvent += didFailToCacheInterstitialEvent;
            Chartboost.didFinishInterstitialEvent += didFinishInterstitialEvent;
            
            Chartboost.didCacheMoreAppsEvent += didCacheMoreAppsEvent;
            Chartboost.didFailToCacheMoreAppsEvent += didFailToCacheMoreAppsEvent;
            Chartboost.didFinishMoreAppsEvent += didFinishMoreAppsEvent;
            
            Chartboost.didCacheRewardedVideoEvent += didCacheRewardedVideoEvent;
            Chartboost.didFailToLoadRewardedVideoEvent += didFailToLoadRewardedVideoEvent;
            Chartboost.didFinishRewardedVideoEvent += didFinishRewardedVideoEvent;
            Chartboost.didCompleteRewardedVideoEvent += didCompleteRewardedVideoEvent;
        }
        
        
        void OnDisable()
        {
            // remove all the event handlers
            Chartboost.didCacheInterstitialEvent -= didCacheInterstitialEvent;
            Chartboost.didFailToCacheInterstitialEvent -= didFailToCacheInterstitialEvent;
            Chartboost.didFinishInterstitialEvent -= didFinishInterstitialEvent;
            
            Chartboost.didCacheMoreAppsEvent -= didCacheMoreAppsEvent;
            Chartboost.didFailToCacheMoreAppsEvent -= didFailToCacheMoreAppsEvent;
            Chartboost.didFinishMoreAppsEvent -= didFinishMoreAppsEvent;
            
            Chartboost.didCacheRewardedVideoEvent -= didCacheRewardedVideoEvent;
            Chartboost.didFailToLoadRewardedVideoEvent -= didFailToLoadRewardedVideoEvent;
            Chartboost.didFinishRewardedVideoEvent -= didFinishRewardedVideoEvent;
            Chartboost.didCompleteRewardedVideoEvent -= didCompleteRewardedVideoEvent;
        }
        
        
        private void didCacheInterstitialEvent( string location )
        {
            Debug.Log( "Chartboost: didCacheInterstitialEvent: " + location );
        }
        
        
        /// <summary>
        /// Interstitial failures reach AdsController here, because AdsController.ShowAd starts the
        /// Chartboost interstitial and returns without a result.
        /// </summary>
        private void didFailToCacheInterstitialEvent( string location, string error )
        {
            Debug.Log( "Chartboost: didFailToCacheInterstitialEvent: " + location + ", error: " + error);
            AdsController.instance.ShowNextAd("chartboost");
        }
        
        
        private void didFinishInterstitialEvent( string location, string reason )
        {
            Debug.Log( "Chartboost: didFinishInterstitialEvent. Location: " + location + ", reason: " + reason);
        }
        
        
        private void didCacheMoreAppsEvent( string location )
        {
            Debug.Log( "Chartboost: didCacheMoreAppsEvent: " + location);
        }
        
        
        private void didFailToCacheMoreAppsEvent( string location, string error )
        {
            Debug.Log( "Chartboost: didFailToCacheMoreAppsEvent: " + location + ", error: " + error );
        }
        
        
        private void didFinishMoreAppsEvent( string location, string reason )
        {
            Debug.Log( "Chartboost: didFinishMoreAppsEvent. Location: " + location + ", reason: " + reason );
        }
        
        private void didCacheRewardedVideoEvent( string location )
        {
            Debug.Log( "Chartboost: didCacheRewardedVideoEvent: " + location );
        }
        
        /// <summary>
        /// A video load failure is only logged; the video chain learns of it only when ShowVideo
        /// later returns false.
        /// </summary>
        private void didFailToLoadRewardedVideoEvent( string location, string error )
        {
            Debug.Log( "Chartboost: didFailToLoadRewardedVideoEvent: " + location + ", error: " + error );
        }
        
        private void didFinishRewardedVideoEvent( string location, string reason )
        {
            Debug.Log( "Chartboost: didFinishRewardedVideoEvent. Location: " + location + ", reason: " + reason );
        }
        
        private void didCompleteRewardedVideoEvent( int reward )
        {
            Debug.Log( "Chartboost: didCompleteRewardedVideoEvent. Reward: " + reward );
        }

        /// <summary>
        /// Returns false when no video is cached, so AdsController.ShowVideo moves on to the next
        /// video network at once; returns true after it starts showing the cached one.
        /// </summary>
        public bool ShowVideo()
        {
            if (Chartboost.hasCachedRewardedVideo("None"))
            {
                Chartboost.showRewardedVideo("None");
                return true;
            }
            return false;
        }
        
    }
}
