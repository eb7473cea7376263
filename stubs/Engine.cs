// Stand-in for Unity's player loop, the part of the engine that the host (example/) drives: scene
// builders and loads, frames of a fixed 0.02 s that send the scripts' messages, Invoke and
// coroutines, the player's input, and the GUI controls drawn in the last frame.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using ChartboostSDK;
using GooglePlayGames;
using UnityEngine.Advertisements;

namespace UnityEngine {
	public static class Engine {
		public const float FrameTime = 0.02f;

		public record Control(string Kind, Rect Rect, string Text);

		class Timer {
			public MonoBehaviour owner;
			public float wait;
			public Action due;
		}

		static readonly Dictionary<string, Action> builders = new Dictionary<string, Action>();
		static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
		static readonly List<Timer> timers = new List<Timer>();
		static List<Control> drawn = new List<Control>();
		internal static readonly List<Transform> roots = new List<Transform>();
		internal static bool loading;
		internal static string pendingScene;
		internal static string sceneName = "";

		/// <summary>
		/// Set by Application.Quit: the host stops after that frame.
		/// </summary>
		public static bool Quit { get; internal set; }

		public static IReadOnlyList<Control> LastGui { get; private set; } = new List<Control>();

		public static IEnumerable<Transform> Roots {
			get { return roots; }
		}

		public static void Register(string scene, Action builder) {
			builders[scene] = builder;
		}

		/// <summary>
		/// Starts afresh at scene: every object destroyed, kept ones too, PlayerPrefs emptied and the
		/// stand-ins' state cleared.
		/// </summary>
		public static void Start(string scene) {
			foreach (Transform t in roots.ToList())
				Object.DestroyImmediate(t.gameObject);
			PlayerPrefs.values.Clear();
			timers.Clear();
			Input.keys.Clear();
			Input.click = false;
			Time.timeScale = 1;
			Quit = false;
			pendingScene = null;
			Social.Active = null;
			PlayGamesPlatform.Instance.Reset();
			Chartboost.Reset();
			AdColony.Reset();
			Advertisement.Reset();
			Load(scene);
		}

		static void Load(string scene) {
			if (!builders.TryGetValue(scene, out Action build)) {
				Console.WriteLine($"Scene '{scene}' has no builder: nothing loads");
				return;
			}
			foreach (Transform t in roots.Where(t => !t.gameObject.kept).ToList())
				Object.DestroyImmediate(t.gameObject);
			sceneName = scene;
			loading = true;
			try {
				build();
			}
			finally {
				loading = false;
			}
			Console.WriteLine($"-- scene {scene} loaded");
			foreach (Transform t in roots.ToList())
				t.gameObject.Activate();
		}

		/// <summary>
		/// The active objects of the scene, depth first.
		/// </summary>
		public static IEnumerable<GameObject> Active() {
			return roots.ToList().SelectMany(t => t.gameObject.Tree(true));
		}

		/// <summary>
		/// The first active object named name, or null.
		/// </summary>
		public static GameObject Find(string name) {
			return Active().FirstOrDefault(g => g.name == name);
		}

		/// <summary>
		/// Takes the object out of the scene, as a prefab that Instantiate copies.
		/// </summary>
		public static GameObject Prefab(GameObject go) {
			roots.Remove(go.transform);
			return go;
		}

		/// <summary>
		/// Key name (a KeyCode's name, or "1") down in the next frame.
		/// </summary>
		public static void Press(string key) {
			Input.keys.Add(key);
		}

		/// <summary>
		/// A mouse click at screen point x, y (from the top left) in the next frame.
		/// </summary>
		public static void Click(float x, float y) {
			Input.mousePosition = new Vector3(x, Screen.height - y, 0);
			Input.click = true;
		}

		/// <summary>
		/// One frame: Start, Update, due timers and coroutines, OnGUI, then a pending scene load.
		/// </summary>
		public static void Frame() {
			List<Component> live = Components();
			foreach (Component c in live.Where(c => !c.started && c.Live)) {
				c.started = true;
				Send(c, "Start");
			}
			foreach (Component c in live.Where(c => c.started && c.Live))
				Send(c, "Update");
			foreach (Timer t in timers.ToList()) {
				t.wait -= Time.deltaTime;
				if (!t.owner)
					timers.Remove(t);
				else if (t.wait <= 1e-4f) {
					timers.Remove(t);
					Safe(t.due);
				}
			}
			drawn = new List<Control>();
			foreach (Component c in Components().Where(c => c.Live))
				Send(c, "OnGUI");
			LastGui = drawn;
			Input.keys.Clear();
			Input.click = false;
			if (pendingScene != null) {
				string scene = pendingScene;
				pendingScene = null;
				Load(scene);
			}
		}

		static List<Component> Components() {
			return Active().SelectMany(g => g.components).ToList();
		}

		internal static void Draw(string kind, Rect rect, string text) {
			drawn.Add(new Control(kind, rect, text));
		}

		internal static MethodInfo Method(Type type, string name) {
			if (!methods.TryGetValue((type, name), out MethodInfo m))
				methods[(type, name)] = m = type.GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, Type.EmptyTypes);
			return m;
		}

		/// <summary>
		/// Calls the message named name, whatever its access, if the component has one.
		/// </summary>
		internal static void Send(Component c, string name) {
			MethodInfo m = Method(c.GetType(), name);
			if (m != null && !c.destroyed)
				Safe(() => m.Invoke(c, BindingFlags.DoNotWrapExceptions, null, null, null));
		}

		/// <summary>
		/// An exception is printed and the game goes on, as Unity logs it.
		/// </summary>
		public static void Safe(Action action) {
			try {
				action();
			}
			catch (Exception e) {
				Console.WriteLine($"{e.GetType().Name}: {e.Message}");
			}
		}

		internal static void Schedule(MonoBehaviour owner, float wait, Action due) {
			timers.Add(new Timer { owner = owner, wait = wait, due = due });
		}

		/// <summary>
		/// Runs a coroutine to its next yield; WaitForSeconds counts scaled time, anything else waits
		/// a frame.
		/// </summary>
		internal static void Step(MonoBehaviour owner, IEnumerator routine) {
			if (routine.MoveNext())
				Schedule(owner, (routine.Current as WaitForSeconds)?.seconds ?? 0, () => Step(owner, routine));
		}
	}
}
