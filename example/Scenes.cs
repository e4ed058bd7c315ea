// The game's scenes, built in code with the objects and inspector references that its scripts expect.
using Prime31;
using UnityEngine;

public static class Scenes
{
	/// <summary>
	/// Layer number registered as "otoczenie"; the pier in each level is put on it.
	/// </summary>
	public const int Otoczenie = 8;
	/// <summary>
	/// Two boat prefabs shared by every level. Their count sets GameManager.boats and the number of
	/// parking ghosts.
	/// </summary>
	static GameObject[] boats;
	/// <summary>
	/// Handed to GUIController in the main scene.
	/// </summary>
	static GameObject loadingSplash;
	/// <summary>
	/// One model per ItemNames entry, used as the inventory items' attachments; the length must
	/// match ItemNames and ItemSlots.
	/// </summary>
	static GameObject[] models;

	/// <summary>
	/// Runs before any scene loads. Boats, splash and item models are made once through
	/// Engine.CreatePrefab so every scene built later can reference the same objects.
	/// </summary>
	public static void Register()
	{
		Engine.RegisterLayer(Otoczenie, "otoczenie");
		boats = new[] { Boat("Boat1"), Boat("Boat2") };
		loadingSplash = Engine.CreatePrefab("LoadingSplash");
		loadingSplash.AddComponent<GUITexture>();
		models = new GameObject[6];
		for (int i = 0; i < models.Length; i++) {
			models[i] = Engine.CreatePrefab(ItemNames[i] + " model");
		}
		Engine.RegisterScene(0, "splash", Splash);
		Engine.RegisterScene(1, "main scene", MainScene);
		// Scene indices: 0 splash, 1 main scene, 2 to 4 level1 to level3, 5 loading, 6 inventory,
		// 7 and 8 the tests.
		for (int i = 1; i <= 3; i++) {
			// The loop variable is copied because C# shares one for-loop variable across
			// iterations; without the copy every lambda would see 4.
			int level = i;
			Engine.RegisterScene(i + 1, "level" + i, () => Level(level));
		}
		Engine.RegisterScene(5, "loading", () => Obj("Loader", null).AddComponent<Loader>());
		Engine.RegisterScene(6, "inventory", Inventory);
		Engine.RegisterScene(7, "webview test", () => TestScene("WebViewTest", "ViewWebsite").AddComponent<WebViewTestScene>());
		Engine.RegisterScene(8, "appstore test", () => TestScene("AppstoreTest", "ViewApp").AddComponent<AppstoreTestScene>().m_appID_Android = "com.example.parking");
	}

	// A camera, the test object and its one button, which sends OnButtonClick with its name.
	static GameObject TestScene(string name, string button)
	{
		Cam("Main Camera", new Vector3(0, 1, -10));
		// The button is a label whose name and text are both the button string.
		Label(button, Obj("UI", null).transform, button);
		return Obj(name, null);
	}

	static Texture2D Blank()
	{
		// Used as the more-games empty icon.
		return new Texture2D(4, 4);
	}

	static GameObject Obj(string name, Transform parent, float x = 0, float y = 0, float z = 0)
	{
		GameObject go = new GameObject(name);
		if (parent != null) {
			go.transform.parent = parent;
		}
		// Set after parenting, so x, y and z are relative to the parent, or world coordinates when
		// parent is null.
		go.transform.localPosition = new Vector3(x, y, z);
		return go;
	}

	static UILabel Label(string name, Transform parent, string text)
	{
		UILabel label = Obj(name, parent).AddComponent<UILabel>();
		label.text = text;
		return label;
	}

	static UISprite Sprite(string name, Transform parent)
	{
		return Obj(name, parent).AddComponent<UISprite>();
	}

	static GameObject Panel(string name, Transform parent, string title)
	{
		GameObject panel = Obj(name, parent);
		// The title label is named after the panel, e.g. ChooseRideTitle, which is how Show lists
		// it.
		Label(name + "Title", panel.transform, title);
		return panel;
	}

	static Camera Cam(string name, Vector3 position)
	{
		GameObject go = Obj(name, null, position.x, position.y, position.z);
		// The tag lets Camera.main find this camera, which Commands.Touch uses to project object
		// positions.
		go.tag = "MainCamera";
		return go.AddComponent<Camera>();
	}

	static Renderer Look(GameObject go)
	{
		Renderer r = go.AddComponent<Renderer>();
		r.material = new Material(Shader.Find("Diffuse"));
		return r;
	}

	static GameObject Box(string name, Transform parent, Vector3 position, Vector3 scale, bool trigger)
	{
		GameObject go = Obj(name, parent, position.x, position.y, position.z);
		go.transform.localScale = scale;
		// Checkpoints are triggers that reach BoatControl.OnTriggerEnter; the solid pier reaches
		// OnCollisionEnter.
		go.AddComponent<BoxCollider>().isTrigger = trigger;
		return go;
	}

	static GameObject Boat(string name)
	{
		GameObject boat = Engine.CreatePrefab(name);
		// Height 0.4 is the point each level's camera looks at.
		boat.transform.position = new Vector3(0, 0.4f, 0);
		boat.transform.localScale = new Vector3(2, 1, 4);
		// Local z 0.5 under the boat's z scale of 4 puts Front 2 units ahead of the centre and 1
		// unit up.
		GameObject front = Obj("Front", boat.transform, 0, 1, 0.5f);
		boat.AddComponent<BoxCollider>();
		Look(boat);
		// The AudioSource is added before BoatControl because BoatControl.Awake reads it.
		boat.AddComponent<AudioSource>();
		boat.AddComponent<CarCameras>().DriverFront = front.transform;
		boat.AddComponent<BoatControl>();
		return boat;
	}

	static void Splash()
	{
		Cam("Main Camera", new Vector3(0, 1, -10));
		Obj("LoadingScreen", null).AddComponent<LoadingScreen>().splash = Obj("Splash", null).AddComponent<GUITexture>();
		GameObject ads = Obj("AdsController", null);
		// All ad network controllers share one object in the splash scene.
		ads.AddComponent<AdsController>();
		ads.AddComponent<ChartboostController>();
		ads.AddComponent<HeyZapController>();
		ads.AddComponent<PlayHavenController>();
		ads.AddComponent<TapJoyController>();
		ads.AddComponent<UnityAdsController>();
		ads.AddComponent<VungleController>();
		ads.AddComponent<AdMobController>();
		ads.AddComponent<AdColonyController>();
		ads.AddComponent<VideoAdsController>();
		GameManager game = Obj("GameManager", null).AddComponent<GameManager>();
		// The boat count comes from the prefab array; the three target times go to levels 1 to 3.
		game.boats = boats.Length;
		game.levels = 3;
		game.targetTimes = new float[] { 40, 50, 60 };
	}

	static void MainScene()
	{
		Cam("Main Camera", new Vector3(0, 1, -10));
		Transform gui = Obj("GUI", null).transform;
		GUIController c = gui.gameObject.AddComponent<GUIController>();
		c.LoadingSplash = loadingSplash;

		c.panelChooseRide = Panel("ChooseRide", gui, "CHOOSE YOUR BOAT");
		Sprite("Boat1", c.panelChooseRide.transform);
		Sprite("Boat2", c.panelChooseRide.transform);
		Sprite("RateButton", c.panelChooseRide.transform).gameObject.AddComponent<RateButton>().ButtonNumber = 0;

		c.panelChooseMode = Panel("ChooseMode", gui, "CHOOSE MODE");
		foreach (string mode in new[] { "Normal", "Fun", "Kids", "Baby" }) {
			Sprite("Mode" + mode, c.panelChooseMode.transform);
		}

		c.panelLevels = Panel("Levels", gui, "SELECT LEVEL");
		// Each level entry holds a number label plus an Info child with score label, lock sprite
		// and three stars.
		c.levelGrid = Obj("LevelGrid", c.panelLevels.transform).transform;
		for (int i = 1; i <= 3; i++) {
			Transform level = Obj("Level0" + i, c.levelGrid).transform;
			Label("LevelNumber" + i, level, i.ToString());
			Transform info = Obj("Info", level).transform;
			Label("Label - score", info, "0");
			Sprite("Lock", info);
			Transform stars = Obj("Stars", info).transform;
			for (int j = 1; j <= 3; j++) {
				// Stars start disabled, so Show omits them until they are turned on.
				Sprite("Star" + j, stars).enabled = false;
			}
		}

		c.panelSettings = Panel("Settings", gui, "SETTINGS");
		c.sensitivityParent = Obj("SensitivityGrid", c.panelSettings.transform).transform;
		for (int i = 1; i <= 10; i++) {
			// Ten bars named Bar01 to Bar10, each with an On sprite.
			Sprite("On", Obj("Bar" + i.ToString("00"), c.sensitivityParent).transform);
		}

		c.panelPause = Panel("Pause", gui, "PAUSED");

		c.panelSummary = Panel("Summary", gui, "LEVEL COMPLETE");
		Transform s = c.panelSummary.transform;
		c.summaryBestTime = Label("BestTime", s, "");
		c.summaryTime = Label("Time", s, "");
		c.summaryTargetTime = Label("TargetTime", s, "");
		c.summaryScore = Label("Score", s, "");
		c.summaryStars = new[] { Sprite("SummaryStar1", s), Sprite("SummaryStar2", s), Sprite("SummaryStar3", s) };
		Sprite("RateButton2", s).gameObject.AddComponent<RateButton>().ButtonNumber = 1;

		c.panelSummaryFailed = Panel("SummaryFailed", gui, "LEVEL FAILED");
		c.summaryFailedBestTime = Label("FailedBestTime", c.panelSummaryFailed.transform, "");
		c.summaryFailedTargetTime = Label("FailedTargetTime", c.panelSummaryFailed.transform, "");

		c.panelGame = Obj("Game", gui);
		Transform g = c.panelGame.transform;
		Timer timer = Obj("Timer", g).AddComponent<Timer>();
		timer.timerMesh = Label("TimerLabel", timer.transform, "");
		timer.star1 = Sprite("TimerStar1", timer.transform);
		timer.star2 = Sprite("TimerStar2", timer.transform);
		timer.star3 = Sprite("TimerStar3", timer.transform);
		c.progressBar = Obj("ProgressBar", g);
		c.progressBarValue = Sprite("ProgressValue", c.progressBar.transform);
		c.parkingAcc = Label("ParkingAcc", c.progressBar.transform, "");
		c.parkingSpeedLabel = Label("ParkingSpeed", c.progressBar.transform, "");
		// The warning label starts with fixed text.
		c.parkingEngineWarning = Label("EngineWarning", c.progressBar.transform, "Turn off the engine!");
		c.smallLevel = Label("SmallLevel", g, "");
		c.bigLevel = Label("BigLevelLabel", Obj("BigLevel", g).transform, "");

		c.panelShop = Panel("Shop", gui, "SHOP");
		foreach (string item in System.Enum.GetNames(typeof(PluginsConfiguration.ShopItems))) {
			// One buy sprite per ShopItems enum name, e.g. Buy_ followed by the item.
			Sprite("Buy_" + item, c.panelShop.transform);
		}
		c.panelUnlockLevel = Panel("UnlockLevel", gui, "UNLOCK LEVEL: WATCH A VIDEO OR BUY");
		c.panelAdNotAvailable = Panel("AdNotAvailable", gui, "VIDEO NOT AVAILABLE");
		c.panelContinue = Panel("Continue", gui, "CRASH! CONTINUE?");
		c.protectionsFromGameModeLabel = Label("Protections", c.panelContinue.transform, "");
		c.panelBuyContinue = Panel("BuyContinue", gui, "NO PROTECTIONS LEFT: WATCH A VIDEO OR BUY");

		string[] help = { "Hold the gas pedal to go, the brake to slow down and go astern.", "Turn the wheel, the buttons or the device to steer.", "Pass the checkpoints, then stop slowly in the parking area." };
		c.panelsHelp = new GameObject[help.Length];
		for (int i = 0; i < help.Length; i++) {
			c.panelsHelp[i] = Panel("Help" + (i + 1), gui, help[i]);
			// Help panels start hidden, so Show skips them.
			c.panelsHelp[i].SetActive(false);
		}

		MoreGamesController more = Obj("MoreGames", gui).AddComponent<MoreGamesController>();
		more.emptyIcon = Blank();
		c.panelMoreGames = Obj("MoreGamesPanel", gui);
		c.panelMoreGames.AddComponent<MoreGamesPanel>();
		for (int i = 1; i <= 3; i++) {
			GameObject b = Obj("MoreGame" + i, c.panelMoreGames.transform);
			MoreGamesButton button = b.AddComponent<MoreGamesButton>();
			button.texture = b.AddComponent<UITexture>();
			button.description = Label("MoreGameDescription" + i, b.transform, "");
		}
		// Hidden until opened, like the help panels.
		c.panelMoreGames.SetActive(false);

		Obj("Store", gui).AddComponent<ShopController>();

		GameObject rate = Obj("RateUs", gui);
		RateUs rateUs = rate.AddComponent<RateUs>();
		rateUs.AndroidBundleID = "com.example.parking";
		GameObject starsBG = Panel("StarsBG", rate.transform, "RATE US");
		for (int i = 1; i <= 5; i++) {
			Sprite("RateStar" + i, starsBG.transform);
		}
		GameObject mail = Panel("MailBG", rate.transform, "TELL US WHAT TO IMPROVE");
		GameObject box = Obj("TextBox", mail.transform);
		// The input is wired to its own child label.
		box.AddComponent<UIInput>().label = Label("TextBoxLabel", box.transform, "");
		Sprite("Submit", mail.transform);

		AspectSwitch aspect = Obj("AspectSwitch", gui).AddComponent<AspectSwitch>();
		aspect.iPhoneSize = Obj("iPhoneSize", aspect.transform);
		aspect.iPadSize = Obj("iPadSize", aspect.transform);
	}

	static void Level(int n)
	{
		// The camera sits behind and above the boat start and looks at (0, 0.4, 0), the boats'
		// start height.
		Camera cam = Cam("Main Camera", new Vector3(0, 5.4f, -10));
		cam.transform.LookAt(new Vector3(0, 0.4f, 0));
		cam.gameObject.AddComponent<CamSmoothFollow>();

		GameObject hud = Obj("HUD", null);
		// The HUD root is placed one unit in front of the camera and turned so its forward points
		// back at the camera.
		hud.transform.position = cam.transform.position + cam.transform.forward;
		hud.transform.rotation = Quaternion.LookRotation(-cam.transform.forward, cam.transform.up);
		hud.AddComponent<GUIPositionController>();
		TouchSteering steering = Obj("TouchSteering", null).AddComponent<TouchSteering>();
		// The wheel and the two turn buttons hang under LeftBottom holders. The gas and brake
		// pedals carry their own RightBottom elements, at x 0.08 and 0.2.
		steering.steeringWheel = Obj("SteeringWheel", Hud("WheelHolder", hud, HudElementController.BorderPart.LeftBottom, 0.2f, 0.3f).transform).transform;
		steering.gasPedal = Pedal("GasPedal", "gasPedal", hud, HudElementController.BorderPart.RightBottom, 0.08f);
		steering.breakPedal = Pedal("BrakePedal", "breakPedal", hud, HudElementController.BorderPart.RightBottom, 0.2f);
		steering.turnLeftButton = Pedal("TurnLeft", "turnLeft", Hud("TurnLeftHolder", hud, HudElementController.BorderPart.LeftBottom, 0.08f, 0.15f), HudElementController.BorderPart.LeftBottom, 0);
		steering.turnRightButton = Pedal("TurnRight", "turnRight", Hud("TurnRightHolder", hud, HudElementController.BorderPart.LeftBottom, 0.2f, 0.15f), HudElementController.BorderPart.LeftBottom, 0);

		BoatManager manager = Obj("BoatManager", null).AddComponent<BoatManager>();
		// Levels use the prefabs made in Register.
		manager.boats = boats;
		GameObject spawn = Obj("SpawnArea", null);
		spawn.tag = "SpawnArea";
		spawn.AddComponent<Spawner>();
		manager.spawnArea = spawn.transform;

		// A channel along +z: three checkpoint gates, the parking place, then the pier across its end.
		float step = 15 + 5 * n;
		ParkingArea area = Obj("ParkingArea", null).AddComponent<ParkingArea>();
		area.parkingAreaCenter = Obj("ParkingCentre", null, 0, 0, 4 * step).transform;
		area.parkingAreaCenter.gameObject.tag = "ParkingArea";
		area.shipGhosts = new GameObject[boats.Length];
		for (int i = 0; i < boats.Length; i++) {
			// One hidden ghost per boat, scaled like that boat, at the parking centre.
			area.shipGhosts[i] = Obj("Ghost" + (i + 1), area.parkingAreaCenter, 0, 0.4f, 0);
			area.shipGhosts[i].transform.localScale = boats[i].transform.localScale;
			Look(area.shipGhosts[i]);
			area.shipGhosts[i].SetActive(false);
		}
		for (int i = 1; i <= 3; i++) {
			// Gates shift sideways by (i - 2)(n - 1): all at x 0 in level 1, and at -2, 0, 2 in
			// level 3.
			Box("Checkpoint" + i, null, new Vector3((i - 2) * (n - 1), 1, i * step), new Vector3(8, 4, 1), true).tag = "checkpoint";
		}
		GameObject pier = Box("Pier", null, new Vector3(0, 0.5f, 4 * step + 8), new Vector3(60, 2, 2), false);
		pier.layer = Otoczenie;
		Look(pier);

		GameObject water = Obj("Water", null, 0, -0.1f, 2 * step);
		// Centred at 2 step and 6 step long, the water spans z from -step to 5 step, covering the
		// start and the pier.
		water.transform.localScale = new Vector3(80, 1, 6 * step);
		Look(water);
		water.AddComponent<ScrollingUVs>();
		Obj("Buoy", null, -6, 0, step).AddComponent<Bobbing>();
		Obj("FloatingBarrel", null, 8, 0, 2 * step).AddComponent<UpDownBehaviour>().height = 0.2f;
		Obj("MixerTube", null, -10, 2, 4 * step).AddComponent<RotateMixerTube>();
	}

	static GameObject Hud(string name, GameObject hud, HudElementController.BorderPart align, float x, float y)
	{
		GameObject go = Obj(name, hud.transform);
		HudElementController e = go.AddComponent<HudElementController>();
		e.IsScreenAligned = true;
		e.AlignPosition = align;
		e.ScreenPositionOffset = new Vector3(x, y, 0);
		// Every HUD element gets the same depth offset.
		e.ZdistanceOffset = 0.7f;
		return go;
	}

	// A pedal carries its own HUD element; a turn button (x = 0) sits under its holder's.
	static Transform Pedal(string name, string tag, GameObject parent, HudElementController.BorderPart align, float x)
	{
		GameObject go = x > 0 ? Hud(name, parent, align, x, 0.15f) : Obj(name, parent.transform);
		go.tag = tag;
		// Pedals and turn buttons share one size and get a collider.
		go.transform.localScale = new Vector3(0.15f, 0.2f, 0.02f);
		go.AddComponent<BoxCollider>();
		return go.transform;
	}

	/// <summary>
	/// Parallel to ItemSlots: index i pairs a name, a slot and models[i].
	/// </summary>
	static readonly string[] ItemNames = { "Sword", "Shield", "Helmet", "Armor", "Gloves", "Boots" };
	static readonly InvBaseItem.Slot[] ItemSlots = { InvBaseItem.Slot.Weapon, InvBaseItem.Slot.Shield, InvBaseItem.Slot.Head, InvBaseItem.Slot.Body, InvBaseItem.Slot.Hands, InvBaseItem.Slot.Feet };

	static void Inventory()
	{
		Cam("Main Camera", new Vector3(0, 1, -10));
		InvDatabase db = Obj("ItemDatabase", null).AddComponent<InvDatabase>();
		for (int i = 0; i < ItemNames.Length; i++) {
			// Item levels run from 1 + i to 10 + i, e.g. Boots (i = 5) from 6 to 15.
			db.items.Add(new InvBaseItem { id = i, name = ItemNames[i], slot = ItemSlots[i], minItemLevel = 1 + i, maxItemLevel = 10 + i, attachment = models[i] });
		}
		GameObject character = Obj("Character", null);
		InvEquipment equipment = character.AddComponent<InvEquipment>();
		foreach (InvBaseItem.Slot slot in ItemSlots) {
			// One attachment bone per slot, named like WeaponBone; Show lists what hangs under
			// each.
			Obj(slot + "Bone", character.transform, 0, 1, 0).AddComponent<InvAttachmentPoint>().slot = slot;
		}
		// The character starts with items 0 and 2, the Sword and the Helmet.
		character.AddComponent<EquipItems>().itemIDs = new[] { 0, 2 };

		Transform ui = Obj("UI", null).transform;
		GameObject random = Obj("RandomItemButton", ui);
		Label("RandomItemLabel", random.transform, "Equip a random item");
		random.AddComponent<EquipRandomItem>().equipment = equipment;
		UIItemStorage storage = Obj("Storage", ui).AddComponent<UIItemStorage>();
		storage.places = 4;
		for (int i = 0; i < storage.places; i++) {
			UIStorageSlot slot = Obj("StorageSlot" + i, storage.transform).AddComponent<UIStorageSlot>();
			slot.storage = storage;
			// Each storage slot knows its index among the four places.
			slot.slot = i;
			slot.label = Label("StorageSlot" + i + "Label", slot.transform, "");
		}
		Transform worn = Obj("Equipment", ui).transform;
		foreach (InvBaseItem.Slot s in ItemSlots) {
			UIEquipmentSlot slot = Obj(s + "Slot", worn).AddComponent<UIEquipmentSlot>();
			slot.equipment = equipment;
			slot.slot = s;
			// One equipment slot per item slot, each with its own label.
			slot.label = Label(s + "SlotLabel", slot.transform, "");
		}
	}
}
