// Stand-in for the Unity engine (UnityEngine and UnityEngine.SceneManagement): no engine, nothing is
// drawn. Only the members that the scripts in src/ and the example call, doing what the scripts rely
// on. The player loop that calls the scripts' messages is in Engine.cs.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {
	public class Object {
		internal bool destroyed;

		public virtual string name { get; set; }

		/// <summary>
		/// Unity's test of an object as a bool: false for null and for a destroyed object.
		/// </summary>
		public static implicit operator bool(Object o) {
			return o is not null && !o.destroyed;
		}

		public override string ToString() {
			return name;
		}

		public static void Destroy(Object obj) {
			DestroyImmediate(obj);
		}

		/// <summary>
		/// The object and its children leave the scene; their enabled components get OnDisable.
		/// </summary>
		public static void DestroyImmediate(Object obj) {
			if (obj is not GameObject go || go.destroyed)
				return;
			go.Deactivate();
			go.transform.Siblings.Remove(go.transform);
			foreach (GameObject g in go.Tree(false)) {
				g.destroyed = true;
				g.components.ForEach(c => c.destroyed = true);
			}
		}

		public static void DontDestroyOnLoad(Object target) {
			((GameObject)target).kept = true;
		}

		/// <summary>
		/// An active copy of the original and its children, with copies of their components whose
		/// fields are copied as they are.
		/// </summary>
		public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation) {
			GameObject copy = Copy(original, null, original.name + "(Clone)");
			copy.transform.position = position;
			copy.active = false;
			copy.SetActive(true);
			return copy;
		}

		static GameObject Copy(GameObject original, Transform parent, string name) {
			GameObject copy = new GameObject(name) { tag = original.tag, active = original.active };
			copy.transform.position = original.transform.position;
			if (parent != null)
				copy.transform.SetParent(parent);
			foreach (Component c in original.components.Where(c => c is not Transform)) {
				Component k = (Component)c.MemberwiseClone();
				k.awoken = k.onEnabled = k.started = false;
				k.gameObject = copy;
				copy.components.Add(k);
			}
			foreach (Transform child in original.transform)
				Copy(child.gameObject, copy.transform, child.name);
			return copy;
		}
	}

	public class GameObject : Object {
		public string tag = "Untagged";
		internal readonly List<Component> components = new List<Component>();
		internal bool active = true;
		internal bool kept;

		public GameObject(string name) {
			this.name = name;
			transform = new Transform { gameObject = this };
			components.Add(transform);
			Engine.roots.Add(transform);
		}

		public Transform transform { get; }

		public bool activeSelf {
			get { return active; }
		}

		public bool activeInHierarchy {
			get {
				if (!active || destroyed)
					return false;
				Transform parent = transform.parent;
				return parent != null ? parent.gameObject.activeInHierarchy : Engine.roots.Contains(transform);
			}
		}

		public void SetActive(bool value) {
			if (active == value)
				return;
			bool was = activeInHierarchy;
			active = value;
			if (was && !value)
				Deactivate();
			else if (!was && activeInHierarchy && !Engine.loading)
				Activate();
		}

		/// <summary>
		/// Awake, then OnEnable, for this object and its active children, as they become active.
		/// </summary>
		internal void Activate() {
			foreach (GameObject g in Tree(true).ToList())
				foreach (Component c in g.components.ToList())
					c.Activate();
		}

		/// <summary>
		/// OnDisable for the enabled components of this object and its children.
		/// </summary>
		internal void Deactivate() {
			foreach (GameObject g in Tree(false).ToList())
				foreach (Component c in g.components.ToList())
					c.Deactivate();
		}

		/// <summary>
		/// This object and its children, depth first; with activeOnly, inactive ones and what is
		/// under them are left out.
		/// </summary>
		internal IEnumerable<GameObject> Tree(bool activeOnly) {
			if (activeOnly && !active)
				yield break;
			yield return this;
			foreach (Transform child in transform)
				foreach (GameObject g in child.gameObject.Tree(activeOnly))
					yield return g;
		}

		public T AddComponent<T>() where T : Component, new() {
			T c = new T { gameObject = this };
			components.Add(c);
			if (!Engine.loading && activeInHierarchy)
				c.Activate();
			return c;
		}

		public T GetComponent<T>() {
			return components.OfType<T>().FirstOrDefault();
		}

		/// <summary>
		/// This object first, then its active children.
		/// </summary>
		public T GetComponentInChildren<T>() {
			return Tree(true).SelectMany(g => g.components.OfType<T>()).FirstOrDefault();
		}

		public static GameObject[] FindGameObjectsWithTag(string tag) {
			return Engine.Active().Where(g => g.tag == tag).ToArray();
		}

		public static GameObject FindGameObjectWithTag(string tag) {
			return FindGameObjectsWithTag(tag).FirstOrDefault();
		}
	}

	public class Component : Object {
		internal bool awoken, onEnabled, started;

		public GameObject gameObject { get; internal set; }

		public Transform transform {
			get { return gameObject.transform; }
		}

		public override string name {
			get { return gameObject.name; }
			set { gameObject.name = value; }
		}

		public string tag {
			get { return gameObject.tag; }
			set { gameObject.tag = value; }
		}

		public T GetComponent<T>() {
			return gameObject.GetComponent<T>();
		}

		public T GetComponentInChildren<T>() {
			return gameObject.GetComponentInChildren<T>();
		}

		/// <summary>
		/// Whether Update and OnGUI reach this component now.
		/// </summary>
		internal bool Live {
			get { return !destroyed && (this is not Behaviour b || b.enabled) && gameObject.activeInHierarchy; }
		}

		internal void Activate() {
			if (!awoken) {
				awoken = true;
				Engine.Send(this, "Awake");
			}
			if (!onEnabled && gameObject.activeInHierarchy) {
				onEnabled = true;
				Engine.Send(this, "OnEnable");
			}
		}

		internal void Deactivate() {
			if (onEnabled) {
				onEnabled = false;
				Engine.Send(this, "OnDisable");
			}
		}
	}

	public class Behaviour : Component {
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour {
		/// <summary>
		/// Calls the method named methodName after delay seconds of scaled time.
		/// </summary>
		public void Invoke(string methodName, float time) {
			Engine.Schedule(this, time, () => Engine.Send(this, methodName));
		}

		/// <summary>
		/// Runs the IEnumerator method named methodName up to its first yield, then within the frames.
		/// </summary>
		public void StartCoroutine(string methodName) {
			Engine.Safe(() => Engine.Step(this, (IEnumerator)Engine.Method(GetType(), methodName).Invoke(this, null)));
		}
	}

	public class Transform : Component, IEnumerable {
		internal readonly List<Transform> children = new List<Transform>();
		Transform parentTransform;

		public Vector3 position;

		public Vector3 forward {
			get { return new Vector3(0, 0, 1); }
		}

		public Transform parent {
			get { return parentTransform; }
		}

		internal List<Transform> Siblings {
			get { return parentTransform != null ? parentTransform.children : Engine.roots; }
		}

		public void SetParent(Transform p) {
			Siblings.Remove(this);
			parentTransform = p;
			Siblings.Add(this);
		}

		public int childCount {
			get { return children.Count; }
		}

		/// <summary>
		/// Throws past the last child, as Unity does.
		/// </summary>
		public Transform GetChild(int index) {
			return children[index];
		}

		/// <summary>
		/// A negative index or one past the end brings the object forward, to the last place.
		/// </summary>
		public void SetSiblingIndex(int index) {
			List<Transform> siblings = Siblings;
			siblings.Remove(this);
			siblings.Insert(index < 0 || index > siblings.Count ? siblings.Count : index, this);
		}

		public IEnumerator GetEnumerator() {
			return children.ToList().GetEnumerator();
		}
	}

	public class Collider : Component {
	}

	public class CanvasGroup : Component {
		public bool blocksRaycasts = true;
	}

	/// <summary>
	/// Blank placeholder art, known by its name.
	/// </summary>
	public class Sprite : Object {
		public Sprite(string name) {
			this.name = name;
		}
	}

	public class Texture : Object {
	}

	public class Texture2D : Texture {
		public Texture2D(string name) {
			this.name = name;
		}
	}

	public struct Vector3 {
		public float x, y, z;

		public Vector3(float x, float y, float z) {
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public override string ToString() {
			return $"({x}, {y}, {z})";
		}
	}

	public struct Quaternion {
		public static Quaternion identity {
			get { return new Quaternion(); }
		}
	}

	public struct Rect {
		public float x, y, width, height;

		public Rect(float x, float y, float width, float height) {
			this.x = x;
			this.y = y;
			this.width = width;
			this.height = height;
		}

		public override string ToString() {
			return $"({x:0.#}, {y:0.#}, {width:0.#}, {height:0.#})";
		}
	}

	public class WaitForSeconds {
		internal readonly float seconds;

		public WaitForSeconds(float seconds) {
			this.seconds = seconds;
		}
	}

	[AttributeUsage(AttributeTargets.Field)]
	public class HideInInspector : Attribute {
	}

	public enum KeyCode {
		E,
		G,
		Q
	}

	public static class Time {
		public static float timeScale = 1;

		public static float deltaTime {
			get { return Engine.FrameTime * timeScale; }
		}
	}

	public static class Screen {
		public static int width {
			get { return 1000; }
		}

		public static int height {
			get { return 600; }
		}
	}

	/// <summary>
	/// What the host sets for one frame: the keys down, the mouse position and a click.
	/// </summary>
	public static class Input {
		internal static readonly HashSet<string> keys = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
		internal static bool click;

		public static Vector3 mousePosition { get; internal set; }

		public static bool GetKeyDown(string name) {
			return keys.Contains(name);
		}

		public static bool GetKeyDown(KeyCode key) {
			return keys.Contains(key.ToString());
		}
	}

	/// <summary>
	/// Kept in memory for the run.
	/// </summary>
	public static class PlayerPrefs {
		internal static readonly Dictionary<string, object> values = new Dictionary<string, object>();

		public static bool HasKey(string key) {
			return values.ContainsKey(key);
		}

		static T Get<T>(string key, T defaultValue) {
			return values.TryGetValue(key, out object v) && v is T t ? t : defaultValue;
		}

		public static int GetInt(string key) {
			return Get(key, 0);
		}

		public static float GetFloat(string key) {
			return Get(key, 0f);
		}

		public static string GetString(string key) {
			return Get(key, "");
		}

		public static void SetInt(string key, int value) {
			values[key] = value;
		}

		public static void SetFloat(string key, float value) {
			values[key] = value;
		}

		public static void SetString(string key, string value) {
			values[key] = value;
		}
	}

	/// <summary>
	/// Immediate-mode GUI: draws nothing, but records every control of the frame for the host. A
	/// button is true in a frame with a click inside it (GUI coordinates, y from the top).
	/// </summary>
	public static class GUI {
		public static bool Button(Rect position, string text) {
			Engine.Draw("Button", position, text);
			Vector3 m = Input.mousePosition;
			float y = Screen.height - m.y;
			if (!Input.click || m.x < position.x || m.x >= position.x + position.width || y < position.y || y >= position.y + position.height)
				return false;
			Input.click = false;
			return true;
		}

		public static bool Button(Rect position, Texture image) {
			return Button(position, image?.name);
		}

		public static void Box(Rect position, string text) {
			Engine.Draw("Box", position, text);
		}

		public static void Label(Rect position, string text) {
			Engine.Draw("Label", position, text);
		}

		public static void DrawTexture(Rect position, Texture image) {
			Engine.Draw("Texture", position, image?.name);
		}
	}

	public struct RaycastHit {
		public Collider collider { get; internal set; }
	}

	public static class Physics {
		/// <summary>
		/// The nearest active Collider whose unit box around its position the ray meets within
		/// maxDistance.
		/// </summary>
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance) {
			hitInfo = new RaycastHit();
			float best = maxDistance;
			foreach (Collider c in Engine.Active().SelectMany(g => g.components.OfType<Collider>())) {
				Vector3 p = c.transform.position;
				float near = 0, far = float.MaxValue;
				if (Slab(origin.x, direction.x, p.x, ref near, ref far) && Slab(origin.y, direction.y, p.y, ref near, ref far)
				    && Slab(origin.z, direction.z, p.z, ref near, ref far) && near <= best) {
					best = near;
					hitInfo.collider = c;
				}
			}
			return hitInfo.collider != null;
		}

		static bool Slab(float origin, float direction, float centre, ref float near, ref float far) {
			float lo = centre - 0.5f, hi = centre + 0.5f;
			if (Math.Abs(direction) < 1e-6f)
				return origin >= lo && origin <= hi;
			float t1 = (lo - origin) / direction, t2 = (hi - origin) / direction;
			near = Math.Max(near, Math.Min(t1, t2));
			far = Math.Min(far, Math.Max(t1, t2));
			return near <= far;
		}
	}

	public static class Application {
		/// <summary>
		/// The host stops after this frame.
		/// </summary>
		public static void Quit() {
			Console.WriteLine("Application.Quit: the game quits");
			Engine.Quit = true;
		}

		public static void OpenURL(string url) {
			Console.WriteLine("Application.OpenURL: " + url);
		}
	}

	public static class Debug {
		public static void Log(object message) {
			Console.WriteLine(message);
		}
	}
}

namespace UnityEngine.SceneManagement {
	public enum LoadSceneMode {
		Single
	}

	public struct Scene {
		public string name { get; internal set; }
	}

	/// <summary>
	/// A load takes effect at the end of the frame.
	/// </summary>
	public static class SceneManager {
		public static void LoadScene(string sceneName) {
			Engine.pendingScene = sceneName;
		}

		public static void LoadScene(string sceneName, LoadSceneMode mode) {
			LoadScene(sceneName);
		}

		public static Scene GetActiveScene() {
			return new Scene { name = Engine.sceneName };
		}
	}
}
