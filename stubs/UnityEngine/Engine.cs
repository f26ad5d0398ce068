// Stand-in for the Unity engine's player loop: the host (the example, the tests) registers scenes
// built in code, loads one, and steps frames and time; Awake, OnEnable, Start, Update, OnDisable,
// coroutines, Invoke and messages run as Unity runs them. Every printed line is also kept in Log.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		internal const BindingFlags Any = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
		public const float FrameTime = 1f / 32;
		public static readonly Dictionary<string, Action> Scenes = new Dictionary<string, Action>();
		public static readonly Dictionary<string, string> Web = new Dictionary<string, string>();
		public static readonly List<string> Log = new List<string>();
		internal static List<GameObject> objects = new List<GameObject>();
		internal static List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
		internal static List<Tuple<MonoBehaviour, string, float>> invokes = new List<Tuple<MonoBehaviour, string, float>>();
		static List<Tuple<MonoBehaviour, IEnumerator>> routines = new List<Tuple<MonoBehaviour, IEnumerator>>();
		internal static HashSet<KeyCode> keys = new HashSet<KeyCode>();
		internal static bool loading;
		internal static string pendingLevel;
		internal static AsyncOperation pendingOperation;

		public static void Print(string line)
		{
			Log.Add(line);
			Console.WriteLine(line);
		}

		/// <summary>Clears the scene, saved prefs, time and log, as a fresh start of the player.</summary>
		public static void Reset()
		{
			Unload();
			PlayerPrefs.prefs.Clear();
			Web.Clear();
			Log.Clear();
			Time.time = 0;
			Time.timeScale = 1;
		}

		static void Unload()
		{
			foreach (GameObject go in objects.ToArray()) if (!go.transform.parent) Object.Destroy(go);
			objects.Clear();
			behaviours.Clear();
			invokes.Clear();
			routines.Clear();
			pendingLevel = null;
		}

		public static void Load(string level)
		{
			Unload();
			loading = true;
			Scenes[level]();
			loading = false;
			Application.loadedLevelName = level;
			Print("Loaded scene " + level);
			foreach (MonoBehaviour mb in behaviours.ToArray()) if (mb.gameObject.activeInHierarchy) Wake(mb);
		}

		/// <summary>Hides an object from the scene, to be used as a prefab by Instantiate.</summary>
		public static GameObject Prefab(GameObject go)
		{
			go.prefab = true;
			foreach (GameObject g in go.Tree()) objects.Remove(g);
			return go;
		}

		public static void PressKey(KeyCode key) { keys.Add(key); }

		/// <summary>Delivers OnTriggerEnter to both objects, each with the other's collider.</summary>
		public static void Trigger(GameObject a, GameObject b) { Touch(a, b, "OnTriggerEnter", a.collider, b.collider); }

		public static void Collide(GameObject a, GameObject b) { Touch(a, b, "OnCollisionEnter", new Collision(a), new Collision(b)); }

		static void Touch(GameObject a, GameObject b, string message, object fromA, object fromB)
		{
			if (!a.collider || !a.collider.enabled || !b.collider || !b.collider.enabled) return;
			a.SendMessage(message, fromB, SendMessageOptions.DontRequireReceiver);
			b.SendMessage(message, fromA, SendMessageOptions.DontRequireReceiver);
		}

		/// <summary>Runs frames until the given seconds of game time have passed.</summary>
		public static void Run(float seconds)
		{
			for (int i = 0; i < Math.Round(seconds / FrameTime); i++) Step();
		}

		/// <summary>One frame: Start where due, Update, Invoke, coroutines, then a level load.</summary>
		public static bool Step()
		{
			Time.deltaTime = FrameTime * Time.timeScale;
			Time.time += Time.deltaTime;
			var waiting = routines.ToArray();
			MonoBehaviour[] live = behaviours.Where(mb => mb && mb.enabled && mb.awoken && mb.gameObject.activeInHierarchy).ToArray();
			foreach (MonoBehaviour mb in live.Where(mb => !mb.started)) { mb.started = true; Call(mb, "Start"); }
			foreach (MonoBehaviour mb in live) if (mb) Call(mb, "Update");
			foreach (var due in invokes.Where(i => i.Item3 <= Time.time).ToArray())
			{
				invokes.Remove(due);
				if (due.Item1) Call(due.Item1, due.Item2);
			}
			foreach (var r in waiting)
			{
				object wait = r.Item2.Current;
				bool ready = wait is WaitForSeconds ? ((WaitForSeconds)wait).until <= Time.time
					: wait is AsyncOperation ? ((AsyncOperation)wait).isDone : wait is WWW ? ((WWW)wait).isDone : true;
				bool alive = r.Item1 && r.Item1.gameObject.activeInHierarchy;
				if (!alive || ready) routines.Remove(r);
				if (alive && ready) StartRoutine(r.Item1, r.Item2);
			}
			keys.Clear();
			if (pendingLevel == null) return false;
			Load(pendingLevel);
			pendingOperation.isDone = true;
			return true;
		}

		internal static void StartRoutine(MonoBehaviour owner, IEnumerator routine)
		{
			if (Guard(() => routine.MoveNext())) routines.Add(Tuple.Create(owner, routine));
		}

		internal static void Wake(Component c)
		{
			MonoBehaviour mb = c as MonoBehaviour;
			if (mb == null) return;
			if (!mb.awoken) { mb.awoken = true; Call(mb, "Awake"); }
			if (mb && mb.enabled && mb.gameObject.activeInHierarchy) Call(mb, "OnEnable");
		}

		/// <summary>Calls a script's method by name, public or not, as Unity's messages do.</summary>
		internal static bool Call(MonoBehaviour target, string method, object arg = null)
		{
			for (Type t = target.GetType(); t != typeof(MonoBehaviour); t = t.BaseType)
			{
				MethodInfo m = t.GetMethods(Any | BindingFlags.DeclaredOnly).FirstOrDefault(x => x.Name == method && x.GetParameters().Length <= 1);
				if (m == null) continue;
				Guard(() => { m.Invoke(target, m.GetParameters().Length == 1 ? new[] { arg } : null); return true; });
				return true;
			}
			return false;
		}

		/// <summary>A script's exception is logged and the frame goes on, as in Unity.</summary>
		static bool Guard(Func<bool> run)
		{
			try { return run(); }
			catch (Exception e)
			{
				Exception inner = e is TargetInvocationException ? e.InnerException : e;
				Debug.LogError("Exception: " + inner.GetType().Name + ": " + inner.Message + inner.StackTrace);
				return false;
			}
		}
	}
}
