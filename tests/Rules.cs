// The rules the jobs rest on: ad placements and setup, parking, timer, continues, purchases, the engine's behaviours, rate us, star counts.
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using Prime31;
using UnityEngine;
using Xunit;
using Items = PluginsConfiguration.ShopItems;

public class Rules : Game
{
	[Fact]
	public void AdPlacementOrdersByPriorityAndFallsBack()
	{
		// Each SetAd call passes a network name, then a showtime count, then a priority, and a
		// lower priority number is served first. Here chartboost (1), admob (2) and heyzap (3)
		// sort into that order, so GetAd starts with chartboost.
		AdPlacement menu = new AdPlacement { name = "main_menu" }, video = new AdPlacement { name = "video" };
		menu.SetAd("heyzap", 1, 3);
		menu.SetAd("chartboost", 1, 1);
		menu.SetAd("admob", 1, 2);
		menu.SortAds();
		Assert.Equal("chartboost", menu.GetAd());
		// Traced through the sorted list, chartboost is followed by admob and admob by heyzap. The
		// last entry, heyzap, leads to admob, and a name that is not in the list leads back to the
		// first entry.
		Assert.Equal(new[] { "admob", "heyzap", "admob", "chartboost" }, new[] { "chartboost", "admob", "heyzap", "unknown" }.Select(menu.getNextAd));
		// A placement with no ads set still answers chartboost, both from GetAd and as the next ad
		// after any name.
		Assert.Equal("chartboost", video.GetAd());
		Assert.Equal("chartboost", video.getNextAd("vungle"));
		AdPlacement same = new AdPlacement { name = "pause_menu" };
		same.SetAd("heyzap", 1, 2);
		// chartboost and admob tie at priority 1, and the expected order still puts chartboost
		// before admob.
		same.SetAd("chartboost", 1, 1);
		same.SetAd("admob", 1, 1);
		same.SortAds();
		Assert.Equal(new[] { "admob", "heyzap", "admob" }, new[] { "chartboost", "admob", "heyzap" }.Select(same.getNextAd));
	}

	[Fact]
	public void AdPlacementShowtimesDrawWithoutReplacement()
	{
		// With use_showtimes set, each network is drawn as often as its showtime count before the
		// pool refills. Every three draws here give chartboost twice and admob once, in some
		// order, and this holds for four rounds in a row.
		AdPlacement p = new AdPlacement { use_showtimes = true };
		p.SetAd("chartboost", 2, 1);
		p.SetAd("admob", 1, 2);
		p.SortAds();
		for (int round = 0; round < 4; round++) {
			Assert.Equal(new[] { "admob", "chartboost", "chartboost" }, Enumerable.Range(0, 3).Select(i => p.GetAd()).OrderBy(a => a));
		}
	}

	[Theory]
	[InlineData(0, "TTTTTT")]
	[InlineData(3, "FFTFFT")]
	public void AdPlacementFrequency(int frequency, string shows)
	{
		AdPlacement p = new AdPlacement { frequency = frequency };
		// Each character of the expected string stands for one call, so both cases make six calls.
		// Frequency 0 shows the ad on every call, and frequency 3 shows it only on the third and
		// sixth.
		Assert.Equal(shows, string.Concat(shows.Select(c => p.IsFrequencyToShow() ? "T" : "F")));
	}

	[Theory]
	[InlineData("unityads vungle", "adcolony")]
	[InlineData("unityads vungle adcolony tapjoy chartboost heyzap", null)]
	public void VideoChainTriesEachNetworkOnce(string noFill, string shown)
	{
		// ADS_NO_FILL names the networks that get no fill. In the first case unityads and vungle
		// fail and adcolony is shown. In the second case all six fail, ShowVideo returns false and
		// heyzap is the last network tried.
		Env("ADS_NO_FILL", noFill);
		Start();
		Assert.Equal(shown != null, AdsController.instance.ShowVideo());
		// The offset 11 is the length of "ShowVideo: ", so each log line is cut down to the name
		// of the network that was tried.
		string[] tried = Output.Split('\n').Where(l => l.Contains("Ads ShowVideo: ")).Select(l => l.Substring(l.IndexOf("ShowVideo: ") + 11).Trim()).ToArray();
		// Distinct keeps the order of the sequence, so this equality fails if any network is tried
		// twice.
		Assert.Equal(tried.Distinct(), tried);
		Assert.Equal(shown ?? "heyzap", tried.Last());
	}

	[Fact]
	public void InterstitialChainEndsWhenEveryNetworkFails()
	{
		Env("ADS_NO_FILL", "chartboost admob heyzap playhaven");
		Start();
		Run("wait 1");
		// The number of ShowNextAd log pieces is counted after one second and again after another
		// second. Equal counts show that the chain stopped once every network had failed.
		int tries = Output.Split("ShowNextAd: ").Length;
		Run("wait 1");
		Assert.Equal(tries, Output.Split("ShowNextAd: ").Length);
	}

	[Fact]
	public void ConfigMissingSectionGivesAdmobAndPriorityZeroIsLeftOut()
	{
		string www = Directory.CreateTempSubdirectory().FullName;
		// The config is written with single quotes, which are turned into double quotes to make
		// valid JSON. It has no pause_menu or main_menu_banner section, and admob is null in
		// main_menu.
		File.WriteAllText(Path.Combine(www, "android.json"), "{'main_menu': {'interstitials': {'chartboost': {'showtimes': 1, 'priority': 0}, 'admob': null, 'heyzap': {'showtimes': 1, 'priority': 2}, 'playhaven': {'showtimes': 1, 'priority': 1}, 'frequency': 0, 'use_showtimes': false}}, 'video': {'tapjoy': null, 'adcolony': null, 'vungle': {'showtimes': 1, 'priority': 1}, 'unityads': null, 'chartboost': null, 'heyzap': null, 'use_showtimes': false}}".Replace('\'', '"'));
		Serve(www);
		Start();
		// In main_menu chartboost has priority 0 and is left out, so playhaven (1) comes first. It
		// is followed by heyzap (2), and the admob fallback comes after heyzap.
		Assert.Equal("playhaven", AdsController.main_menu.GetAd());
		Assert.Equal(new[] { "heyzap", "admob" }, new[] { "playhaven", "heyzap" }.Select(AdsController.main_menu.getNextAd));
		Assert.Equal("admob", AdsController.pause_menu.GetAd());
		Assert.Equal("admob", AdsController.main_menu_banner.GetAd());
		Directory.Delete(www, true);
	}

	[Fact]
	public void ServerDownGivesDefaultAdsAndMainMenu()
	{
		server.Stop();
		Start();
		// With the server stopped the download never logs completion. The ads fall back to admob,
		// and the menu still reaches ChooseRide.
		Assert.DoesNotContain("Downloading json Done", Output);
		Assert.Equal("admob", AdsController.main_menu.GetAd());
		Assert.True(On("ChooseRide"));
	}

	[Fact]
	public void DownloadWithoutAnswerGivesDefaultsAfterTenSeconds()
	{
		using TcpListener silent = new TcpListener(IPAddress.Loopback, 0);
		// Port 0 lets the system pick a free port. The listener takes connections but never
		// answers, so a request sent through the proxy hangs.
		silent.Start();
		Env("http_proxy", "http://127.0.0.1:" + ((IPEndPoint)silent.LocalEndpoint).Port);
		Start();
		// Start comes back only when the download gives up, between ten and ten and a half seconds
		// of game time.
		Assert.InRange(Time.time, 10, 10.5f);
		Assert.True(On("ChooseRide") && !MoreGamesController.instance.moreGamesDownloaded);
		Assert.Equal("admob", AdsController.main_menu.GetAd());
	}

	[Theory]
	[InlineData(0, 0, 100)]
	[InlineData(1, 0, 90)]
	[InlineData(3, 0, 54)]
	[InlineData(0, 10, 37)]
	[InlineData(7, 0, 0)]
	public void ParkingAccuracyFromDistanceAndAngle(float offset, float angle, int accuracy)
	{
		Start();
		Play();
		// The boat is placed offset metres to the side at z = 80 and turned by angle degrees.
		// Accuracy falls from 100 to 90 at 1 m and to 54 at 3 m, is 37 at a 10° turn, and is 0 at
		// 7 m.
		Boat.transform.position = new Vector3(offset, 0.4f, 80);
		Boat.transform.rotation = Quaternion.Euler(0, angle, 0);
		Run("wait 0.04");
		Assert.Equal(accuracy, ((ParkingArea)Object.FindObjectOfType(typeof(ParkingArea))).totalAcc);
		Assert.False(GM.gameEnded);
	}

	[Theory]
	[InlineData("normal", 39, 3)]
	[InlineData("normal", 41, 2)]
	[InlineData("normal", 86, 1)]
	[InlineData("normal", 131, 0)]
	[InlineData("fun", 69, 3)]
	[InlineData("fun", 71, 2)]
	[InlineData("kids", 99, 3)]
	[InlineData("baby", 1039, 3)]
	public void TimerStarsByTimeAndMode(string mode, float seconds, int stars)
	{
		Start();
		// The mode is unlocked first so that Play can enter it.
		GM.UnlockMode((GameManager.GameModes)System.Enum.Parse(typeof(GameManager.GameModes), mode));
		Play(mode);
		// Setting guiTime directly skips the driving. In normal mode 39 s gives three stars, 41 s
		// two, 86 s one and 131 s none. Fun mode allows up to 69 s for three stars, and kids and
		// baby modes still give three at 99 s and 1039 s.
		Timer.instance.guiTime = seconds;
		Run("wait 0.04");
		Assert.Equal(stars, Timer.instance.score);
		// The count of enabled star sprites must match the stored score.
		Assert.Equal(stars, new[] { "TimerStar1", "TimerStar2", "TimerStar3" }.Count(s => GameObject.Find(s).GetComponent<UISprite>().enabled));
	}

	[Theory]
	[InlineData("normal", 1)]
	[InlineData("fun", 3)]
	[InlineData("kids", 5)]
	public void ContinuesByMode(string mode, int continues)
	{
		Start();
		GM.UnlockMode((GameManager.GameModes)System.Enum.Parse(typeof(GameManager.GameModes), mode));
		Play(mode);
		for (int i = 0; i < continues; i++) {
			Run("send GUI ShowContinue");
			// Before each use the label shows the continues left, so fun mode shows 3, then 2,
			// then 1. Kids mode shows "unlimited" every time.
			Assert.Equal(mode == "kids" ? "unlimited" : (continues - i).ToString(), GameObject.Find("Protections").GetComponent<UILabel>().text);
			Run("send GUI UseContinue");
			Assert.True(On("Game") && Time.timeScale == 1);
		}
		// One more continue after the allowance opens BuyContinue, except in kids mode.
		Run("send GUI ShowContinue", "send GUI UseContinue");
		Assert.Equal(mode != "kids", On("BuyContinue"));
	}

	// Only test code makes a purchase paid: one found at start, while the player has the unlock panel of level 2 open.
	[Theory]
	[InlineData(Items.modeFun)]
	[InlineData(Items.modeAll)]
	[InlineData(Items.removeAds)]
	[InlineData(Items.protection)]
	[InlineData(Items.unlockLevel)]
	public void PaidPurchaseFoundAtStartUnlocks(Items item)
	{
		Fresh();
		// The purchase is marked as Purchased under the Android product id that the shop item maps
		// to.
		IAP.androidPurchasedItems.Add(new GooglePurchase { productId = PluginsConfiguration.shopProductsAndroid[item], purchaseState = GooglePurchase.GooglePurchaseState.Purchased });
		Commands.Start("0");
		Run("wait 0.04", "send GameManager ChooseBoat 0", "send GameManager ChooseMode normal", "click Level02", "send GUI SelectLevel");
		Menu();
		bool noAds = item == Items.modeFun || item == Items.modeAll || item == Items.removeAds;
		Assert.Equal(noAds, GM.removeAds);
		// levelsUnlocked[0][1] is the second level of the first mode, and only modeAll or
		// unlockLevel unlock it. levelsUnlocked[1][2] is unlocked only by modeAll.
		Assert.Equal(item == Items.modeAll || item == Items.unlockLevel, GM.levelsUnlocked[0][1] == 1);
		Assert.Equal(item == Items.modeAll, GM.levelsUnlocked[1][2] == 1);
		Run("send GameManager ChooseMode " + (item == Items.modeAll ? "baby" : "fun"));
		Assert.Equal(item == Items.modeFun || item == Items.modeAll, On("Levels"));
		if (noAds) {
			// Only the log written after "banner hidden" is checked, and it must contain no ad
			// lines.
			Assert.DoesNotContain("[ads]", Output.Substring(Output.IndexOf("banner hidden")));
		}
		if (item == Items.protection) {
			Play();
			// Normal mode allows one continue, so reaching Game after a second continue, with an
			// "unlimited" label, shows that the protection purchase took effect.
			Run("send GUI ShowContinue", "send GUI UseContinue", "send GUI ShowContinue", "send GUI UseContinue");
			Assert.True(On("Game"));
			Assert.Equal("unlimited", GUI.protectionsFromGameModeLabel.text);
		}
	}

	[Fact]
	public void TwoWinsInARowShowTheirOwnStars()
	{
		Start();
		Play();
		DriveTo(30);
		// The 90-second wait puts the first win in the one-star band of the normal timer. Driving
		// again in level2 must then show all three stars, so the stars from the earlier win do not
		// carry over.
		Run("wait 90");
		DriveTo(80);
		Assert.Equal(new[] { true, false, false }, GUI.summaryStars.Select(s => s.enabled));
		Run("send GUI NextLevel", "wait 2.1");
		Assert.Equal("level2", Application.loadedLevelName);
		DriveTo(100);
		Assert.True(GM.win && GUI.summaryStars.All(s => s.enabled));
	}

	[Fact]
	public void LowRatingSendsFeedbackMail()
	{
		Start();
		// A two-star rating opens the mail panel in place of the stars panel.
		Run("click RateButton", "send RateUs StarTwoPressed");
		Assert.True(On("MailBG") && !On("StarsBG"));
		Run("send TextBox OnInput \"Too hard & slow\"", "send RateUs Submit");
		Until(() => Output.Contains("[server] mail"), 20, 5);
		// The subject carries the star count, and the message keeps the ampersand as it was typed.
		Assert.Contains("Subject: 2 Stars", Output);
		Assert.Contains("Message: Too hard & slow", Output);
		Assert.True(RateUs.IsRated() && !On("RateUs") && !On("RateButton"));
	}

	class Recorder : MonoBehaviour
	{
		/// <summary>
		/// The field is static so the calls stay readable after the component is destroyed.
		/// </summary>
		public static string calls = "";
		void Awake() => calls += "Awake ";
		void OnEnable() => calls += "OnEnable ";
		void Start() => calls += "Start ";
		void Update() => calls += "Update ";
		void LateUpdate() => calls += "LateUpdate ";
		void OnDisable() => calls += "OnDisable ";
		void OnDestroy() => calls += "OnDestroy";
	}

	[Fact]
	public void EngineLifecycleOrder()
	{
		Start("webview test");
		Recorder.calls = "";
		GameObject go = GameObject.Find("WebViewTest");
		Recorder r = go.AddComponent<Recorder>();
		Run("wait 0.04");
		go.SetActive(false);
		go.SetActive(true);
		// Destroy is deferred, so OnDestroy runs only after the next frame. Disabling and enabling
		// the object again calls OnDisable and OnEnable but not a second Start.
		Object.Destroy(r);
		Assert.False(Recorder.calls.Contains("OnDestroy"));
		Run("wait 0.04");
		Assert.Equal("Awake OnEnable Start Update LateUpdate OnDisable OnEnable Update LateUpdate OnDisable OnDestroy", Recorder.calls);
	}

	[Fact]
	public void EngineSceneLoadKeepsDontDestroyOnLoadRootsAndDestroyedEqualsNull()
	{
		Start();
		Camera menuCamera = Camera.main;
		object ads = AdsController.instance, gui = GUI, game = GM;
		Play();
		// The destroyed camera compares equal to null and counts as false, yet the plain object
		// reference is not null.
		Assert.True(menuCamera == null && !menuCamera && (object)menuCamera != null);
		Assert.True(ads == AdsController.instance && gui == GUI && game == GM);
		Assert.Single(Object.FindObjectsOfType(typeof(GUIController)));
		// Intersect keeps the order of the scene roots, so this also checks their order and that
		// LoadingScreen is gone.
		Assert.Equal(new[] { "AdsController", "GameManager", "GUI" }, Engine.SceneRoots.Select(g => g.name).Intersect(new[] { "AdsController", "GameManager", "GUI", "LoadingScreen" }));
	}

	[Fact]
	public void EngineCoroutineWaitsScaledTime()
	{
		Start();
		Run("send GameManager ChooseBoat 0", "send GameManager ChooseMode normal", "click Level01", "send GUI SelectLevel", "wait 0.04");
		// At half speed the 3.9-second wait is about 1.95 scaled seconds, too short for the load.
		// The extra 0.2 seconds carry it past.
		Time.timeScale = 0.5f;
		Run("wait 3.9");
		Assert.Equal("loading", Application.loadedLevelName);
		Run("wait 0.2");
		Assert.Equal("level1", Application.loadedLevelName);
	}

	[Fact]
	public void EngineInstantiateRepointsInnerReferences()
	{
		Start();
		Play();
		Transform front = Boat.GetComponent<CarCameras>().DriverFront;
		// After the boat is copied, its camera child and the follow camera's reference must point
		// to the same copied transform.
		Assert.Same(Boat.transform, front.parent);
		Assert.Same(front, ((CamSmoothFollow)Object.FindObjectOfType(typeof(CamSmoothFollow))).boatFront);
	}

	[Fact]
	public void EngineRayThroughHudScreenPointHitsIt()
	{
		Start();
		Play();
		Run("send GameManager ChooseButtonSteering");
		foreach (string name in new[] { "GasPedal", "BrakePedal", "TurnLeft", "TurnRight" }) {
			Transform t = GameObject.Find(name).transform;
			RaycastHit hit;
			// Each control's world position is projected to the screen and cast back as a ray.
			// Within 3 units the ray must hit that same control.
			Assert.True(Physics.Raycast(Camera.main.ScreenPointToRay(Camera.main.WorldToScreenPoint(t.position)), out hit, 3f) && hit.transform == t, name);
		}
	}

	[Fact]
	public void EngineContactEvents()
	{
		Start();
		Play();
		ParkingArea area = (ParkingArea)Object.FindObjectOfType(typeof(ParkingArea));
		Boat.transform.position = GameObject.Find("Checkpoint1").transform.position;
		Run("wait 0.04");
		// Reaching Checkpoint1 raises the index to 1, hides that checkpoint and shows the next
		// one.
		Assert.True(area.checkpointIdx == 1 && !On("Checkpoint1") && On("Checkpoint2"));
		Boat.transform.position = new Vector3(0, 0.4f, 60);
		Run("wait 0.04");
		// Being at z = 60 leaves the index at 1, while z = 86 brings up Continue.
		Assert.Equal(1, area.checkpointIdx);
		Boat.transform.position = new Vector3(0, 0.4f, 86);
		Run("wait 0.04");
		Assert.True(On("Continue"));
	}
}
