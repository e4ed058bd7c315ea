// One test a job of the game, played through the host's commands.
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// xUnit makes a new instance for each test, so each test runs Game's constructor first and ends in
/// Dispose, which fails the test if Engine.Errors is not empty.
/// </summary>
public class Jobs : Game
{
	[Fact]
	public void StartDownloadsAdSetupAndOpensMainMenu()
	{
		// Fresh and Commands.Start are called directly rather than through Start, which would run
		// Menu at once, so the splash is checked before any frame runs.
		Fresh();
		Commands.Start("0");
		Assert.Equal(new Rect(0, 0, 1280, 720), GameObject.Find("Splash").GetComponent<GUITexture>().pixelInset);
		Menu();
		Assert.True(On("ChooseRide"));
		Assert.Equal("playhaven", AdsController.become_active.GetAd());
		Assert.Contains("[ads] chartboost: interstitial shown", Output.Substring(Output.IndexOf("Downloading json Done")));
	}

	[Fact]
	public void MenusChooseBoatAndMode()
	{
		Start();
		Run("send GameManager ChooseBoat 1");
		Assert.True(On("ChooseMode") && !On("ChooseRide"));
		// Fun mode opens the shop instead of the levels; normal mode reaches the levels, with boat
		// 1 still selected after the shop detour.
		Run("send GameManager ChooseMode fun");
		Assert.True(On("Shop"));
		Run("send GUI LeaveShop", "send GameManager ChooseMode normal");
		Assert.True(On("Levels"));
		Assert.Equal(1, GM.selectedCar);
		Run("send GUI BackFromLevels");
		Assert.True(On("ChooseMode") && !On("Levels"));
	}

	[Fact]
	public void LevelSelectLocksAndLoadsThroughLoadingScene()
	{
		Start();
		Run("send GameManager ChooseBoat 0", "send GameManager ChooseMode normal");
		// On a fresh start the three grid levels show their locks as off, on, on, so only the
		// first level is open.
		Assert.Equal(new[] { false, true, true }, GUI.levelGrid.Cast<Transform>().Select(l => l.Find("Info/Lock").gameObject.activeSelf));
		Run("click Level02", "send GUI SelectLevel");
		Assert.True(On("UnlockLevel") && !On("Levels"));
		// After 0.1 s the loading scene is up, and 2 s later level1 is, hence the 2.1 s wait in
		// Play.
		Run("send GUI CloseUnlockLevel", "click Level01", "send GUI SelectLevel", "wait 0.1");
		Assert.Equal("loading", Application.loadedLevelName);
		Run("wait 2");
		Assert.Equal("level1", Application.loadedLevelName);
		Assert.True(On("Game") && GM.inGame);
	}

	/// <summary>
	/// With the variable unset, the video plays and unlocks level 2; with every listed network at
	/// no fill, nothing unlocks and AdNotAvailable opens instead of Levels.
	/// </summary>
	[Theory]
	[InlineData(null, true)]
	[InlineData("unityads vungle adcolony tapjoy chartboost heyzap", false)]
	public void VideoUnlocksLevelOrIsNotAvailable(string noFill, bool shown)
	{
		// The Game constructor and Dispose both clear this variable, so it cannot carry into the
		// next test.
		Env("ADS_NO_FILL", noFill);
		Start();
		Run("send GameManager ChooseBoat 0", "send GameManager ChooseMode normal", "click Level02", "send GUI SelectLevel", "send AdsController VideoAdsController.ShowVideoAd");
		Assert.Equal(shown, Output.Contains("[ads] unityads: video shown"));
		Assert.Equal(shown ? 1 : 0, GM.levelsUnlocked[0][1]);
		Assert.Equal(shown, On("Levels"));
		Assert.Equal(!shown, On("AdNotAvailable"));
	}

	[Fact]
	public void GasBrakeAndCameraViews()
	{
		Start();
		Play();
		Run("touch GasPedal", "wait 2");
		Assert.True(Boat.currentSpeed > 20 && Boat.transform.position.z > 5);
		Run("touch BrakePedal", "wait 4");
		Assert.True(Boat.currentSpeed < 0);
		Run("release", "wait 1");
		Transform cam = Camera.main.transform;
		Assert.True(Boat.transform.position.z - cam.position.z > 8 && cam.forward.z > 0.8f);
		Run("send TouchSteering TopCamera", "wait 0.1");
		Assert.Equal(Boat.transform.position.y + 30, cam.position.y, 2);
		Run("send TouchSteering CarFrontCamera", "wait 0.1");
		Assert.Equal(Boat.transform.Find("Front").position, cam.position);
		Run("send TouchSteering TurnCameraAuto");
		// The same Material instance is checked before and after, so the shader is changed on that
		// instance rather than by replacing the material.
		DriveTo(84);
		Run("send TouchSteering TurnCameraLeft true", "wait 2", "send TouchSteering TurnCameraLeft false", "wait 2");
		Material pier = GameObject.Find("Pier").renderer.material;
		Assert.Equal("Mobile/Particles/Additive", pier.shader.name);
		Run("send TouchSteering TurnCameraAuto", "wait 3");
		Assert.Equal("Diffuse", pier.shader.name);
		// The stub's BoxCollider is a unit box through its transform. The rock is placed midway
		// between the camera and the boat, then moved 50 units up, and neither frame may log an
		// error.
		GameObject rock = new GameObject("Rock");
		rock.AddComponent<BoxCollider>();
		rock.layer = Scenes.Otoczenie;
		rock.transform.position = (cam.position + Boat.transform.position) / 2;
		Run("wait 0.1");
		rock.transform.position += Vector3.up * 50;
		Run("wait 0.1");
		Assert.Empty(Engine.Errors);
	}

	[Theory]
	[InlineData("Wheel")]
	[InlineData("Button")]
	[InlineData("Tilt")]
	public void SteeringTurnsTheBoat(string kind)
	{
		Start();
		Play();
		Run("send GameManager Choose" + kind + "Steering", "touch GasPedal 0", "wait 1", kind == "Button" ? "touch TurnRight 1" : kind == "Tilt" ? "tilt 0.3" : "#");
		// Each step of k is about 10 degrees (0.1745 rad), so 19 touches trace half a circle of
		// radius 150 around (256, 216): from (256, 366) through (406, 216) to (256, 66), over 19 ×
		// 0.04 = 0.76 s.
		for (int k = 0; kind == "Wheel" && k <= 18; k++) {
			Run(string.Format("touch {0:0} {1:0} 1", 256 + 150 * System.Math.Sin(k * 0.1745), 216 + 150 * System.Math.Cos(k * 0.1745)), "wait 0.04");
		}
		Run("wait 1.5");
		// eulerAngles.y lies in 0 to 360, so this accepts a positive yaw of 10 to 170 degrees and
		// rejects a negative one, which would read above 180.
		Assert.InRange(Boat.transform.eulerAngles.y, 10, 170);
	}

	[Fact]
	public void CheckpointsInOrderThenParkToWin()
	{
		Start();
		Play();
		// Only the first checkpoint exists at the start; passing z 30 swaps it for the second,
		// while ParkingCentre is still hidden.
		Assert.True(On("Checkpoint1") && !On("Checkpoint2"));
		DriveTo(30);
		Assert.True(!On("Checkpoint1") && On("Checkpoint2") && !On("ParkingCentre"));
		DriveTo(80);
		Assert.True(GM.win && On("Summary"));
		Assert.Equal(GM.levelScores[0][0].ToString(), GameObject.Find("Score").GetComponent<UILabel>().text);
		Assert.Equal(1, GM.levelsUnlocked[0][1]);
	}

	[Fact]
	public void TimerCountsAndDropsStars()
	{
		Start();
		Play();
		// At 41 s the third timer star is already off and Timer.instance.score is 2.
		Run("wait 41");
		Assert.Equal("00:41 SEC", GameObject.Find("TimerLabel").GetComponent<UILabel>().text);
		Assert.False(GameObject.Find("TimerStar3").GetComponent<UISprite>().enabled);
		Assert.Equal(2, Timer.instance.score);
	}

	[Fact]
	public void CrashContinueThenCancel()
	{
		Start();
		Play();
		// DriveTo also returns on a game end or when timeScale is 0, so it can end before the boat
		// reaches z 100.
		DriveTo(100);
		Assert.True(On("Continue") && !Boat.GetComponent<AudioSource>().isPlaying);
		// With one protection left, the first UseContinue resumes play at timeScale 1, and the
		// second, after another crash, opens BuyContinue.
		Assert.Equal("1", GameObject.Find("Protections").GetComponent<UILabel>().text);
		Run("send GUI UseContinue", "wait 0.1");
		Assert.True(On("Game") && Time.timeScale == 1 && Boat.GetComponent<AudioSource>().isPlaying);
		Run("touch BrakePedal", "wait 0.5", "touch GasPedal", "wait 3", "release");
		Assert.True(On("Continue"));
		Run("send GUI UseContinue");
		Assert.True(On("BuyContinue"));
		Run("send GUI CloseBuyProtections", "send GUI CancelContinue");
		Assert.True(On("SummaryFailed") && GM.gameEnded && !GM.win);
	}

	[Fact]
	public void PauseHelpRetryNextLevelMainMenu()
	{
		Start();
		Play();
		Run("send GUI Pause");
		Assert.True(On("Pause") && Time.timeScale == 0);
		Assert.EndsWith("[ads] admob: banner shown", Output.Trim());
		Run("send GUI OpenHelp", "send GUI HelpNextPage");
		Assert.True(On("Help2"));
		// Going back twice from Help2 ends on Help3 rather than stopping at the first page.
		Run("send GUI HelpPreviousPage", "send GUI HelpPreviousPage");
		Assert.True(On("Help3"));
		Run("send GUI CloseHelp", "send GUI Resume");
		Assert.True(On("Game") && Time.timeScale == 1);
		Run("send GUI Retry", "wait 2.1");
		Assert.Equal("level1", Application.loadedLevelName);
		Run("send GUI NextLevel");
		Assert.True(On("UnlockLevel"));
		Run("send GUI LoadMainMenu", "wait 2.1");
		Assert.True(Application.loadedLevelName == "main scene" && On("ChooseRide"));
	}

	[Fact]
	public void SensitivitySteeringAndHand()
	{
		Start();
		// The default sensitivity is 5: one SensitivityUp lights 6 On sprites, and two
		// SensitivityDown bring it to 4.
		Run("send GUI EnterSettings", "send GUI SensitivityUp");
		Assert.Equal(6, GameObject.FindObjectsOfType(typeof(UISprite)).Count(s => s.name == "On" && ((UISprite)s).enabled));
		Run("send GUI SensitivityDown", "send GUI SensitivityDown", "send GUI LeaveSettings");
		Assert.Equal(4, GM.settings.sensitivity);
		Play();
		Run("send GameManager ChooseButtonSteering");
		Assert.True(On("TurnLeftHolder") && On("TurnRightHolder") && !On("WheelHolder"));
		// 640 is half the default 1280 width: the left turn button starts in the left half, and
		// ChooseLeftHanded moves it to the right half.
		Assert.True(Camera.main.WorldToScreenPoint(GameObject.Find("TurnLeft").transform.position).x < 640);
		Run("send GameManager ChooseLeftHanded");
		Assert.True(Camera.main.WorldToScreenPoint(GameObject.Find("TurnLeft").transform.position).x > 640);
		Assert.Equal(1, PlayerPrefs.GetInt("buttonSteering"));
		Run("send GameManager ChooseWheelSteering", "touch 1024 366 1", "wait 0.5");
		Assert.Equal(0, TouchSteering.instance.angle, 1);
	}

	[Fact]
	public void ShopAnswersUnpaidAndRestoresNothing()
	{
		Start();
		Run("send GameManager ChooseBoat 0", "send GameManager ChooseMode fun", "send Store Buy modeFun", "wait 0.1", "send GUI RestorePruchases");
		Assert.Contains("[iap] mode_fun: not paid", Output);
		Assert.Contains("[iap] restore: no purchases found", Output);
		// The purchase was not paid, so fun mode still opens the shop instead of the levels after
		// leaving it.
		Run("send GUI LeaveShop", "send GameManager ChooseMode fun");
		Assert.True(On("Shop") && !On("Levels"));
	}

	[Fact]
	public void MainMenuAdFallsToNextNetwork()
	{
		// One network gets no fill; the error names the next network, which then shows both the
		// interstitial and the banner.
		Env("ADS_NO_FILL", "chartboost");
		Start();
		string menu = Output.Substring(Output.IndexOf("Downloading json Done"));
		Assert.Contains("error showing chartboost. ShowNextAd: admob", menu);
		Assert.Contains("[ads] admob: interstitial shown", menu);
		Assert.Contains("[ads] admob: banner shown", menu);
	}

	[Fact]
	public void FiveStarsOpenStorePromptAndHideRateButtons()
	{
		Start();
		Run("click RateButton");
		Assert.True(On("StarsBG"));
		Run("send RateUs StarFivePressed");
		Assert.Contains("[dialog] Rate us", Output);
		Run("send DialogManager OnYes");
		Assert.Contains("OpenURL http://play.google.com/store/apps/details?id=com.example.parking", Output);
		Assert.False(On("RateButton") || On("RateUs"));
		Assert.True(RateUs.IsRated());
	}

	[Fact]
	public void MoreGamesPanelFillsAndCloses()
	{
		Start();
		// Runs frames for up to 20 s, 5 ms apart, until three icons arrive from the stub server
		// through http_proxy. The WWW stub sizes a texture from its PNG header, so 64 is the width
		// of the served icons.
		Until(() => MoreGamesController.instance.games.Count(g => g.icon != null) == 3, 20, 5);
		Run("send MoreGames GUIMore MoreGamesPanel", "wait 0.1");
		Assert.All(Enumerable.Range(1, 3), i => Assert.Equal(64, GameObject.Find("MoreGame" + i).GetComponent<UITexture>().mainTexture.width));
		Run("click MoreGame1", "send GUI CloseMoreGames", "send GUI ShowMoreGames");
		Assert.Contains("OpenURL http://moregames.example/more-apps/index.php?id=android", Output);
		Assert.Contains("OpenURL http://more-apps.example/", Output);
		Assert.False(On("MoreGamesPanel"));
	}

	[Fact]
	public void ReplaysShareAndShow()
	{
		Start();
		Run("send GUI SharingReplay", "send GUI ShowReplay");
		Assert.Contains("[replay] sharing dialog shown", Output);
		Assert.Contains("[replay] replays shown", Output);
	}

	[Fact]
	public void WonScoreShowsInLeaderboards()
	{
		Start();
		Play();
		DriveTo(80);
		Run("send GUI OpenLeaderboards");
		Assert.Contains("[leaderboard] normal: " + GM.levelScores[0][0], Output);
	}

	[Fact]
	public void ProgressAndSettingsKeptBetweenRuns()
	{
		// With UNITY_PLAYERPREFS naming a temp file, the PlayerPrefs stub writes the file on every
		// SetInt and reads it on first use, so progress and settings can come back after quit and
		// a new Start.
		string prefs = System.IO.Path.GetTempFileName();
		Env("UNITY_PLAYERPREFS", prefs);
		Start();
		Run("send GUI SensitivityUp");
		Play();
		Run("send GameManager ChooseButtonSteering");
		DriveTo(80);
		int score = GM.levelScores[0][0];
		Run("quit");
		Start();
		Run("send GameManager ChooseBoat 0", "send GameManager ChooseMode normal");
		Assert.Equal(score.ToString(), GameObject.Find("Label - score").GetComponent<UILabel>().text);
		// One SensitivityUp from the default 5 gives the 6 checked below, and the parked win
		// scored over 75 with three stars.
		Assert.True(score > 75 && GM.levelStars[0][0] == 3 && GameObject.Find("Star3").GetComponent<UISprite>().enabled);
		Assert.Equal(1, GM.levelsUnlocked[0][1]);
		Assert.True(GM.settings.buttonSteering && GM.settings.sensitivity == 6);
		System.IO.File.Delete(prefs);
	}

	[Fact]
	public void BackFromBackgroundShowsBecomeActiveAd()
	{
		Start();
		int from = Output.Length;
		Run("background", "foreground", "wait 0.1");
		string back = Output.Substring(from);
		Assert.Contains("[ads] playhaven: app open reported", back);
		Assert.Contains("Ads ShowAd: playhaven", back);
		Assert.Contains("[ads] playhaven: more_games shown", back);
	}

	[Theory]
	[InlineData(1280, 720, "iPhoneSize")]
	[InlineData(1024, 768, "iPadSize")]
	public void HudOnScreenEdgesAndLayoutByAspect(int width, int height, string layout)
	{
		// setup runs after Fresh and before Commands.Start, so the scene starts at the chosen size
		// and picks its layout by aspect.
		Start("0", () => Engine.SetScreen(width, height));
		Assert.True(On(layout) && !On(layout == "iPadSize" ? "iPhoneSize" : "iPadSize"));
		Play();
		Vector3 gas = Camera.main.WorldToScreenPoint(GameObject.Find("GasPedal").transform.position);
		Vector3 wheel = Camera.main.WorldToScreenPoint(GameObject.Find("WheelHolder").transform.position);
		// At 1280x720 the gas pedal must lie past x 1024 and under y 216, and the wheel left of x
		// 384 and under y 288.
		Assert.True(gas.x > width * 0.8f && gas.y < height * 0.3f && wheel.x < width * 0.3f && wheel.y < height * 0.4f);
	}

	[Fact]
	public void SceneMotion()
	{
		Start();
		Play();
		Transform buoy = GameObject.Find("Buoy").transform, barrel = GameObject.Find("FloatingBarrel").transform, tube = GameObject.Find("MixerTube").transform;
		Material water = GameObject.Find("Water").renderer.material;
		float[] seen = { buoy.position.y, barrel.position.y, tube.localEulerAngles.z, water.GetTextureOffset("_MainTex").x };
		Run("wait 1");
		Assert.True(buoy.position.y != seen[0] && Mathf.Abs(buoy.position.y) <= 0.1f);
		Assert.True(barrel.position.y != seen[1] && Mathf.Abs(barrel.position.y) <= 0.2f);
		// Adding 360 before % 360 keeps the turn positive across the wrap: going from 300 to 30
		// gives (30 - 300 + 360) % 360 = 90, inside 85 to 95.
		Assert.InRange((tube.localEulerAngles.z - seen[2] + 360) % 360, 85, 95);
		Assert.InRange(water.GetTextureOffset("_MainTex").x - seen[3], 0.9f, 1.1f);
		Assert.Equal(new Vector3(3, 0.1f, 6), GameObject.Find("SpawnArea").transform.localScale);
	}

	[Fact]
	public void InventoryWornItemsRandomItemAndSlots()
	{
		// A scene other than "0" skips Menu, so the inventory scene starts right away.
		Start("inventory");
		Run("wait 0.1");
		Assert.Equal("Sword model(Clone)", GameObject.Find("WeaponBone").transform.GetChild(0).name);
		Assert.Equal("Helmet model(Clone)", GameObject.Find("HeadBone").transform.GetChild(0).name);
		InvEquipment equipment = GameObject.Find("Character").GetComponent<InvEquipment>();
		InvBaseItem.Slot[] slots = (InvBaseItem.Slot[])System.Enum.GetValues(typeof(InvBaseItem.Slot));
		// worn holds the item in each Slot value before the random pick, so the check wants a slot
		// changed to another non-null item.
		InvGameItem[] worn = slots.Select(equipment.GetItem).ToArray();
		Run("click RandomItemButton");
		Assert.Contains(slots, s => equipment.GetItem(s) != null && equipment.GetItem(s) != worn[System.Array.IndexOf(slots, s)]);
		// Moving the weapon into storage slot 0 empties the weapon slot, removes the model under
		// WeaponBone and labels the storage slot with the sword.
		Run("click WeaponSlot", "click StorageSlot0", "wait 0.1");
		Assert.Null(equipment.GetItem(InvBaseItem.Slot.Weapon));
		Assert.Equal(0, GameObject.Find("WeaponBone").transform.childCount);
		Assert.StartsWith("Sword (", GameObject.Find("StorageSlot0Label").GetComponent<UILabel>().text);
	}

	[Theory]
	[InlineData("webview test", "WebViewTest", "ViewWebsite", "https://social.example/pages/sample-page")]
	[InlineData("appstore test", "AppstoreTest", "ViewApp", "market://details?id=com.example.parking")]
	public void TestScenesOpenTheirPages(string scene, string obj, string button, string url)
	{
		Start(scene);
		// Each test scene's button prints an OpenURL line with its page.
		Run("send " + obj + " OnButtonClick " + button);
		Assert.Contains("OpenURL " + url, Output);
	}
}
