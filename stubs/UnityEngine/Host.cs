// Stand-in for the Unity engine: the player's frame loop (Host, the side a host program drives),
// Time, Screen, Application, Input, Resources, PlayerPrefs, Debug and Random. Unity itself is not
// rebuilt here: time is simulated at a fixed frame time, with no wall clock.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;

namespace UnityEngine
{
	public static class Host
	{
		/// <summary>
		/// Each Step advances Time.time by exactly this amount and Time.deltaTime always returns
		/// it, unlike Unity, where both follow the real frame time.
		/// </summary>
		public const float frameTime = 0.02f;
		internal static List<GameObject> objects = new List<GameObject>();
		internal static List<KeyValuePair<Object, float>> destroyQueue = new List<KeyValuePair<Object, float>>();
		static Dictionary<string, Action> scenes = new Dictionary<string, Action>();
		internal static Dictionary<string, Object> resources = new Dictionary<string, Object>();
		static Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();
		static List<Routine> routines = new List<Routine>();
		static int frame;

		class Routine { public MonoBehaviour owner; public IEnumerator body; public float resumeAt; public int frame; }

		// A scene builder, run by Application.LoadLevel(name).
		public static void AddScene(string name, Action build) { scenes[name] = build; }

		// An asset for Resources.Load; an object given here leaves the scene.
		public static void AddResource(string path, Object asset)
		{
			resources[path] = asset;
			if (asset is GameObject) foreach (Transform t in ((GameObject)asset).GetComponentsInChildren<Transform>()) objects.Remove(t.gameObject);
		}

		/// <summary>
		/// The old scene is torn down and the new one built at once, unlike Unity, where a level
		/// load completes on the next frame.
		/// </summary>
		internal static void LoadLevel(string name)
		{
			foreach (GameObject go in objects.ToArray())
				if (!go.destroyed && go.transform.parent == null) Kill(go);
			routines.Clear();
			destroyQueue.Clear();
			Application.loadedLevelName = name;
			scenes[name]();
		}

		public static void Run(float seconds)
		{
			for (int i = (int)Math.Round(seconds / frameTime); i > 0; i--) Step();
		}

		// One frame, in Unity's order.
		public static void Step()
		{
			frame++;
			Time.time = (float)(frame * (double)frameTime);
			Input.NextFrame();
			foreach (MonoBehaviour b in Behaviours())
				if (!b.awoken && Alive(b)) { b.awoken = true; Call(b, "Awake"); }
			foreach (MonoBehaviour b in Behaviours())
				if (!b.started && b.enabled && Alive(b)) { b.started = true; Call(b, "Start"); }
			Each("FixedUpdate");
			Physics.Step();
			Each("Update");
			foreach (Routine r in routines.ToArray())
				if (!Alive(r.owner)) routines.Remove(r);
				else if (r.frame < frame && Time.time >= r.resumeAt - 1e-4f && !Advance(r)) routines.Remove(r);
			Each("LateUpdate");
			GUI.draws.Clear();
			Each("OnGUI");
			foreach (KeyValuePair<Object, float> d in destroyQueue.ToArray())
				if (d.Value <= Time.time + 1e-4f) { destroyQueue.Remove(d); Kill(d.Key); }
		}

		static List<MonoBehaviour> Behaviours()
		{
			var found = new List<MonoBehaviour>();
			foreach (GameObject go in objects.ToArray())
				if (go.activeInHierarchy) found.AddRange(go.GetComponents<MonoBehaviour>());
			return found;
		}

		static bool Alive(MonoBehaviour b) { return b != null && b.gameObject.activeInHierarchy; }

		static void Each(string method)
		{
			foreach (MonoBehaviour b in Behaviours())
				if (b.started && b.enabled && Alive(b)) Call(b, method);
		}

		internal static void AwakeTree(GameObject go)
		{
			foreach (MonoBehaviour b in go.GetComponentsInChildren<MonoBehaviour>())
				if (!b.awoken) { b.awoken = true; Call(b, "Awake"); }
		}

		internal static void Send(GameObject go, string method, object arg)
		{
			foreach (MonoBehaviour b in go.GetComponents<MonoBehaviour>())
				if (Alive(b)) Call(b, method, arg);
		}

		// Finds a method by name, private ones and those of base classes too.
		internal static MethodInfo Method(Type type, string name, int parameters)
		{
			string key = type.FullName + "." + name + parameters;
			MethodInfo m;
			if (methods.TryGetValue(key, out m)) return m;
			for (Type t = type; t != null && m == null; t = t.BaseType)
				m = Array.Find(t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly),
					x => x.Name == name && x.GetParameters().Length == parameters);
			return methods[key] = m;
		}

		internal static bool Call(object target, string method, params object[] args)
		{
			MethodInfo m = Method(target.GetType(), method, args.Length);
			if (m == null) return false;
			object result = m.Invoke(target, BindingFlags.DoNotWrapExceptions, null, args, null);
			if (result is IEnumerator) StartCoroutine((MonoBehaviour)target, (IEnumerator)result);
			return true;
		}

		internal static void StartCoroutine(MonoBehaviour owner, IEnumerator body)
		{
			var r = new Routine { owner = owner, body = body };
			if (Advance(r)) routines.Add(r);
		}

		// Runs a coroutine to its next yield: WaitForSeconds waits game time, anything else a frame.
		static bool Advance(Routine r)
		{
			r.frame = frame;
			if (!r.body.MoveNext()) return false;
			// Any yielded value other than WaitForSeconds waits one frame here, including a nested
			// coroutine; in Unity a nested coroutine makes the caller wait until it ends.
			var wait = r.body.Current as WaitForSeconds;
			r.resumeAt = wait == null ? 0 : Time.time + wait.seconds;
			return true;
		}

		static void Kill(Object o)
		{
			if (o.destroyed) return;
			var go = o as GameObject;
			if (go != null)
			{
				foreach (Transform child in go.transform.children.ToArray()) Kill(child.gameObject);
				foreach (Component c in go.components) c.destroyed = true;
				objects.Remove(go);
				if (go.transform.parent != null) go.transform.parent.children.Remove(go.transform);
			}
			else if (o is Component) ((Component)o).gameObject.components.Remove((Component)o);
			o.destroyed = true;
		}
	}

	public static class Time
	{
		public static float time { get; internal set; }
		public static float deltaTime { get { return Host.frameTime; } }
	}

	public enum ScreenOrientation { Portrait, LandscapeLeft, LandscapeRight }

	public static class Screen
	{
		/// <summary>
		/// Here these are plain fields the host can set, starting at 960x640, whereas Unity reports
		/// the real display's size.
		/// </summary>
		public static int width = 960, height = 640;
		public static ScreenOrientation orientation;
	}

	public enum RuntimePlatform { WindowsPlayer, OSXPlayer, IPhonePlayer, Android }

	public static class Application
	{
		public static RuntimePlatform platform = RuntimePlatform.WindowsPlayer;
		public static string loadedLevelName { get; internal set; }
		public static void LoadLevel(string name) { Host.LoadLevel(name); }
	}

	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public struct Touch
	{
		public Vector2 position;
		public TouchPhase phase;
	}

	// The host sets mousePosition, mouseButton and touches for the next frame.
	public static class Input
	{
		public static Vector3 mousePosition;
		public static bool mouseButton;
		public static Touch[] touches = new Touch[0];
		static bool held, wasHeld;
		internal static void NextFrame() { wasHeld = held; held = mouseButton; }
		/// <summary>
		/// The button argument is ignored, so every button reports the single mouseButton state,
		/// while Unity tracks each button separately.
		/// </summary>
		public static bool GetMouseButton(int button) { return held; }
		public static bool GetMouseButtonDown(int button) { return held && !wasHeld; }
		public static bool GetMouseButtonUp(int button) { return wasHeld && !held; }
		public static int touchCount { get { return touches.Length; } }
		public static Touch GetTouch(int index) { return touches[index]; }
	}

	public static class Resources
	{
		public static Object Load(string path) { return Load(path, typeof(Object)); }
		public static Object Load(string path, Type type)
		{
			Object asset;
			return Host.resources.TryGetValue(path, out asset) && type.IsInstanceOfType(asset) ? asset : null;
		}
	}

	// Saved to PlayerPrefs.txt in the working folder, and read back from it by a later run.
	public static class PlayerPrefs
	{
		const string file = "PlayerPrefs.txt";
		static Dictionary<string, int> values;

		static Dictionary<string, int> Values
		{
			get
			{
				if (values == null)
				{
					values = new Dictionary<string, int>();
					if (File.Exists(file))
						foreach (string line in File.ReadAllLines(file))
							values[line.Substring(0, line.LastIndexOf('='))] = int.Parse(line.Substring(line.LastIndexOf('=') + 1));
				}
				return values;
			}
		}

		public static int GetInt(string key) { int v; return Values.TryGetValue(key, out v) ? v : 0; }
		public static void SetInt(string key, int value) { Values[key] = value; }
		public static void Save()
		{
			var lines = new List<string>();
			foreach (KeyValuePair<string, int> kv in Values) lines.Add(kv.Key + "=" + kv.Value);
			File.WriteAllLines(file, lines);
		}
	}

	public static class Debug
	{
		public static void Log(object message) { Console.WriteLine(message); }
	}

	public static class Random
	{
		/// <summary>
		/// Seeded with 0, so every run draws the same numbers, unlike Unity, which seeds its
		/// generator differently on each run.
		/// </summary>
		static System.Random generator = new System.Random(0);
		public static int seed { set { generator = new System.Random(value); } }
		public static int Range(int min, int max) { return min < max ? generator.Next(min, max) : min; }
		/// <summary>
		/// NextDouble never returns 1, so max itself is never drawn, while Unity's float Range can
		/// return max.
		/// </summary>
		public static float Range(float min, float max) { return min + (float)generator.NextDouble() * (max - min); }
	}
}
