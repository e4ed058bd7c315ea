// The host's commands: a player's typed lines turned into frames, touches and messages.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using System.Threading;
using UnityEngine;
using Object = UnityEngine.Object;

public static class Commands
{
	/// <summary>
	/// Fixed step of every simulated frame, 30 per simulated second, so Wait(1) runs 30 frames.
	/// </summary>
	public const float Frame = 1f / 30f;
	/// <summary>
	/// When true, Wait sleeps so simulated time never runs ahead of wall-clock time; Program sets
	/// it before the first scene starts.
	/// </summary>
	public static bool Pace;
	/// <summary>
	/// Finger ids touched and not yet released; a bare release command lifts all of them.
	/// </summary>
	static readonly HashSet<int> fingers = new HashSet<int>();

	/// <summary>
	/// A name that parses as an integer loads by build index and anything else loads by scene name;
	/// one Frame step is then run before any command reads the scene.
	/// </summary>
	public static void Start(string scene)
	{
		int index;
		if (int.TryParse(scene, out index)) {
			Application.LoadLevel(index);
		}
		else {
			Application.LoadLevel(scene);
		}
		Engine.RunFrame(Frame);
	}

	// False once the player quits.
	public static bool Run(string line)
	{
		// Tokens are quoted strings or runs of non-space characters, with the quotes trimmed. So
		// send Box A.B "two words" gives four tokens, the last being two words. Blank lines and
		// lines starting with # do nothing.
		MatchCollection m = Regex.Matches(line, "\"[^\"]*\"|\\S+");
		string[] w = m.Cast<Match>().Select(x => x.Value.Trim('"')).ToArray();
		if (w.Length == 0 || w[0].StartsWith("#")) {
			return true;
		}
		try {
			switch (w[0]) {
				case "wait":
					Wait(Number(w[1]));
					break;
				case "click":
					GameObject go = Find(w[1]);
					UICamera.selectedObject = go;
					go.SendMessage("OnPress", true);
					go.SendMessage("OnClick", null);
					go.SendMessage("OnPress", false);
					break;
				case "send":
					// The argument is cut from the raw line at the fourth token, so unquoted
					// trailing words stay one argument: send Box A.SetText a b passes "a b".
					Send(Find(w[1]), w[2], w.Length > 3 ? line.Substring(m[3].Index).Trim().Trim('"') : null);
					break;
				case "touch":
					Touch(w);
					break;
				case "release":
					// Without a finger number every tracked finger is released. The loop runs over
					// a copy because removing from a HashSet while enumerating it would throw.
					foreach (int f in w.Length > 1 ? new List<int> { (int)Number(w[1]) } : fingers.ToList()) {
						Engine.ReleaseTouch(f);
						fingers.Remove(f);
					}
					break;
				case "tilt":
					Engine.SetTilt(Number(w[1]));
					break;
				case "key":
					// Key names match without regard to case.
					Engine.PressKey((KeyCode)Enum.Parse(typeof(KeyCode), w[1], true));
					break;
				case "background":
					Engine.SendApplicationPause(true);
					break;
				case "foreground":
					Engine.SendApplicationPause(false);
					break;
				case "show":
					Show();
					break;
				case "quit":
					Engine.SendApplicationQuit();
					return false;
				default:
					Console.WriteLine("error: unknown command " + w[0]);
					break;
			}
		}
		catch (IndexOutOfRangeException) {
			Console.WriteLine("error: " + w[0] + " needs more arguments");
		}
		catch (Exception e) when (!(e is TargetInvocationException)) {
			Console.WriteLine("error: " + e.Message);
		}
		catch (TargetInvocationException e) {
			Exception inner = e.InnerException;
			Console.WriteLine("Exception: " + inner.GetType().Name + ": " + inner.Message);
			Console.WriteLine(inner.StackTrace?.Split('\n').FirstOrDefault());
			Engine.Errors.Add(inner);
		}
		return true;
	}

	public static void Wait(float seconds)
	{
		// Seconds become whole frames by rounding: 0.1 s is 3 frames, while 0.01 s rounds to 0 and
		// runs nothing.
		int frames = (int)Math.Round(seconds / Frame);
		Stopwatch clock = Stopwatch.StartNew();
		for (int i = 1; i <= frames; i++) {
			Engine.RunFrame(Frame);
			// Milliseconds by which frame i is ahead of wall time (frame 3 is due at 100 ms); when
			// behind, there is no sleep and no catching up.
			int ahead = (int)(i * Frame * 1000 - clock.ElapsedMilliseconds);
			if (Pace && ahead > 0) {
				Thread.Sleep(ahead);
			}
		}
	}

	static float Number(string s)
	{
		// Invariant culture keeps the dot as decimal separator whatever the machine's locale.
		return float.Parse(s, CultureInfo.InvariantCulture);
	}

	static GameObject Find(string name)
	{
		// Only active objects are found; a miss becomes an error message through Run's handler.
		GameObject go = GameObject.Find(name);
		if (go == null) {
			throw new Exception("no active object " + name);
		}
		return go;
	}

	// Any object of the scene, shown or not (an argument may name a hidden panel).
	static GameObject FindAny(string name)
	{
		// Falls back to a depth-first walk of every scene root, taking the first object whose name
		// matches exactly.
		return GameObject.Find(name) ?? Engine.SceneRoots.SelectMany(r => All(r.transform)).Select(t => t.gameObject).FirstOrDefault(g => g.name == name);
	}

	static IEnumerable<Transform> All(Transform t)
	{
		// Yields t first, then each child's subtree in order.
		return new[] { t }.Concat(t.Cast<Transform>().SelectMany(All));
	}

	static void Touch(string[] w)
	{
		float x, y;
		int finger = 0;
		Vector2 p;
		// Two numbers give screen coordinates, with an optional finger in the fourth token.
		// Otherwise the second token names an active object, projected through the main camera,
		// with the finger third: touch 120 80 1 or touch GasPedal 1.
		if (w.Length > 2 && float.TryParse(w[1], NumberStyles.Float, CultureInfo.InvariantCulture, out x) && float.TryParse(w[2], NumberStyles.Float, CultureInfo.InvariantCulture, out y)) {
			p = new Vector2(x, y);
			if (w.Length > 3) {
				finger = (int)Number(w[3]);
			}
		}
		else {
			Vector3 s = UnityEngine.Camera.main.WorldToScreenPoint(Find(w[1]).transform.position);
			p = new Vector2(s.x, s.y);
			if (w.Length > 2) {
				finger = (int)Number(w[2]);
			}
		}
		Engine.SetTouch(finger, p);
		// Recorded so a bare release can lift it later.
		fingers.Add(finger);
		Console.WriteLine("touch " + finger + " at " + (int)p.x + " " + (int)p.y);
	}

	// The first behaviour with the method gets it; "Type.Method" names the behaviour, as an NGUI button's target does.
	static void Send(GameObject go, string method, string arg)
	{
		// Text before the last dot names the component type and the rest names the method. A.B.C
		// gives type A.B and method C; without a dot every behaviour is tried.
		string type = method.Contains(".") ? method.Substring(0, method.LastIndexOf('.')) : null;
		method = method.Substring(method.LastIndexOf('.') + 1);
		foreach (MonoBehaviour b in go.GetComponents<MonoBehaviour>().Where(c => type == null || c.GetType().Name == type)) {
			// False sorts before true, so overloads without a string parameter are tried before a
			// string one that would accept any text.
			foreach (MethodInfo mi in b.GetType().GetMethods(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Static).Where(x => x.Name == method).OrderBy(x => x.GetParameters().Any(p => p.ParameterType == typeof(string)))) {
				ParameterInfo[] ps = mi.GetParameters();
				object value = null;
				// A candidate is skipped when it has two or more parameters, has none while an
				// argument was given, needs an argument that is missing, or cannot convert the
				// text.
				if (ps.Length > 1 || (ps.Length == 0 && arg != null) || (ps.Length == 1 && arg == null && !ps[0].HasDefaultValue) || (ps.Length == 1 && !Convert(arg, ps[0], out value))) {
					continue;
				}
				// Static methods are invoked with no target.
				mi.Invoke(mi.IsStatic ? null : b, ps.Length == 0 ? null : new[] { value });
				return;
			}
		}
		throw new Exception("no method " + method + (arg == null ? "" : "(" + arg + ")") + " on " + go.name);
	}

	static bool Convert(string arg, ParameterInfo p, out object value)
	{
		Type t = p.ParameterType;
		// A missing argument stands for the parameter's default value.
		value = arg == null ? p.DefaultValue : null;
		try {
			if (arg == null || t == typeof(string)) {
				value = value ?? arg;
			}
			else if (t.IsEnum) {
				value = Enum.Parse(t, arg, true);
			}
			else if (t == typeof(GameObject)) {
				// Object arguments may name inactive objects, hence FindAny.
				value = FindAny(arg);
			}
			else if (typeof(Component).IsAssignableFrom(t)) {
				GameObject go = FindAny(arg);
				value = go == null ? null : go.GetComponent(t);
			}
			else {
				// Other parameter types go through ChangeType with invariant culture, e.g. "2.5"
				// for a float.
				value = System.Convert.ChangeType(arg, t, CultureInfo.InvariantCulture);
			}
		}
		catch (Exception) {
			return false;
		}
		// A lookup that found nothing counts as a failed conversion, but a missing argument
		// succeeds even when its default is null.
		return value != null || arg == null;
	}

	public static void Show()
	{
		// Prints the scene, then each active root's direct children as panels, then HUD element
		// names, attachment bones and, in a level, the boat with checkpoint and parking positions.
		Console.WriteLine("scene " + Application.loadedLevel + " \"" + Application.loadedLevelName + "\"" + (Time.timeScale == 0 ? " (time stopped)" : ""));
		foreach (GameObject root in Engine.SceneRoots.Where(r => r.activeInHierarchy)) {
			foreach (Transform panel in root.transform) {
				List<string> lines = new List<string>();
				List<string> sprites = new List<string>();
				Widgets(panel, null, lines, sprites);
				// Sprites are gathered into one line after the panel's labels and textures.
				if (sprites.Count > 0) {
					lines.Add("  sprites: " + string.Join(", ", sprites));
				}
				// A panel with no visible widget prints nothing, not even its header.
				if (lines.Count > 0) {
					Console.WriteLine("panel " + root.name + "/" + panel.name);
					lines.ForEach(Console.WriteLine);
				}
			}
		}
		string hud = string.Join(", ", Object.FindObjectsOfType(typeof(HudElementController)).Select(h => h.name));
		if (hud != "") {
			Console.WriteLine("hud: " + hud);
		}
		foreach (InvAttachmentPoint point in Object.FindObjectsOfType(typeof(InvAttachmentPoint))) {
			Console.WriteLine("bone " + point.name + ": " + string.Join(", ", point.transform.Cast<Transform>().Select(t => t.name).DefaultIfEmpty("(empty)")));
		}
		BoatControl boat = Object.FindObjectOfType(typeof(BoatControl)) as BoatControl;
		if (boat != null) {
			Vector3 p = boat.transform.position;
			Console.WriteLine(string.Format(CultureInfo.InvariantCulture, "boat {0} at ({1:0.0}, {2:0.0}, {3:0.0}) heading {4:0} speed {5:0.0} km/h", boat.name, p.x, p.y, p.z, boat.transform.eulerAngles.y, boat.currentSpeed));
			// Only x and z are printed, the plane the boat moves in.
			foreach (GameObject g in GameObject.FindGameObjectsWithTag("checkpoint").Concat(GameObject.FindGameObjectsWithTag("ParkingArea"))) {
				Console.WriteLine(string.Format(CultureInfo.InvariantCulture, "{0} at ({1:0.0}, {2:0.0})", g.name, g.transform.position.x, g.transform.position.z));
			}
		}
	}

	// Widgets named by their path below the panel (path null: the panel itself).
	static void Widgets(Transform t, string path, List<string> lines, List<string> sprites)
	{
		// An inactive object hides its whole subtree.
		if (!t.gameObject.activeSelf) {
			return;
		}
		string name = (path ?? "") + t.name;
		UILabel label = t.GetComponent<UILabel>();
		if (label != null && label.enabled) {
			lines.Add("  " + name + ": \"" + label.text + "\"");
		}
		UISprite sprite = t.GetComponent<UISprite>();
		if (sprite != null && sprite.enabled) {
			// A partly filled sprite shows its fill as a percent: 0.25 prints 25%.
			sprites.Add(name + (sprite.fillAmount < 1 ? string.Format(CultureInfo.InvariantCulture, " {0:0%}", sprite.fillAmount) : ""));
		}
		UITexture texture = t.GetComponent<UITexture>();
		if (texture != null && texture.mainTexture != null) {
			lines.Add("  " + name + ": texture " + texture.mainTexture.width + "x" + texture.mainTexture.height);
		}
		foreach (Transform child in t) {
			// The panel's children get path "", so names are relative to the panel, e.g.
			// LevelGrid/Level01/LevelNumber1 under Levels.
			Widgets(child, path == null ? "" : name + "/", lines, sprites);
		}
	}
}
