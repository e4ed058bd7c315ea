/*
 * Picks which ad network shows each interstitial, banner and rewarded video, using a JSON config
 * downloaded at startup, and only opens the first game scene after that config, or a fallback, is
 * in place. AdsController is a singleton that survives scene loads: Awake builds the placements,
 * DownloadJson fetches the config or falls back to SetBackupAds, decodeJson fills each
 * AdPlacement, and loadGame then loads scene 1. When a placement is shown, AdPlacement.GetAd names
 * a network and AdsController hands the request to that network's controller. Failures walk the
 * placement's sorted list: interstitials through ShowNextAd, which the network controllers'
 * failure callbacks call later, and videos through ShowNextVideoAd, which runs at once and returns
 * whether anything played.
 */
using System;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Prime31;

public class AdsController : MonoBehaviour
{
    /// <summary>
    /// Interstitial placements; each name is also the JSON key that decodeInterstitial looks up.
    /// </summary>
    public static AdPlacement main_menu;
    public static AdPlacement pause_menu;
    public static AdPlacement become_active;
    public static AdPlacement game_over;
    /// <summary>
    /// Placement of the interstitial most recently started by ShowAd(AdPlacement); ShowNextAd walks
    /// this placement's list when a network reports failure.
    /// </summary>
    public static AdPlacement currentInterstitial;

    /// <summary>
    /// The only video placement, filled from the "video" JSON object; callers reach it through
    /// ShowVideo().
    /// </summary>
    private AdPlacement videoPlacement;
    private AdPlacement currentVideo;
    /// <summary>
    /// Networks that already failed in the current video chain; ShowVideo() clears it, and
    /// ShowNextVideoAd stops once a network would repeat.
    /// </summary>
    private List<string> triedVideoAds = new List<string>();
    /// <summary>
    /// Networks that already failed for the current interstitial placement, so that its chain ends.
    /// </summary>
    private List<string> triedAds = new List<string>();

    /// <summary>
    /// Banner placements reuse the interstitial names, so they read the same JSON objects but take
    /// their "banners" field instead.
    /// </summary>
    public static AdPlacement main_menu_banner;
    public static AdPlacement pause_menu_banner;
    public static AdPlacement become_active_banner;
    public static AdPlacement game_over_banner;
    public static AdPlacement currentBanner;

    /// <summary>
    /// Set by the first AdsController to run Awake; network controllers call back through it when
    /// they fail.
    /// </summary>
    public static AdsController instance;

    /// <summary>
    /// Becomes true once the config has been decoded or the backup ads set; loadGame waits on it.
    /// </summary>
    private bool downloaded = false;
    /// <summary>
    /// Raw response text, kept so that decodeJson can parse it.
    /// </summary>
    string jsonString;
    public AdsController()
    {
       
    }

    /// <summary>
    /// Config endpoint, fetched once by DownloadJson from the first instance's Awake.
    /// </summary>
    static readonly string url = "http://api.adsconfig.example/ads/com_zaltario_coastguardparking/android.json";

    void Awake()
    {
        // Only the first instance sets up the placements and starts the download; a later copy,
        // such as one in a reloaded scene, destroys itself, so the static placements are never
        // rebuilt.
        if (instance == null)
        {
            DontDestroyOnLoad (gameObject);
            instance = this;

            main_menu = new AdPlacement();
            main_menu.name = "main_menu";
            pause_menu = new AdPlacement();
            pause_menu.name = "pause_menu";
            game_over = new AdPlacement();
            game_over.name = "game_over";
            become_active = new AdPlacement();
            become_active.name = "become_active";
            videoPlacement = new AdPlacement();
            videoPlacement.name = "video";

            main_menu_banner = new AdPlacement();
            main_menu_banner.name = "main_menu";
            pause_menu_banner = new AdPlacement();
            pause_menu_banner.name = "pause_menu";
            become_active_banner = new AdPlacement();
            become_active_banner.name = "become_active";
            game_over_banner = new AdPlacement();
            game_over_banner.name = "game_over";
            StartCoroutine("DownloadJson");
        }
        else
        {
            Destroy (gameObject);
        }
    }

    void Start()
    {

    }

    void Update()
    {
    }

    public void ShowAd(AdPlacement placement)
    {
        // The removeAds check comes before IsFrequencyToShow, so the frequency counter does not
        // advance while ads are removed.
        if(SingletonBehaviour<GameManager>.instance.removeAds)
            return;
        if(!placement.IsFrequencyToShow())
            return;
        currentInterstitial = placement;
        // Each new placement shown starts with an empty tried set.
        triedAds.Clear();
        string ad = currentInterstitial.GetAd();
        ShowAd(ad);
    }

    private void ShowAd(string ad)
    {
        // An empty name shows nothing, and a name that matches no branch below also shows nothing.
        if(ad == string.Empty)
            return;
        print("GarvevikAds ShowAd: " + ad);
        if(ad == "chartboost")
            Chartboost.showInterstitial("None");
        else if(ad == "admob")
            AdMobController.instance.ShowAd();
        else if(ad == "heyzap")
            HeyZapController.instance.ShowAd();
        else if(ad == "playhaven")
            PlayHavenController.instance.ShowAd();
    }

    /// <summary>
    /// Example: Ads is [chartboost, heyzap]. Chartboost fails, so heyzap is tried. If heyzap then
    /// fails, getNextAd returns the "admob" default at the end of the list. If admob is reported as
    /// failed, IndexOf gives -1, the next is Ads[0], which is chartboost, and the chain stops
    /// because chartboost is already in triedAds.
    /// </summary>
    public void ShowNextAd(string ad)
    {
        triedAds.Add(ad);
        string nextAd = currentInterstitial.getNextAd(ad);
        print("GarvevikAds error showing " + ad + ". ShowNextAd: " + nextAd);
        print("AdManager: " + ad + " Not available. Getting next ad: " + nextAd);
        if(triedAds.Contains(nextAd))
            return;
        ShowAd(nextAd);
    }

    /// <summary>
    /// Returns true only if some network in the chain started a video.
    /// </summary>
    public bool ShowVideo()
    {
        currentVideo = videoPlacement;
        triedVideoAds.Clear();
        string ad = currentVideo.GetAd();
        return ShowVideo(ad);
    }

    /// <summary>
    /// Each branch plays at once if that network has a video ready and otherwise moves on to the
    /// next network at once; a name that matches no branch returns false.
    /// </summary>
    private bool ShowVideo(string ad)
    {
        print("GarvevikAds ShowVideo: " + ad);
        if(ad == "chartboost")
        {
            if(ChartboostController.instance.ShowVideo())
                return true;
            return ShowNextVideoAd("chartboost");
        }
        else if(ad == "heyzap")
        {
            if(HeyZapController.instance.ShowVideo())
                return true;
            return ShowNextVideoAd("heyzap");
        }
        else if(ad == "tapjoy")
        {
            if(TapJoyController.instance.ShowVideoAd())
                return true;
            return ShowNextVideoAd("tapjoy");
        }
        else if(ad == "unityads")
        {
            if(UnityAdsController.instance.ShowVideoAd())
                return true;
            return ShowNextVideoAd("unityads");
        }
        else if(ad == "vungle")
        {
            if(VungleController.instance.ShowVideoAd())
                return true;
            return ShowNextVideoAd("vungle");
        }
        else if(ad == "adcolony")
        {
            if(AdColonyController.instance.ShowVideoAd())
                return true;
            return ShowNextVideoAd("adcolony");
        }
        return false;
    }

    /// <summary>
    /// Example: Ads is [tapjoy, vungle]. Both fail, so getNextAd gives the "chartboost" default; if
    /// that fails too, IndexOf("chartboost") is -1, so Ads[0], tapjoy, comes back, and since tapjoy
    /// was already tried the result is false.
    /// </summary>
    public bool ShowNextVideoAd(string ad)
    {
        currentVideo = videoPlacement;
        triedVideoAds.Add(ad);
        string nextAd = currentVideo.getNextAd(ad);
        print("GarvevikAds error showing " + ad + ". ShowNextVideo: " + nextAd);
        print("AdManager Video: " + ad + " Not available. Getting next ad: " + nextAd);
        if(triedVideoAds.Contains(nextAd))
            return false;
        return ShowVideo(nextAd);
    }

    /// <summary>
    /// Uses the same removeAds and frequency gate as interstitials, but banners have no fallback
    /// chain.
    /// </summary>
    public void ShowBanner(AdPlacement placement)
    {
        if(SingletonBehaviour<GameManager>.instance.removeAds)
            return;
        if(!placement.IsFrequencyToShow())
            return;
        currentBanner = placement;
        string ad = currentBanner.GetAd();
        ShowBanner(ad);
    }

    private void ShowBanner(string ad)
    {
        // Only "admob" shows a banner; any other chosen name shows nothing.
        if(ad == "admob")
            AdMobController.instance.ShowBanner();

    }

    /// <summary>
    /// Polls the request once per frame instead of blocking, so the startup scene keeps running
    /// while it waits.
    /// </summary>
    IEnumerator DownloadJson()
    {
        WWW www = new WWW (url);
        
        float elapsedTime = 0.0f;
        while (!www.isDone) {
            // Time.deltaTime is scaled by Time.timeScale, so the 10-second limit is counted in
            // game time.
            elapsedTime += Time.deltaTime;
            // After 10 seconds without a response, the download is stopped and defaults are
            // used.
            if (elapsedTime >= 10f) {
                www.Dispose();
                SetBackupAds();
                yield break;
            }
            yield return null;
        }
        
        // The text is read before the error check; on the error path it is never used.
        jsonString = www.text;
        
        if (!string.IsNullOrEmpty (www.error)) {
            Debug.Log (www.error);
            SetBackupAds ();
        } else {
            print("Downloading json Done");
            
            print(jsonString);
            // decodeJson starts loadGame before downloaded is set on the next line; loadGame's
            // wait loop covers that order.
            decodeJson();
            
            downloaded = true;
        }
        www.Dispose();
    }

    private void decodeJson()
    {
        // Parses the whole response into one JSONObject tree that the decode helpers below walk.
        var config = new JSONObject(jsonString);

        decodeInterstitial(config,main_menu);
        decodeInterstitial(config,pause_menu);
        decodeInterstitial(config,become_active);
        decodeInterstitial(config,game_over);

        // The order of these calls is the order networks are added, which decides ties in SortAds.
        var video = config.GetField("video");
        decodeAd("tapjoy",video,videoPlacement);
        decodeAd("adcolony",video,videoPlacement);
        decodeAd("vungle",video,videoPlacement);
        decodeAd("unityads",video,videoPlacement);
        decodeAd("chartboost",video,videoPlacement);
        decodeAd("heyzap",video,videoPlacement);
        // The video placement's frequency is never set, and ShowVideo does not check frequency.
        videoPlacement.use_showtimes = video.GetField("use_showtimes").b;
        videoPlacement.SortAds();

        decodeBanner(config,main_menu_banner);
        decodeBanner(config,pause_menu_banner);
        decodeBanner(config,become_active_banner);
        decodeBanner(config,game_over_banner);


        StartCoroutine("loadGame");
    }

    /// <summary>
    /// A missing placement object or a missing "interstitials" field gives a single admob entry
    /// with showtimes 2 and priority 0.
    /// </summary>
    private void decodeInterstitial(JSONObject j, AdPlacement placement)
    {
        if(!j.HasField(placement.name))
        {
            placement.SetAd("admob",2,0);
            placement.SortAds();
            return;
        }
        if(!j.GetField(placement.name).HasField("interstitials"))
        {
            placement.SetAd("admob",2,0);
            placement.SortAds();
            return;
        }
        JSONObject interstitials = j.GetField(placement.name).GetField("interstitials");
        decodeAd("chartboost",interstitials,placement);
        decodeAd("admob",interstitials,placement);
        decodeAd("heyzap",interstitials,placement);
        decodeAd("playhaven",interstitials,placement);
        // Casting truncates the JSON number, so 2.7 becomes 2; a value of 0 means the placement
        // shows on every call.
        placement.frequency = (int)interstitials.GetField("frequency").n;
        placement.use_showtimes = interstitials.GetField("use_showtimes").b;
        placement.SortAds();
    }

    /// <summary>
    /// Same fallback as decodeInterstitial, but only an "admob" entry is read from "banners".
    /// </summary>
    private void decodeBanner(JSONObject j, AdPlacement placement)
    {
        if(!j.HasField(placement.name))
        {
            placement.SetAd("admob",2,0);
            placement.SortAds();
            return;
        }
        if(!j.GetField(placement.name).HasField("banners"))
        {
            placement.SetAd("admob",2,0);
            placement.SortAds();
            return;
        }
        JSONObject banners = j.GetField(placement.name).GetField("banners");
        decodeAd("admob",banners,placement);

        placement.frequency = (int)banners.GetField("frequency").n;
        placement.use_showtimes = banners.GetField("use_showtimes").b;
        placement.SortAds();
    }
    
    /// <summary>
    /// Reads showtimes and priority for one network; a priority of 0 or less leaves the network out
    /// of the placement.
    /// </summary>
    private void decodeAd(string adname, JSONObject json, AdPlacement place)
    {
        if(!json.GetField(adname).IsNull)
        {
            int showTimes = (int)json.GetField(adname).GetField("showtimes").n;
            int priority = (int)json.GetField(adname).GetField("priority").n;
            if(priority > 0)
                place.SetAd(adname,showTimes,priority);
        }
    }

    /// <summary>
    /// Logs a JSON tree recursively: keys of objects, each element of arrays, and the value of each
    /// scalar.
    /// </summary>
    void accessData (JSONObject obj) {
        switch (obj.type) {
        case JSONObject.Type.OBJECT: 
            for (int i = 0; i < obj.list.Count; i++) {
                string key = obj.keys[i];
                JSONObject j = obj.list[i];
                Debug.Log (key);
                accessData (j);
            }
            break;
        case JSONObject.Type.ARRAY:
            foreach (JSONObject j in obj.list) {
                accessData(j);
            }
            break;
        case JSONObject.Type.STRING:
            Debug.Log(obj.str);
            break;
        case JSONObject.Type.NUMBER:
            Debug.Log(obj.n);
            break;
        case JSONObject.Type.BOOL:
            Debug.Log(obj.b);
            break;
        case JSONObject.Type.NULL:
            Debug.Log("NULL");
            break;
        
        }
    }

    /// <summary>
    /// Waits frame by frame for downloaded, then loads the scene at build index 1.
    /// </summary>
    IEnumerator loadGame()
    {
        while(!downloaded)
            yield return null;
       
        Application.LoadLevel(1);
    }

    /// <summary>
    /// Fallback when the download times out or fails: main_menu, pause_menu and become_active get
    /// admob, and video gets chartboost, each with priority 0.
    /// </summary>
    void SetBackupAds()
    {
        main_menu.SetAd("admob",2,0);
        main_menu.SortAds();

        pause_menu.SetAd("admob",2,0);
        pause_menu.SortAds();

        become_active.SetAd("admob",2,0);
        become_active.SortAds();

        videoPlacement.SetAd("chartboost",2,0);
        videoPlacement.SortAds();
        // downloaded is set before loadGame starts, so its wait loop passes at once.
        downloaded = true;
        StartCoroutine("loadGame");
    }
}

/// <summary>
/// Holds the networks set for one placement and decides which one to show next.
/// </summary>
public class AdPlacement
{
    private int TimesShown;
    private int TotalAds;
    private bool random;
    public string name = "Main Menu";
    /// <summary>
    /// Ads and Priority are parallel lists that match by index; SortAds keeps them matched.
    /// </summary>
    List<string> Ads = new List<string>();
    List<int> Priority = new List<int>();
    /// <summary>
    /// ShowTimes is the working bag of draws, with one entry for each allowed show; ShowTimesList
    /// is the full copy used to refill it.
    /// </summary>
    List<string> ShowTimes = new List<string>();
    List<string> ShowTimesList = new List<string>();

    /// <summary>
    /// 0 shows on every call; n shows on every nth call of IsFrequencyToShow.
    /// </summary>
    public int frequency;
    public bool use_showtimes;
    private int currentFrequency = 0;

    public AdPlacement(){}

    /// <summary>
    /// Example: SetAd("admob", 2, 1) adds admob once to Ads with priority 1 and twice to each
    /// show-times list.
    /// </summary>
    public void SetAd(string ad, int showTimes, int priority)
    {
        Ads.Add(ad);
        Priority.Add(priority);
        for(int i=0; i<showTimes; i++)
        {
            ShowTimes.Add(ad);
            ShowTimesList.Add(ad);
        }
        this.TotalAds += showTimes;
    }

    /// <summary>
    /// Sorts ascending, so the lowest priority number comes first. Example: chartboost 3 and admob
    /// 1 become [admob, chartboost]. Equal priorities keep the order in which they were added.
    /// </summary>
    public void SortAds()
    {
        List<int> priority = new List<int>();
        priority.AddRange(Priority);
        priority.Sort();
        List<string> ads = new List<string>();
        List<string> showTimes = new List<string>();
        foreach(int item in priority)
        {
            int index = Priority.IndexOf(item);
            ads.Add(Ads[index]);

            MonoBehaviour.print("GarvevikAds " + this.name + index + " " + Ads[index]);
            // Taken: an equal priority after it finds the next network that has it.
            Priority[index] = int.MinValue;

        }
        this.Ads = ads;
        // The sorted copy replaces Priority, so its indices line up with the new Ads list.
        this.Priority = priority;
    }

    /// <summary>
    /// With no entries, this returns the default for the placement's name; with one entry, that
    /// entry; with use_showtimes set, a random draw from the bag; otherwise the top-priority
    /// network.
    /// </summary>
    public string GetAd()
    {
        if(Priority.Count == 0)
        {
            if(this.name == "video")
                return "chartboost";
            else
                return "admob";
        }
        else if(Priority.Count == 1)
            return Ads[0];

        else if(this.use_showtimes)
        {
            if(this.ShowTimes.Count == 0)
            {
                if(this.name == "video")
                    return "chartboost";
                else
                    return "admob";
            }
            else
            {
                // The upper bound of the int Random.Range is exclusive, so every bag index can be
                // drawn. Example: a bag of [admob, admob, chartboost] yields admob twice and
                // chartboost once over three calls.
                int rand = UnityEngine.Random.Range(0,this.ShowTimes.Count);
                string item = this.ShowTimes[rand];
                this.ShowTimes.RemoveAt(rand);
                // Refilling once the bag is empty starts a new round with the full counts.
                if(this.ShowTimes.Count == 0)
                    this.ShowTimes.AddRange(this.ShowTimesList);
                
                return item;
            }
        }

        else
        {
            string item = Ads[0];
            return item;
        }
    }

    /// <summary>
    /// Returns the network after ad in sorted order. An unknown ad gives index -1, so this returns
    /// Ads[0]. After the last entry it returns the default for the placement's name.
    /// </summary>
    public string getNextAd(string ad)
    {
        int i = Ads.IndexOf(ad);
        if(i+1 < Ads.Count)
        {
            return Ads[i+1];
        }
        else
        {
            if(this.name == "video")
                return "chartboost";
            else
                return "admob";
        }
    }

    /// <summary>
    /// Example with frequency 3: the counter goes 1 (false), 2 (false), then 3 (true, reset to 0).
    /// </summary>
    public bool IsFrequencyToShow()
    {
        if(this.frequency == 0)
            return true;
        currentFrequency++;
        if(currentFrequency >= this.frequency)
        {
            currentFrequency = 0;
            return true;
        }
        return false;
    }


}
