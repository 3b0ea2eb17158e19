// Stand-in for the Unity engine: the player loop (Host), scenes, Time, Application, Input, Touch, GUI, Screen.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Host
	{
		internal class Inv { public MonoBehaviour m; public string n; public double t; }
		internal static List<GameObject> objects = new List<GameObject>();
		internal static List<MonoBehaviour> behaviours = new List<MonoBehaviour>(), pendingAwake = new List<MonoBehaviour>();
		internal static List<(Object o, double t)> destroys = new List<(Object, double)>();
		internal static List<Inv> invokes = new List<Inv>();
		internal static List<Coroutine> coroutines = new List<Coroutine>();
		static List<(int frame, Action a)> later = new List<(int, Action)>();
		static List<(string name, Action build)> scenes = new List<(string, Action)>();
		static Dictionary<(Type, string, bool), MethodInfo> cache = new Dictionary<(Type, string, bool), MethodInfo>();
		internal static int level = -1, pending = -1, frame;
		internal static AsyncOperation op;
		internal static double now, fixedAcc;
		internal static bool building;
		public static bool QuitRequested;
		public static readonly List<Exception> Exceptions = new List<Exception>();

		public static void AddScene(string name, Action build) => scenes.Add((name, build));
		internal static int SceneIndex(string n) => scenes.FindIndex(s => s.name == n);
		internal static string SceneName => level >= 0 && level < scenes.Count ? scenes[level].name : "";
		public static void LoadFirst() => Load(0);
		public static void Run(float seconds)
		{
			int n = (int)Math.Round(seconds * 60);
			for (int i = 0; i < n && !QuitRequested; i++) Frame();
		}

		public static void Frame()
		{
			frame++;
			// Each frame advances time by exactly one sixtieth of a second times timeScale, while
			// Unity's deltaTime follows the real length of the frame.
			double dt = Time.timeScale / 60.0;
			now += dt;
			Time.deltaTime = (float)dt;
			foreach (MonoBehaviour m in behaviours.ToArray())
				if (!m.started && m.awoken && Live(m))
				{
					m.started = true;
					if (Call(m, "Start") is IEnumerator e) m.StartCoroutine(e);
				}
			for (fixedAcc += dt; fixedAcc >= Time.fixedDeltaTime - 1e-7; fixedAcc -= Time.fixedDeltaTime)
			{
				Time.deltaTime = Time.fixedDeltaTime;
				Pass("FixedUpdate");
				Physics.Step(Time.fixedDeltaTime);
			}
			Time.deltaTime = (float)dt;
			Pass("Update");
			foreach (Coroutine c in coroutines.ToArray())
				if (!c.done && c.frame != frame)
				{
					if (c.m.dead) c.done = true;
					else if (c.m.gameObject.activeInHierarchy && c.Ready) c.Step();
				}
			coroutines.RemoveAll(c => c.done);
			foreach (Inv i in invokes.Where(i => i.t <= now + 1e-6).OrderBy(i => i.t).ToList())
			{
				if (!invokes.Remove(i) || i.m.dead) continue;
				MethodInfo mi = Find(i.m.GetType(), i.n, false);
				if (mi == null) Debug.LogError("Trying to Invoke method: " + i.m.GetType().Name + "." + i.n + " couldn't be called.");
				else Run(i.m, mi, null, false);
			}
			foreach ((int f, Action a) l in later.Where(l => l.frame <= frame).ToList())
			{
				later.Remove(l);
				l.a();
			}
			GUI.drawn.Clear();
			Pass("OnGUI");
			for (int k = 0; k < destroys.Count; k++)
				if (destroys[k].t <= now + 1e-6) { Object o = destroys[k].o; destroys.RemoveAt(k--); Kill(o, true); }
			if (pending >= 0) Load(pending);
			Input.Clear();
			GUI.pressed = null;
			Compact();
		}

		/// <summary>A plug-in's answer, given that many frames later, as a device answers.</summary>
		internal static void Later(int frames, Action a) => later.Add((frame + frames, a));

		public static void Reset()
		{
			foreach (GameObject g in objects) { g.dead = true; foreach (Component c in g.comps) c.dead = true; }
			objects.Clear(); behaviours.Clear(); pendingAwake.Clear(); destroys.Clear(); invokes.Clear(); coroutines.Clear(); later.Clear();
			Physics.pairs.Clear();
			pending = level = -1; op = null; building = false; now = fixedAcc = 0; frame = 0;
			Time.timeScale = 1; Time.deltaTime = 0;
			Input.Clear(); Input.mousePosition = Vector3.zero;
			QuitRequested = false; GUI.pressed = null; GUI.drawn.Clear();
			Random.seed = 0;
		}

		static void Load(int i)
		{
			pending = -1;
			foreach (GameObject g in objects.ToArray()) if (!g.dead && (object)g.transform.p == null && !g.keep) Kill(g, true);
			level = i;
			building = true;
			try { scenes[i].build(); }
			finally { building = false; }
			foreach (MonoBehaviour m in pendingAwake.ToArray()) if (!m.awoken && !m.dead && m.gameObject.activeInHierarchy) Awake(m);
			pendingAwake.Clear();
			if (op != null) { op.isDone = true; op.progress = 1; op = null; }
			Compact();
		}

		static void Compact() { objects.RemoveAll(g => g.dead); behaviours.RemoveAll(m => m.dead); }
		static bool Live(MonoBehaviour m) => !m.dead && m.enabled && m.gameObject.activeInHierarchy;
		static void Pass(string msg) { foreach (MonoBehaviour m in behaviours.ToArray()) if (m.started && Live(m)) Call(m, msg); }

		internal static void Awake(MonoBehaviour m) { m.awoken = true; Call(m, "Awake"); }
		internal static void Wake(GameObject g)
		{
			if (building || !g.activeInHierarchy) return;
			foreach (Component c in g.comps.ToArray()) if (c is MonoBehaviour m && !m.awoken && !m.dead && g.activeInHierarchy) Awake(m);
			foreach (Transform t in g.transform.children.ToArray()) Wake(t.gameObject);
		}

		internal static void Kill(Object o, bool notify)
		{
			if (o.dead) return;
			if (o is GameObject g)
			{
				foreach (Transform t in g.transform.children.ToArray()) Kill(t.gameObject, notify);
				foreach (Component c in g.comps.ToArray()) if (!(c is Transform)) Kill(c, notify);
				g.dead = g.transform.dead = true;
				if ((object)g.transform.p != null) g.transform.p.children.Remove(g.transform);
			}
			else if (o is Component c)
			{
				if (c is Transform) return;
				if (notify && c is MonoBehaviour m && m.awoken) Call(m, "OnDestroy");
				c.dead = true;
				c.gameObject.comps.Remove(c);
			}
			else o.dead = true;
		}

		internal static MethodInfo Find(Type t, string n, bool hasArg)
		{
			if (cache.TryGetValue((t, n, hasArg), out MethodInfo r)) return r;
			for (Type x = t; r == null && x != null && x != typeof(MonoBehaviour); x = x.BaseType)
				foreach (MethodInfo mi in x.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					int k = mi.GetParameters().Length;
					if (mi.Name == n && k <= 1 && !mi.IsGenericMethodDefinition && (r == null || (k == 1) == hasArg)) r = mi;
				}
			return cache[(t, n, hasArg)] = r;
		}
		internal static object Call(MonoBehaviour m, string n, object arg = null, bool hasArg = false)
		{
			MethodInfo mi = Find(m.GetType(), n, hasArg);
			return mi == null ? null : Run(m, mi, arg, hasArg);
		}
		static object Run(MonoBehaviour m, MethodInfo mi, object arg, bool hasArg)
		{
			ParameterInfo[] ps = mi.GetParameters();
			Type pt = ps.Length == 0 ? null : ps[0].ParameterType;
			object[] a = pt == null ? null : new[] { hasArg ? arg : pt.IsValueType ? Activator.CreateInstance(pt) : null };
			try { return mi.Invoke(m, BindingFlags.DoNotWrapExceptions, null, a, null); }
			catch (Exception e) { Fail(e); return null; }
		}
		internal static void Send(GameObject g, string n, object arg, bool hasArg, bool require)
		{
			bool got = false;
			foreach (Component c in g.comps.ToArray())
				if (c is MonoBehaviour m && !m.dead && Find(m.GetType(), n, hasArg) is MethodInfo mi) { got = true; Run(m, mi, arg, hasArg); }
			if (!got && require) Debug.LogError("SendMessage " + n + " has no receiver!");
		}
		internal static void Fail(Exception e)
		{
			Exceptions.Add(e);
			Debug.LogError(e.GetType().Name + ": " + e.Message + "\n" + string.Join("\n", (e.StackTrace ?? "").Split('\n').Take(3)));
		}
	}

	public static class Time
	{
		public static float time => (float)Host.now;
		public static float deltaTime { get; internal set; }
		public static float fixedDeltaTime = 0.02f;
		public static float timeScale = 1f;
	}

	public static class Application
	{
		/// <summary>
		/// Always reports Android here, while Unity reports the platform the game is actually
		/// running on.
		/// </summary>
		public static RuntimePlatform platform => RuntimePlatform.Android;
		public static NetworkReachability internetReachability { get; set; } = NetworkReachability.ReachableViaLocalAreaNetwork;
		public static int targetFrameRate;
		public static int loadedLevel => Host.level;
		public static string loadedLevelName => Host.SceneName;
		public static void Quit() => Host.QuitRequested = true;
		public static void LoadLevel(string n)
		{
			int i = Host.SceneIndex(n);
			if (i < 0) Debug.LogError("Level '" + n + "' (-1) couldn't be loaded.");
			else Host.pending = i;
		}
		/// <summary>
		/// The operation does not load in the background: the scene still swaps at the end of the
		/// current frame, as with LoadLevel.
		/// </summary>
		public static AsyncOperation LoadLevelAsync(string n)
		{
			LoadLevel(n);
			return Host.op = new AsyncOperation();
		}
	}

	public struct Touch
	{
		public int fingerId;
		public Vector2 position, deltaPosition;
		public TouchPhase phase;
	}

	/// <summary>
	/// Keys and touches come only from SetKeyDown and SetTouches, and Frame clears them at its end,
	/// so each lasts one frame; Unity reads them from the device instead.
	/// </summary>
	public static class Input
	{
		static HashSet<KeyCode> down = new HashSet<KeyCode>();
		static Touch[] ts = new Touch[0];
		public static Vector3 mousePosition { get; set; }
		public static bool multiTouchEnabled { get; set; }
		public static bool GetKeyDown(KeyCode k) => down.Contains(k);
		public static Touch[] touches => (Touch[])ts.Clone();
		public static void SetKeyDown(KeyCode k) => down.Add(k);
		public static void SetTouches(params Touch[] t) => ts = t ?? new Touch[0];
		internal static void Clear() { down.Clear(); ts = new Touch[0]; }
	}

	public static class GUI
	{
		public static readonly List<string> drawn = new List<string>();
		internal static string pressed;
		public static void Press(string label) => pressed = label;
		/// <summary>
		/// Nothing is drawn: the label is recorded, and the call returns true only for the label
		/// given to Press before that frame's OnGUI pass, where Unity returns true on a real click.
		/// </summary>
		public static bool Button(Rect r, string text) { drawn.Add(text); return text == pressed; }
	}

	public static class Screen
	{
		/// <summary>
		/// Fixed, writable values for 1280 by 720 at 320 dpi, while Unity reports the real screen.
		/// </summary>
		public static int width = 1280, height = 720, sleepTimeout;
		public static float dpi = 320;
	}
}
