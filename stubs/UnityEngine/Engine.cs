// Plain stand-in for the Unity engine's player loop (scenes, lifecycle calls, coroutines, input), driven by the host; written for this project.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		public static List<Exception> Errors = new List<Exception>();
		internal static List<GameObject> objects = new List<GameObject>();
		internal static List<Component> comps = new List<Component>();
		internal static List<Object> toDestroy = new List<Object>();
		internal static List<Coroutine> routines = new List<Coroutine>();
		internal static List<KeyValuePair<double, Action>> invokes = new List<KeyValuePair<double, Action>>();
		internal static Dictionary<int, Tuple<string, Action>> scenes = new Dictionary<int, Tuple<string, Action>>();
		static List<Action> next = new List<Action>();
		static Dictionary<Tuple<Type, string, int>, MethodInfo> methods = new Dictionary<Tuple<Type, string, int>, MethodInfo>();
		internal static int deferred, pendingLevel = -1;
		internal static double time;

		public static IEnumerable<GameObject> SceneRoots
		{
			get { return objects.Where(g => g.transform.parent == null && !g.prefab).ToArray(); }
		}

		public static void RegisterScene(int index, string name, Action build)
		{
			scenes[index] = Tuple.Create(name, build);
		}

		public static void RegisterLayer(int layer, string name)
		{
			LayerMask.Register(layer, name);
		}

		public static void SetScreen(int width, int height)
		{
			Screen.width = width;
			Screen.height = height;
		}

		public static GameObject CreatePrefab(string name)
		{
			GameObject go = new GameObject(name);
			go.prefab = true;
			return go;
		}

		public static void NextFrame(Action action)
		{
			next.Add(action);
		}

		public static void RunFrame(float seconds)
		{
			if (pendingLevel >= 0) {
				LoadNow();
			}
			List<Action> actions = next;
			next = new List<Action>();
			foreach (Action a in actions) {
				Try(a);
			}
			Time.deltaTime = seconds * Time.timeScale;
			Time.frameCount++;
			time += Time.deltaTime;
			Physics.DetectContacts();
			// Only Start, Update and LateUpdate are called on behaviours each frame; unlike Unity,
			// this stub never calls FixedUpdate or OnGUI.
			foreach (MonoBehaviour m in Behaviours()) {
				if (m.isOn && !m.started) {
					m.started = true;
					Call(m, "Start", null);
				}
			}
			foreach (MonoBehaviour m in Behaviours()) {
				if (m.isOn && m.started) {
					Call(m, "Update", null);
				}
			}
			foreach (var inv in invokes.ToArray()) {
				if (inv.Key <= time + 1e-5) {
					invokes.Remove(inv);
					Try(inv.Value);
				}
			}
			foreach (Coroutine c in routines.ToArray()) {
				if (Ready(c)) {
					Step(c);
				}
			}
			routines.RemoveAll(c => c.done);
			foreach (MonoBehaviour m in Behaviours()) {
				if (m.isOn && m.started) {
					Call(m, "LateUpdate", null);
				}
			}
			Object[] dead = toDestroy.ToArray();
			toDestroy.Clear();
			foreach (Object o in dead) {
				Kill(o);
			}
			Input.list.RemoveAll(t => t.phase == TouchPhase.Ended);
			for (int i = 0; i < Input.list.Count; i++) {
				Touch t = Input.list[i];
				t.phase = TouchPhase.Stationary;
				Input.list[i] = t;
			}
			Input.keys.Clear();
		}

		static MonoBehaviour[] Behaviours()
		{
			return comps.OfType<MonoBehaviour>().ToArray();
		}

		static void LoadNow()
		{
			int index = pendingLevel;
			pendingLevel = -1;
			foreach (GameObject root in SceneRoots) {
				if (!root.kept) {
					Kill(root);
				}
			}
			Application.loadedLevel = index;
			Application.loadedLevelName = scenes[index].Item1;
			deferred++;
			Try(scenes[index].Item2);
			deferred--;
			foreach (Component c in comps.ToArray()) {
				Refresh(c);
			}
			Broadcast("OnLevelWasLoaded", index);
		}

		public static void SendApplicationPause(bool paused)
		{
			Broadcast("OnApplicationPause", paused);
		}

		public static void SendApplicationQuit()
		{
			Broadcast("OnApplicationQuit", null);
		}

		static void Broadcast(string method, object arg)
		{
			foreach (MonoBehaviour m in Behaviours()) {
				if (m.go.inScene && m.go.activeInHierarchy) {
					Call(m, method, arg);
				}
			}
		}

		public static void SetTouch(int fingerId, Vector2 position)
		{
			int i = Input.list.FindIndex(t => t.fingerId == fingerId);
			if (i < 0 || Input.list[i].phase == TouchPhase.Ended) {
				// A finger put down again after its release is a new touch.
				Input.list.RemoveAll(t => t.fingerId == fingerId);
				Input.list.Add(new Touch { fingerId = fingerId, position = position, phase = TouchPhase.Began });
				return;
			}
			Touch touch = Input.list[i];
			if (touch.phase != TouchPhase.Began && (touch.position.x != position.x || touch.position.y != position.y)) {
				touch.phase = TouchPhase.Moved;
			}
			touch.position = position;
			Input.list[i] = touch;
		}

		public static void ReleaseTouch(int fingerId)
		{
			int i = Input.list.FindIndex(t => t.fingerId == fingerId);
			if (i >= 0) {
				Touch touch = Input.list[i];
				touch.phase = TouchPhase.Ended;
				Input.list[i] = touch;
			}
		}

		public static void SetTilt(float x)
		{
			Input.acceleration = new Vector3(x, 0f, 0f);
		}

		public static void PressKey(KeyCode key)
		{
			Input.keys.Add(key);
		}

		public static void Reset()
		{
			deferred = 0;
			foreach (GameObject g in objects.Where(g => g.transform.parent == null).ToArray()) {
				Kill(g);
			}
			objects.Clear();
			comps.Clear();
			toDestroy.Clear();
			routines.Clear();
			invokes.Clear();
			scenes.Clear();
			next.Clear();
			pendingLevel = -1;
			time = 0;
			Time.deltaTime = 0f;
			Time.timeScale = 1f;
			Time.frameCount = 0;
			Input.list.Clear();
			Input.keys.Clear();
			Input.acceleration = Vector3.zero;
			SetScreen(1280, 720);
			Application.loadedLevel = -1;
			Application.loadedLevelName = "";
			EngineServices.Reset();
			Errors.Clear();
		}

		internal static void Refresh(Component c)
		{
			MonoBehaviour m = c as MonoBehaviour;
			if ((object)m == null || deferred > 0 || m.destroyed || m.dying || !m.go.inScene) {
				return;
			}
			if (!m.awoken && m.go.activeInHierarchy) {
				m.awoken = true;
				Call(m, "Awake", null);
			}
			bool on = !m.destroyed && m.enabled && m.go.activeInHierarchy;
			if (on != m.isOn) {
				m.isOn = on;
				Call(m, on ? "OnEnable" : "OnDisable", null);
			}
			if (!m.go.activeInHierarchy) {
				StopRoutines(m);
			}
		}

		internal static void RefreshTree(GameObject go)
		{
			if (deferred > 0) {
				return;
			}
			foreach (Component c in go.comps.ToArray()) {
				Refresh(c);
			}
			foreach (Transform child in go.transform) {
				RefreshTree(child.gameObject);
			}
		}

		internal static void Kill(Object o)
		{
			if (o == null || o.dying || o is Transform) {
				return;
			}
			o.dying = true;
			GameObject g = o as GameObject;
			Component c = o as Component;
			if ((object)g != null) {
				foreach (Component k in g.comps.ToArray()) {
					Kill(k);
				}
				foreach (Transform child in g.transform) {
					Kill(child.gameObject);
				}
				if (g.transform.parent != null) {
					g.transform.parent.children.Remove(g.transform);
				}
				objects.Remove(g);
				comps.Remove(g.transform);
				g.transform.destroyed = true;
			}
			else if ((object)c != null) {
				MonoBehaviour m = c as MonoBehaviour;
				if ((object)m != null) {
					if (m.isOn) {
						m.isOn = false;
						Call(m, "OnDisable", null);
					}
					if (m.awoken) {
						Call(m, "OnDestroy", null);
					}
					StopRoutines(m);
				}
				c.go.comps.Remove(c);
				comps.Remove(c);
			}
			o.destroyed = true;
		}

		internal static MethodInfo Method(Type type, string name, int args)
		{
			var key = Tuple.Create(type, name, args);
			MethodInfo found;
			if (!methods.TryGetValue(key, out found)) {
				var all = new List<MethodInfo>();
				for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType) {
					all.AddRange(t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
						.Where(mi => mi.Name == name && mi.GetParameters().Length <= 1));
				}
				found = methods[key] = all.FirstOrDefault(mi => mi.GetParameters().Length == args) ?? all.FirstOrDefault();
			}
			return found;
		}

		internal static void Call(Component c, string name, object arg)
		{
			if (c.destroyed) {
				return;
			}
			MethodInfo mi = Method(c.GetType(), name, arg == null ? 0 : 1);
			if (mi == null) {
				return;
			}
			try {
				IEnumerator routine = mi.Invoke(c, mi.GetParameters().Length == 1 ? new[] { arg } : null) as IEnumerator;
				if (routine != null) {
					StartRoutine((MonoBehaviour)c, routine);
				}
			}
			catch (Exception e) {
				Report(e);
			}
		}

		static void Try(Action a)
		{
			try {
				a();
			}
			catch (Exception e) {
				Report(e);
			}
		}

		static void Report(Exception e)
		{
			if (e is TargetInvocationException && e.InnerException != null) {
				e = e.InnerException;
			}
			Errors.Add(e);
			Console.WriteLine("Exception: " + e.GetType().Name + ": " + e.Message);
			foreach (string line in (e.StackTrace ?? "").Split('\n').Where(l => !l.Contains(" System.Reflection.")).Take(3)) {
				Console.WriteLine(line.TrimEnd());
			}
		}

		internal static Coroutine StartRoutine(MonoBehaviour owner, IEnumerator routine)
		{
			Coroutine c = new Coroutine { owner = owner, routine = routine };
			routines.Add(c);
			Step(c);
			return c;
		}

		internal static void StopRoutines(MonoBehaviour owner)
		{
			foreach (Coroutine c in routines) {
				if (ReferenceEquals(c.owner, owner)) {
					c.done = true;
				}
			}
		}

		static bool Ready(Coroutine c)
		{
			if (c.done || c.frame >= Time.frameCount) {
				return false;
			}
			if (c.wait is WaitForSeconds) {
				return time >= c.until - 1e-5;
			}
			// Any other yielded value, including a Coroutine or a nested IEnumerator, resumes the
			// routine on the next frame, whereas Unity waits for a yielded coroutine or
			// IEnumerator to finish.
			WWW www = c.wait as WWW;
			return www == null || www.isDone;
		}

		static void Step(Coroutine c)
		{
			c.frame = Time.frameCount;
			try {
				if (c.routine.MoveNext()) {
					c.wait = c.routine.Current;
					WaitForSeconds w = c.wait as WaitForSeconds;
					if (w != null) {
						c.until = time + w.seconds;
					}
					return;
				}
			}
			catch (Exception e) {
				Report(e);
			}
			c.done = true;
		}
	}
}
