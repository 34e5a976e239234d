// Stand-in for the Unity engine (namespace UnityEngine), not Unity itself: only the members these
// scripts call, so that they build and run outside the editor. No physics, input or rendering:
// the host moves objects, delivers triggers as messages and runs frames with Engine.Step.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {

public class Object {
	public string name;
	internal bool destroyed;

	// As in Unity, a destroyed object equals null.
	public static bool operator ==(Object a, Object b) {
		bool aNull = (object)a == null || a.destroyed, bNull = (object)b == null || b.destroyed;
		return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
	}
	public static bool operator !=(Object a, Object b) { return !(a == b); }

	// Copies the whole tree, points references inside it at the copies and returns the copy of original.
	public static Object Instantiate(Object original) {
		GameObject root = original as GameObject ?? ((Component)original).gameObject;
		var copies = new Dictionary<Object, Object>();
		Copy(root, null, copies).name = root.name + "(Clone)";
		foreach (Object copy in copies.Values)
			for (Type t = copy.GetType(); t != typeof(Object); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
					object v = f.GetValue(copy);
					if (v is Object && copies.ContainsKey((Object)v)) f.SetValue(copy, copies[(Object)v]);
					else if (v is Events.UnityEvent) f.SetValue(copy, new Events.UnityEvent());
				}
		return copies[original];
	}

	static GameObject Copy(GameObject g, Transform parent, Dictionary<Object, Object> copies) {
		var c = (GameObject)g.MemberwiseClone();
		c.components = new List<Component>();
		copies[g] = c;
		Engine.scene.Add(c);
		foreach (Component k in g.components) {
			var kc = (Component)k.MemberwiseClone();
			kc.gameObject = c;
			copies[k] = kc;
			c.components.Add(kc);
		}
		c.transform = (RectTransform)copies[g.transform];
		c.transform.children = new List<Transform>();
		c.transform.SetParent(parent, false);
		foreach (Transform child in g.transform.children) Copy(child.gameObject, c.transform, copies);
		return c;
	}

	/// <summary>
	/// This stub destroys at once, whereas Unity's Destroy takes effect after the current Update
	/// loop. It also accepts only GameObjects.
	/// </summary>
	public static void Destroy(GameObject g) {
		g.transform.SetParent(null, false);
		Engine.Remove(g, true);
	}

	public static void DontDestroyOnLoad(Object o) {
		Engine.kept.Add(o as GameObject ?? ((Component)o).gameObject);
	}

	public static Object FindObjectOfType(Type type) {
		return FindObjectsOfType(type).FirstOrDefault();
	}

	public static Object[] FindObjectsOfType(Type type) {
		Component[] found = Engine.Active().SelectMany(g => g.components).Where(type.IsInstanceOfType).ToArray();
		var result = (Object[])Array.CreateInstance(type, found.Length);
		Array.Copy(found, result, found.Length);
		return result;
	}
}

public class GameObject : Object {
	public string tag = "Untagged";
	public RectTransform transform;
	internal List<Component> components = new List<Component>();
	bool active = true;

	public GameObject(string name) {
		this.name = name;
		transform = AddComponent<RectTransform>();
		Engine.scene.Add(this);
	}

	public GameObject gameObject { get { return this; } }
	public bool activeSelf { get { return active; } }
	public bool activeInHierarchy { get { return active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }
	/// <summary>
	/// Unlike Unity, no OnEnable or OnDisable is sent when the state changes.
	/// </summary>
	public void SetActive(bool on) { active = on; }

	public T AddComponent<T>() where T : Component, new() {
		T c = new T();
		c.gameObject = this;
		components.Add(c);
		return c;
	}

	public Component GetComponent(Type type) { return components.FirstOrDefault(type.IsInstanceOfType); }
	public T GetComponent<T>() { return (T)(object)GetComponent(typeof(T)); }

	// Calls the method on every MonoBehaviour of an active object.
	public void SendMessage(string method, object arg = null) {
		Component[] receivers = activeInHierarchy ? components.Where(c => c is MonoBehaviour && Engine.Method(c, method) != null).ToArray() : new Component[0];
		foreach (Component c in receivers) Engine.Call(c, method, arg);
		if (receivers.Length == 0) Debug.LogError("SendMessage " + method + " has no receiver!");
	}

	/// <summary>
	/// Only an exact name matches here. Unity's Find also accepts a path such as a/b.
	/// </summary>
	public static GameObject Find(string name) { return Engine.Active().FirstOrDefault(g => g.name == name); }
	public static GameObject[] FindGameObjectsWithTag(string tag) { return Engine.Active().Where(g => g.tag == tag).ToArray(); }
}

public class Component : Object {
	public GameObject gameObject;
	public RectTransform transform { get { return gameObject.transform; } }
	public T GetComponent<T>() { return gameObject.GetComponent<T>(); }
	public T[] GetComponentsInChildren<T>() {
		return gameObject.components.OfType<T>().Concat(transform.children.SelectMany(c => c.GetComponentsInChildren<T>())).ToArray();
	}
}

// A position is the local one plus the parent's; rotation is kept but not composed.
public class Transform : Component {
	public Vector3 localPosition, eulerAngles;
	public Transform parent { get; private set; }
	internal List<Transform> children = new List<Transform>();

	public Vector3 position {
		get { return parent == null ? localPosition : parent.position + localPosition; }
		set { localPosition = parent == null ? value : value - parent.position; }
	}
	public int childCount { get { return children.Count; } }
	public Transform GetChild(int i) { return children[i]; }
	public Transform FindChild(string name) { return children.FirstOrDefault(c => c.gameObject.name == name); }

	/// <summary>
	/// worldPositionStays is ignored, and the local position is kept either way. Unity with true
	/// adjusts the local position so the world position stays.
	/// </summary>
	public void SetParent(Transform p, bool worldPositionStays) {
		if (parent != null) parent.children.Remove(this);
		parent = p;
		if (p != null) p.children.Add(this);
	}

	public void LookAt(Transform target) {
		Vector3 d = target.position - position;
		eulerAngles = new Vector3((float)(-Math.Atan2(d.y, Math.Sqrt(d.x * d.x + d.z * d.z)) * 180 / Math.PI), (float)(Math.Atan2(d.x, d.z) * 180 / Math.PI), 0);
	}
}

public class RectTransform : Transform {
	public Vector2 offsetMin, offsetMax;
}

public class Behaviour : Component {
	public bool enabled = true;
}

public class MonoBehaviour : Behaviour {
	public void Invoke(string method, float time) { InvokeRepeating(method, time, 0); }

	public void InvokeRepeating(string method, float time, float repeatRate) {
		Engine.timers.Add(new Engine.Timer { target = this, method = method, at = Time.time + time, rate = repeatRate });
	}

	// Runs at once up to the first yield, as in Unity.
	public void StartCoroutine(string method) {
		Engine.Resume(new Engine.Timer { target = this, routine = (IEnumerator)Engine.Call(this, method) });
	}
}

public class Camera : Behaviour {}
public class Canvas : Behaviour {}
public class Collider : Component {}
public class BoxCollider : Collider { public Vector3 size; }

public class Rigidbody : Component {
	public bool isKinematic;
	public float drag;
	public Vector3 centerOfMass;
}

public class LineRenderer : Component {
	Vector3[] points = new Vector3[0];
	public int positionCount { get { return points.Length; } set { Array.Resize(ref points, value); } }
	public void SetPosition(int index, Vector3 p) { points[index] = p; }
	public Vector3 GetPosition(int index) { return points[index]; }
}

// The alpha of a UI element, faded over game time.
public class CanvasRenderer : Component {
	float from, to, start, duration;
	public void SetAlpha(float alpha) { from = to = alpha; duration = 0; }
	public float GetAlpha() { return duration <= 0 ? to : from + (to - from) * Math.Min(1, (Time.time - start) / duration); }
	internal void Fade(float alpha, float time) { from = GetAlpha(); to = alpha; start = Time.time; duration = time; }
}

public class Texture2D : Object {
	public int width, height;
	public Texture2D(int width, int height) { this.width = width; this.height = height; }
}

public class Sprite : Object {
	/// <summary>
	/// The texture, rect and pivot are ignored, and an empty Sprite is returned. Unity builds the
	/// sprite from them.
	/// </summary>
	public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot) { return new Sprite(); }
}

public struct Rect {
	/// <summary>
	/// The values are discarded in this stub, while Unity's Rect stores them.
	/// </summary>
	public Rect(float x, float y, float width, float height) {}
}

public struct Vector2 {
	public float x, y;
	public static readonly Vector2 zero;
	public Vector2(float x, float y) { this.x = x; this.y = y; }
}

public struct Vector3 {
	public float x, y, z;
	public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
	public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
	public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
	public static Vector3 operator *(Vector3 a, float k) { return new Vector3(a.x * k, a.y * k, a.z * k); }
	public float magnitude { get { return (float)Math.Sqrt(x * x + y * y + z * z); } }
	public static float Distance(Vector3 a, Vector3 b) { return (a - b).magnitude; }
	public static Vector3 MoveTowards(Vector3 from, Vector3 to, float maxStep) {
		float d = Distance(from, to);
		return d <= maxStep ? to : from + (to - from) * (maxStep / d);
	}
	public override string ToString() { return string.Format("({0:0.#}, {1:0.#}, {2:0.#})", x, y, z); }
}

public struct Color {
	public float r, g, b, a;
	public static Color yellow { get { return new Color { r = 1, g = 0.92f, b = 0.016f, a = 1 }; } }
	public override string ToString() { return string.Format("RGBA({0:0.###}, {1:0.###}, {2:0.###}, {3:0.###})", r, g, b, a); }
}

public enum TextAnchor { UpperLeft, MiddleCenter }

public class RectOffset {
	public int left, right;
}

public class WaitForSeconds {
	internal float seconds;
	public WaitForSeconds(float seconds) { this.seconds = seconds; }
}

public class SerializeField : Attribute {}
public class HideInInspector : Attribute {}
public class RequireComponent : Attribute { public RequireComponent(Type type) {} }

public static class Time {
	public static float time, deltaTime, timeScale = 1;
}

public static class Debug {
	public static void Log(object message) { Console.WriteLine(message); }
	public static void LogError(object message) { Console.WriteLine("Error: " + message); }
}

// Prints what the editor would draw.
public static class Gizmos {
	public static Color color;
	public static void DrawWireSphere(Vector3 center, float radius) {
		Debug.Log("Gizmos: wire sphere at " + center + ", radius " + radius + ", " + color);
	}
}

public static class Resources {
	internal static Dictionary<string, Object> assets = new Dictionary<string, Object>();

	// Stand-in only: registers an asset, which leaves the scene.
	public static void Add(string path, Object asset) {
		assets[path] = asset;
		if (asset is GameObject) Engine.Remove((GameObject)asset, false);
	}

	public static Object Load(string path) {
		Object asset;
		assets.TryGetValue(path, out asset);
		return asset;
	}

	public static Object Load(string path, Type type) {
		Object asset = Load(path);
		return asset is GameObject ? ((GameObject)asset).GetComponent(type) : asset;
	}
}

public static class Application {
	public static string loadedLevelName;

	// Every scene object not given to DontDestroyOnLoad goes.
	public static void LoadLevel(string name) {
		// No scene is loaded here: the name is recorded and unkept root objects are removed at
		// once. Unity loads the new scene's objects, completing in the next frame.
		loadedLevelName = name;
		foreach (GameObject g in Engine.scene.ToArray())
			if (g.transform.parent == null && !Engine.kept.Contains(g)) Engine.Remove(g, true);
	}
}

// Stand-in only: the frame loop that Unity runs.
public static class Engine {
	internal static List<GameObject> scene = new List<GameObject>();
	internal static HashSet<GameObject> kept = new HashSet<GameObject>();
	internal static HashSet<MonoBehaviour> started = new HashSet<MonoBehaviour>();
	internal static List<Timer> timers = new List<Timer>();

	internal class Timer {
		public MonoBehaviour target;
		public string method;
		public IEnumerator routine;
		public float at, rate;
	}

	// One frame: Start for what has not started, Update, due invokes, then coroutines.
	public static void Step(float dt) {
		Time.deltaTime = dt * Time.timeScale;
		Time.time += Time.deltaTime;
		MonoBehaviour[] live = Active().SelectMany(g => g.components).OfType<MonoBehaviour>().ToArray();
		foreach (MonoBehaviour b in live)
			if (b != null && b.enabled && started.Add(b)) Call(b, "Start");
		foreach (MonoBehaviour b in live)
			if (b != null && b.enabled && b.gameObject.activeInHierarchy) Call(b, "Update");
		foreach (Timer t in timers.OrderBy(x => x.routine != null).ToArray())
			if (t.at <= Time.time && timers.Remove(t) && t.target != null) {
				if (t.routine != null) {
					Resume(t);
					continue;
				}
				if (t.rate > 0) {
					t.at += t.rate;
					timers.Add(t);
				}
				Call(t.target, t.method);
			}
	}

	// Empties the scene, the assets and the clock.
	public static void Reset() {
		foreach (GameObject g in scene.ToArray()) Remove(g, true);
		Resources.assets.Clear();
		kept.Clear();
		started.Clear();
		timers.Clear();
		Time.time = 0;
		Time.timeScale = 1;
	}

	internal static void Resume(Timer t) {
		if (!t.routine.MoveNext()) return;
		WaitForSeconds wait = t.routine.Current as WaitForSeconds;
		t.at = Time.time + (wait == null ? 0 : wait.seconds);
		timers.Add(t);
	}

	internal static IEnumerable<GameObject> Active() { return scene.Where(g => g.activeInHierarchy).ToArray(); }

	internal static void Remove(GameObject g, bool destroy) {
		scene.Remove(g);
		g.destroyed = destroy;
		foreach (Component c in g.components) c.destroyed = destroy;
		foreach (Transform t in g.transform.children) Remove(t.gameObject, destroy);
	}

	internal static MethodInfo Method(object target, string name) {
		return target.GetType().GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
	}

	internal static object Call(object target, string name, object arg = null) {
		MethodInfo m = Method(target, name);
		return m == null ? null : m.Invoke(target, m.GetParameters().Length == 0 ? null : new[] { arg });
	}
}

}
