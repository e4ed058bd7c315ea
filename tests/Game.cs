// Test helper: a fresh game for each test (engine reset, the first commit's statics cleared, the host's scenes), its output captured.
using System;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Threading;
using Prime31;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public abstract class Game : IDisposable
{
	protected static readonly string Www = Path.Combine(AppContext.BaseDirectory, "www");
	readonly TextWriter console = Console.Out;
	readonly StringWriter output = new StringWriter();
	readonly TextWriter sync;
	protected Server.StubServer server;

	protected Game()
	{
		Console.SetOut(sync = TextWriter.Synchronized(output));
		Env("UNITY_PLAYERPREFS", null);
		Env("ADS_NO_FILL", null);
		Serve(Www);
	}

	public void Dispose()
	{
		Console.SetOut(console);
		server.Stop();
		Env("ADS_NO_FILL", null);
		Env("UNITY_PLAYERPREFS", null);
		Env("http_proxy", null);
		Assert.Empty(Engine.Errors);
	}

	protected string Output
	{
		get { lock (sync) return output.ToString(); }
	}
	protected static GameManager GM => GameManager.instance;
	protected static GUIController GUI => GUIController.instance;
	protected static BoatControl Boat => BoatManager.instance.currentBoat;
	protected static void Env(string name, string value) => Environment.SetEnvironmentVariable(name, value);

	protected void Serve(string www)
	{
		server?.Stop();
		server = new Server.StubServer(0, www);
		server.Start();
		Env("http_proxy", "http://127.0.0.1:" + server.Port);
	}

	// A fresh program start: the engine reset and the statics a new process would have clean.
	protected static void Fresh()
	{
		Engine.Reset();
		Set(typeof(GUIController), "menuCreated", false);
		Set(typeof(GUIController), "gameOverCount", 0);
		Set(typeof(RateUs), "OpenOnCreate", false);
		Set(typeof(UIItemSlot), "held", null);
		Set(typeof(AdMob), "bannerShown", false);
		RateUs.buttons = new Transform[2];
		RateUs.instance = null;
		AdsController.instance = null;
		Loader.levelToLoad = 0;
		MoreGamesController.OnMoreGamesDownloaded = () => { };
		InvDatabase.list.Clear();
		IAP.androidPurchasedItems.Clear();
		UICamera.selectedObject = null;
		UnityEngine.Random.InitState(1);
		Scenes.Register();
		Commands.Pace = false;
	}

	static void Set(Type type, string field, object value)
	{
		type.GetField(field, BindingFlags.Static | BindingFlags.NonPublic | BindingFlags.Public).SetValue(null, value);
	}

	// Starts a scene; from the splash, on to the main menu.
	protected void Start(string scene = "0", Action setup = null)
	{
		Fresh();
		setup?.Invoke();
		Commands.Start(scene);
		if (scene == "0") {
			Menu();
		}
	}

	// Runs until the ad setup is downloaded or given up and the main menu is loaded again.
	protected void Menu()
	{
		FieldInfo downloaded = typeof(AdsController).GetField("downloaded", BindingFlags.Instance | BindingFlags.NonPublic);
		Until(() => (bool)downloaded.GetValue(AdsController.instance), 20, 10);
		Run("wait 0.1");
	}

	// The player's typed lines; none may answer with an error.
	protected void Run(params string[] lines)
	{
		foreach (string line in lines) {
			int from = Output.Length;
			Commands.Run(line);
			string said = Output.Substring(from);
			Assert.False(said.StartsWith("error") || said.Contains("\nerror"), line + ": " + said);
		}
	}

	// Frames until the condition holds, giving the web requests real time.
	protected static void Until(Func<bool> done, float seconds = 60, int sleep = 0)
	{
		Stopwatch clock = Stopwatch.StartNew();
		for (int frames = 0; !done(); frames++) {
			Assert.True(frames * Commands.Frame < seconds && clock.ElapsedMilliseconds < 20000, "timed out");
			Engine.RunFrame(Commands.Frame);
			Thread.Sleep(sleep);
		}
	}

	protected static bool On(string name) => GameObject.Find(name) != null;

	// From the main menu into level 1 with the first boat, through the loading scene.
	protected void Play(string mode = "normal")
	{
		Run("send GameManager ChooseBoat 0", "send GameManager ChooseMode " + mode, "click Level01", "send GUI SelectLevel", "wait 2.1");
		Assert.Equal("level1", Application.loadedLevelName);
	}

	// Drives along a level's channel: gas while the stopping distance allows, then brake, until the boat stops near z.
	protected void DriveTo(float z)
	{
		int pedal = 0;
		Until(() => {
			float v = Boat.currentSpeed / 3.6f, d = z - Boat.transform.position.z;
			int want = v * v / 9 + v * 0.5f < d - 0.5f || v < 0.2f && d > 1 ? 1 : v > 0.05f ? 2 : 0;
			if (want != pedal) {
				Run(want == 1 ? "touch GasPedal" : want == 2 ? "touch BrakePedal" : "release");
				pedal = want;
			}
			return GM.gameEnded || Time.timeScale == 0 || pedal == 0 && Mathf.Abs(d) < 1;
		});
		Run("release", "wait 0.1");
	}
}
