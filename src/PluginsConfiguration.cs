/*
 * Holds static configuration shared by the plugin controllers and the store and leaderboard code:
 * credentials for each ad and analytics service, product IDs for each store, and leaderboard IDs
 * for each game mode. The class has no behavior; every member is a static readonly field or the
 * ShopItems enum. Controllers read these fields in their own Awake, such as ChartboostController
 * passing the four Chartboost values and PlayHavenController passing the Android Playhaven token
 * and secret.
 */
using UnityEngine;
using System.Collections.Generic;

public class PluginsConfiguration
{
    /// <summary>
    /// Purchasable items; each member is a key in both product-ID dictionaries below.
    /// </summary>
    public enum ShopItems 
    {
        modeBaby,
        modeFun,
        modeKids,
        removeAds,
        protection,
        unlockLevel,
        modeAll
    }
    //
    //License key for Google Play billing service
    //

    public static readonly string googleIAPKey = "YOUR_GOOGLE_PLAY_LICENSE_KEY";

    //
    // Product ID for each platform
    //
    public static readonly Dictionary<ShopItems,string> shopProductsIOS = new Dictionary<ShopItems, string>
    {
        {ShopItems.modeBaby, "com.zaltario.coastguardparking.mode_baby"},
        {ShopItems.modeFun, "com.zaltario.coastguardparking.mode_fun"},
        {ShopItems.modeKids, "com.zaltario.coastguardparking.mode_kids"},
        {ShopItems.modeAll, "com.zaltario.coastguardparking.mode_all"},
        {ShopItems.removeAds, "com.zaltario.coastguardparking.removeads"},
        {ShopItems.protection, "com.zaltario.coastguardparking.protection"},
        {ShopItems.unlockLevel, "com.zaltario.coastguardparking.unlock_level"}
    };
    
    /// <summary>
    /// Android store product IDs keyed by ShopItems; like the iOS dictionary, it has an entry for
    /// all seven members, so a lookup by any ShopItems value finds an ID.
    /// </summary>
    public static readonly Dictionary<ShopItems,string> shopProductsAndroid = new Dictionary<ShopItems, string>
    {
        {ShopItems.modeBaby, "mode_baby"},
        {ShopItems.modeFun, "mode_fun"},
        {ShopItems.modeKids, "mode_kids"},
        {ShopItems.modeAll, "mode_all"},
        {ShopItems.removeAds, "removeads"},
        {ShopItems.protection, "protection"},
        {ShopItems.unlockLevel, "unlock_level"}
    };
    //
    // Flurry API
    //

    public static readonly string flurryIOSKey = "YOUR_FLURRY_IOS_KEY";
    public static readonly string flurryAndroidKey = "YOUR_FLURRY_ANDROID_KEY";
    
    //
    // Vungle API
    //

    public static readonly string vungleIOSId = "YOUR_VUNGLE_IOS_ID";
    public static readonly string vungleAndroidId = "YOUR_VUNGLE_ANDROID_ID";

    //
    // NextPeer API 
    //

    public static readonly string nextpeerIOSKey = "YOUR_NEXTPEER_IOS_KEY";
    public static readonly string nextpeerAndroidKey = "YOUR_NEXTPEER_ANDROID_KEY";

    //
    // AdMob APN
    //
    public static readonly string adMobPublisherId = "YOUR_ADMOB_PUBLISHER_ID";
    public static readonly string adMobAndroidUnitId = "YOUR_ADMOB_ANDROID_UNIT_ID";
    public static readonly string adMobIOSUnitId = "YOUR_ADMOB_IOS_UNIT_ID";
    public static readonly string adMobAndroidInterstitialId = "YOUR_ADMOB_ANDROID_INTERSTITIAL_ID";
    public static readonly string adMobIOSInterstitialId = "YOUR_ADMOB_IOS_INTERSTITIAL_ID";

    //
    // InMobi API
    //
    public static readonly string InMobiAppIDiOS = "YOUR_INMOBI_IOS_APP_ID";
    public static readonly string InMobiAppIDAndroid = string.Empty;

    //
    // MobileCore API
    //
    public static readonly string MobileCoreDevHash = "YOUR_MOBILECORE_DEV_HASH";

    //
    // Supersonic API
    //
    public static readonly string SupersoniciOSAppID = "YOUR_SUPERSONIC_IOS_APP_ID";
    public static readonly string SupersonicAndroidAppID = string.Empty;

    //
    // AdColony API
    //
    public static readonly string adColonyAppVersion = "1.0";
    /// <summary>
    /// AdColony needs an app ID and a zone ID together; iOS has its own pair below.
    /// </summary>
    public static readonly string adColonyAndroidAppId = "YOUR_ADCOLONY_ANDROID_APP_ID";
    public static readonly string adColonyAndroidZoneId = "YOUR_ADCOLONY_ANDROID_ZONE_ID";

    public static readonly string adColonyIOSAppId = "YOUR_ADCOLONY_IOS_APP_ID";
    public static readonly string adColonyIOSZoneId = "YOUR_ADCOLONY_IOS_ZONE_ID";

    //
    // Every Play API
    //

    public static readonly string everyplayRedirectURI = "https://m.everyplay.com/auth";
    public static readonly string everyplayClientId = "YOUR_EVERYPLAY_CLIENT_ID";
    public static readonly string everyplaySecret = "YOUR_EVERYPLAY_SECRET";

    //
    // TapJoy API
    //

    public static readonly string tapJoyIOSId = "YOUR_TAPJOY_IOS_ID";
    public static readonly string tapJoyIOSSecret = "YOUR_TAPJOY_IOS_SECRET";

    public static readonly string tapJoyAndroidId = "YOUR_TAPJOY_ANDROID_ID";
    public static readonly string tapJoyAndroidSecret = "YOUR_TAPJOY_ANDROID_SECRET";

    //
    // Chartboost API
    //

    public static readonly string chartboostIOSId = "YOUR_CHARTBOOST_IOS_ID";
    /// <summary>
    /// The four Chartboost values are passed to Chartboost.init in the order Android ID, Android
    /// signature, iOS ID, iOS signature.
    /// </summary>
    public static readonly string chartboostIOSSignature = "YOUR_CHARTBOOST_IOS_SIGNATURE";

    public static readonly string chartboostAndroidId = "YOUR_CHARTBOOST_ANDROID_ID";
	public static readonly string chartboostAndroidSignature = "YOUR_CHARTBOOST_ANDROID_SIGNATURE";

    //
    // HeyZap API
    //

    public static readonly string HeyZapPublisherID = "YOUR_HEYZAP_PUBLISHER_ID";

    //
    // Unity Ads API
    //

    public static readonly string UnityAdsGameIDAndroid = "YOUR_UNITYADS_ANDROID_GAME_ID";
    public static readonly string UnityAdsGameIDiOS = "YOUR_UNITYADS_IOS_GAME_ID";

    //
    // Playhaven API Access
    //
    public static readonly string PlayhavenandroidAppToken = "YOUR_PLAYHAVEN_ANDROID_TOKEN";
    /// <summary>
    /// PlayHavenController passes this secret with the Android token to Playhaven.init.
    /// </summary>
    public static readonly string PlayhavenandroidAppSecret = "YOUR_PLAYHAVEN_ANDROID_SECRET";
    public static readonly string PlayhaveniosAppToken = "YOUR_PLAYHAVEN_IOS_TOKEN";
    public static readonly string PlayhaveniosAppSecret = "YOUR_PLAYHAVEN_IOS_SECRET";
    
    //
    // leaderboard keys
    //
    public static readonly Dictionary<GameManager.GameModes, string> googlePlayLeaderboards = new Dictionary<GameManager.GameModes, string>
    {
        {GameManager.GameModes.normal, "normal"},
        {GameManager.GameModes.fun, "fun"},
        {GameManager.GameModes.kids, "kids"},
        {GameManager.GameModes.baby, "baby"}
    };

    /// <summary>
    /// Game Center leaderboard IDs for the same four game modes as the Google Play dictionary; a
    /// mode missing from these dictionaries has no leaderboard ID.
    /// </summary>
    public static readonly Dictionary<GameManager.GameModes, string> gameCenterLeaderboards = new Dictionary<GameManager.GameModes, string>
    {
        {GameManager.GameModes.normal, "normal"},
        {GameManager.GameModes.fun, "fun"},
        {GameManager.GameModes.kids, "kids"},
        {GameManager.GameModes.baby, "baby"}
    };
}
