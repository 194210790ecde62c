// Stand-in for the Unity 4 engine: objects, components, transforms, scripts' lifecycle, messages,
// Invoke and coroutines, time, input, screen, application and PlayerPrefs. State only: no pictures,
// no sound. Host (at the end) is not Unity API: the example and the tests drive the engine with it.
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using NonSerialized = System.NonSerializedAttribute;

namespace UnityEngine
{
	public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }
	public enum RuntimePlatform { OSXEditor = 0, WindowsEditor = 7, Android = 11 }
	public enum KeyCode { None = 0, Escape = 27 }
	public static class SleepTimeout { public const int NeverSleep = -1; }
	public struct Touch { }

	/// <summary>
	/// The RequireComponent constructor drops its type, so AddComponent never adds a required
	/// component here, whereas Unity adds it along with the script.
	/// </summary>
	[System.AttributeUsage(System.AttributeTargets.Class, AllowMultiple = true)]
	public class RequireComponent : System.Attribute { public RequireComponent(System.Type type) { } }
	public class AddComponentMenu : System.Attribute { public AddComponentMenu(string menuName) { } }
	public class ContextMenu : System.Attribute { public ContextMenu(string name) { } }
	public class HideInInspector : System.Attribute { }
	public class RangeAttribute : System.Attribute { public RangeAttribute(float min, float max) { } }

	public class Object
	{
		[NonSerialized] internal bool destroyed;
		[NonSerialized] string _name;
		public virtual string name { get { return _name; } set { _name = value; } }

		public static bool operator ==(Object a, Object b)
		{
			bool an = (object)a == null || a.destroyed, bn = (object)b == null || b.destroyed;
			return an || bn ? an && bn : ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public static implicit operator bool(Object o) { return o != null; }
		public override bool Equals(object o) { return o is Object ? this == (Object)o : o == null && destroyed; }
		public override int GetHashCode() { return System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(this); }
		public override string ToString() { return name + " (" + GetType().Name + ")"; }

		public static void Destroy(Object obj) { Destroy(obj, 0f); }
		public static void Destroy(Object obj, float t) { if ((object)obj != null) Host.destroys.Add(new KeyValuePair<Object, float>(obj, Time.time + t)); }
		public static Object Instantiate(Object original) { return Host.Clone(original, null, null); }
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) { return Host.Clone(original, position, rotation); }
		public static T[] FindObjectsOfType<T>() where T : Object
		{
			return Host.components.OfType<T>().Concat(Host.objects.OfType<T>()).Where(o => o && (!(o is Component) || ((Component)(object)o).gameObject.activeInHierarchy)).ToArray();
		}
	}

	public sealed class GameObject : Object
	{
		[NonSerialized] internal List<Component> comps = new List<Component>();
		[NonSerialized] internal bool active = true;
		public Transform transform;
		public string tag = "Untagged";
		public int layer;

		public GameObject() : this("New Game Object") { }
		public GameObject(string name)
		{
			this.name = name;
			Host.objects.Add(this);
			transform = new Transform();
			Host.Attach(this, transform);
		}
		public GameObject gameObject { get { return this; } }
		public bool activeSelf { get { return active; } }
		public bool activeInHierarchy { get { return active && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }
		public void SetActive(bool value)
		{
			if (active == value) return;
			bool was = activeInHierarchy;
			active = value;
			Host.ActiveChanged(this, was);
		}
		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
		public Component AddComponent(System.Type type)
		{
			var c = (Component)System.Activator.CreateInstance(type, true);
			Host.Attach(this, c);
			if (!Host.loading && activeInHierarchy) Host.Awaken(c);
			return c;
		}
		public T GetComponent<T>() where T : Component { return (T)GetComponent(typeof(T)); }
		public Component GetComponent(System.Type type) { return comps.FirstOrDefault(c => !c.destroyed && type.IsInstanceOfType(c)); }
		public Component GetComponent(string type) { return comps.FirstOrDefault(c => !c.destroyed && c.GetType().Name == type); }
		public T GetComponentInChildren<T>() where T : Component { return GetComponentsInChildren<T>().FirstOrDefault(); }
		public T[] GetComponentsInChildren<T>() where T : Component
		{
			var list = new List<T>();
			if (activeInHierarchy) Collect(transform, list);
			return list.ToArray();
		}
		static void Collect<T>(Transform t, List<T> list) where T : Component
		{
			list.AddRange(t.gameObject.comps.Where(c => !c.destroyed).OfType<T>());
			foreach (var child in t.children) if (child.gameObject.active) Collect(child, list);
		}

		public void SendMessage(string methodName) { SendMessage(methodName, null, SendMessageOptions.RequireReceiver); }
		public void SendMessage(string methodName, SendMessageOptions options) { SendMessage(methodName, null, options); }
		public void SendMessage(string methodName, object value, SendMessageOptions options = SendMessageOptions.RequireReceiver)
		{
			if (!Host.Deliver(this, methodName, value) && options == SendMessageOptions.RequireReceiver)
				System.Console.Error.WriteLine("SendMessage " + methodName + " has no receiver! (" + name + ")");
		}
		public void SendMessageUpwards(string methodName, SendMessageOptions options) { SendMessageUpwards(methodName, null, options); }
		public void SendMessageUpwards(string methodName, object value, SendMessageOptions options = SendMessageOptions.RequireReceiver)
		{
			bool got = false;
			for (var t = transform; t != null; t = t.parent) got |= Host.Deliver(t.gameObject, methodName, value);
			if (!got && options == SendMessageOptions.RequireReceiver)
				System.Console.Error.WriteLine("SendMessage " + methodName + " has no receiver! (" + name + ")");
		}
		public void BroadcastMessage(string methodName, SendMessageOptions options) { BroadcastMessage(methodName, null, options); }
		public void BroadcastMessage(string methodName, object value, SendMessageOptions options = SendMessageOptions.RequireReceiver)
		{
			bool got = Host.Deliver(this, methodName, value);
			foreach (var c in GetComponentsInChildren<Transform>()) if (c != transform) got |= Host.Deliver(c.gameObject, methodName, value);
			if (!got && options == SendMessageOptions.RequireReceiver)
				System.Console.Error.WriteLine("BroadcastMessage " + methodName + " has no receiver! (" + name + ")");
		}

		public static GameObject Find(string name)
		{
			if (name.Contains("/"))
			{
				var parts = name.Split('/');
				var root = Host.objects.FirstOrDefault(o => o.transform.parent == null && o.name == parts[0] && o.activeInHierarchy);
				Transform t = root != null ? root.transform : null;
				for (int i = 1; i < parts.Length && t != null; i++) t = t.FindChild(parts[i]);
				return t != null && t.gameObject.activeInHierarchy ? t.gameObject : null;
			}
			return Host.objects.FirstOrDefault(o => o.name == name && o.activeInHierarchy);
		}
		public static GameObject FindWithTag(string tag) { return Host.objects.FirstOrDefault(o => o.tag == tag && o.activeInHierarchy); }
	}

	public class Component : Object
	{
		[NonSerialized] internal GameObject go;
		public GameObject gameObject { get { return go; } }
		public Transform transform { get { return go.transform; } }
		public override string name { get { return go.name; } set { go.name = value; } }
		public string tag { get { return go.tag; } set { go.tag = value; } }
		public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }
		public Animation animation { get { return GetComponent<Animation>(); } }
		public AudioSource audio { get { return GetComponent<AudioSource>(); } }
		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public T GetComponent<T>() where T : Component { return go.GetComponent<T>(); }
		public Component GetComponent(string type) { return go.GetComponent(type); }
		public T GetComponentInChildren<T>() where T : Component { return go.GetComponentInChildren<T>(); }
		public T[] GetComponentsInChildren<T>() where T : Component { return go.GetComponentsInChildren<T>(); }
		public void SendMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver) { go.SendMessage(methodName, value, options); }
		public void SendMessage(string methodName, SendMessageOptions options) { go.SendMessage(methodName, null, options); }
		public void SendMessageUpwards(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver) { go.SendMessageUpwards(methodName, value, options); }
		public void SendMessageUpwards(string methodName, SendMessageOptions options) { go.SendMessageUpwards(methodName, null, options); }
		public void BroadcastMessage(string methodName, SendMessageOptions options) { go.BroadcastMessage(methodName, null, options); }
		// The engine's own components react here when their object becomes active (ParticleSystem).
		internal virtual void OnActivated() { }
		// Called on a copy made by Instantiate after its fields are copied.
		internal virtual void OnCloned() { }
	}

	public class Behaviour : Component
	{
		bool _enabled = true;
		public bool enabled
		{
			get { return _enabled; }
			set
			{
				if (_enabled == value) return;
				_enabled = value;
				var mb = this as MonoBehaviour;
				// Setting enabled to false calls nothing here, whereas Unity calls OnDisable on a
				// script of an active object when it is turned off.
				if (value && mb != null && mb.awoken && go.activeInHierarchy) Host.Call(mb, "OnEnable");
			}
		}
	}

	public class MonoBehaviour : Behaviour
	{
		[NonSerialized] internal bool awoken, started;

		public void Invoke(string methodName, float time) { Host.invokes.Add(new Host.Invocation { owner = this, method = methodName, due = Time.time + time }); }
		public void CancelInvoke() { Host.invokes.RemoveAll(i => i.owner == (object)this); }
		public void CancelInvoke(string methodName) { Host.invokes.RemoveAll(i => i.owner == (object)this && i.method == methodName); }

		public Coroutine StartCoroutine(IEnumerator routine) { return Host.Start(this, routine, null); }
		public Coroutine StartCoroutine(string methodName)
		{
			var m = Host.Method(GetType(), methodName, 0);
			return Host.Start(this, (IEnumerator)m.Invoke(this, null), methodName);
		}
		public void StopCoroutine(string methodName) { foreach (var c in Host.routines.Where(r => r.owner == (object)this && r.name == methodName)) c.done = true; }
		public static void print(object message) { System.Console.WriteLine(message); }
	}

	public class Transform : Component, IEnumerable
	{
		Vector3 lp;
		Quaternion lr = Quaternion.identity;
		Vector3 ls = Vector3.one;
		[NonSerialized] internal Transform p;
		[NonSerialized] internal List<Transform> children = new List<Transform>();

		public Vector3 localPosition { get { return lp; } set { lp = value; } }
		public Quaternion localRotation { get { return lr; } set { lr = value; } }
		public Vector3 localScale { get { return ls; } set { ls = value; } }
		public Transform parent
		{
			get { return p; }
			set
			{
				if (p == value) return;
				Vector3 pos = position, scale = lossyScale;
				Quaternion rot = rotation;
				bool was = go.activeInHierarchy;
				SetParent(value);
				position = pos;
				rotation = rot;
				Vector3 ps = p == null ? Vector3.one : p.lossyScale;
				ls = new Vector3(scale.x / ps.x, scale.y / ps.y, scale.z / ps.z);
				Host.ActiveChanged(go, was);
			}
		}
		internal void SetParent(Transform value)
		{
			if (p != null) p.children.Remove(this);
			p = value;
			if (p != null) p.children.Add(this);
		}
		public Matrix4x4 localToWorldMatrix { get { var m = Matrix4x4.TRS(lp, lr, ls); return p == null ? m : p.localToWorldMatrix * m; } }
		public Matrix4x4 worldToLocalMatrix { get { return localToWorldMatrix.inverse; } }
		public Vector3 position
		{
			get { return p == null ? lp : p.localToWorldMatrix.MultiplyPoint3x4(lp); }
			set { lp = p == null ? value : p.worldToLocalMatrix.MultiplyPoint3x4(value); }
		}
		public Quaternion rotation
		{
			get { return p == null ? lr : p.rotation * lr; }
			set { lr = p == null ? value : Quaternion.Inverse(p.rotation) * value; }
		}
		public Vector3 lossyScale { get { return p == null ? ls : Vector3.Scale(p.lossyScale, ls); } }
		public Vector3 eulerAngles { get { return rotation.eulerAngles; } set { rotation = Quaternion.Euler(value); } }
		public Vector3 forward { get { return rotation * Vector3.forward; } }
		public Vector3 right { get { return rotation * Vector3.right; } }
		public Vector3 up { get { return rotation * Vector3.up; } }
		public int childCount { get { return children.Count; } }
		public Transform GetChild(int index) { return children[index]; }
		public Transform FindChild(string name)
		{
			Transform t = this;
			foreach (var part in name.Split('/'))
			{
				t = t.children.FirstOrDefault(c => c.go.name == part);
				if (t == null) return null;
			}
			return t;
		}
		public IEnumerator GetEnumerator() { return children.ToList().GetEnumerator(); }

		public void Rotate(Vector3 eulerAngles) { lr = lr * Quaternion.Euler(eulerAngles); }
		public void Rotate(float x, float y, float z) { Rotate(new Vector3(x, y, z)); }
		public void Translate(Vector3 translation) { position += rotation * translation; }
		public void Translate(float x, float y, float z) { Translate(new Vector3(x, y, z)); }
		public void LookAt(Transform target) { LookAt(target.position); }
		public void LookAt(Vector3 worldPosition)
		{
			var dir = worldPosition - position;
			if (dir != Vector3.zero) rotation = Quaternion.LookRotation(dir, Vector3.up);
		}
		public void RotateAround(Vector3 point, Vector3 axis, float angle)
		{
			var q = Quaternion.AngleAxis(angle, axis);
			position = point + q * (position - point);
			rotation = q * rotation;
		}
		public Vector3 TransformPoint(Vector3 position) { return localToWorldMatrix.MultiplyPoint3x4(position); }
		public Vector3 InverseTransformPoint(Vector3 position) { return worldToLocalMatrix.MultiplyPoint3x4(position); }
	}

	public class YieldInstruction { }
	public sealed class WaitForSeconds : YieldInstruction { internal float seconds; public WaitForSeconds(float seconds) { this.seconds = seconds; } }
	public sealed class Coroutine : YieldInstruction { internal bool done; internal MonoBehaviour owner; internal string name; internal IEnumerator routine; internal object wait; internal float until; internal int frame; }
	public class AsyncOperation : YieldInstruction { public float progress { get; internal set; } public bool isDone { get; internal set; } internal int level; }

	public static class Time
	{
		public static float time { get; internal set; }
		public static float deltaTime { get; internal set; }
		public static float unscaledDeltaTime { get; internal set; }
		public static float timeScale = 1f;
		public static float fixedDeltaTime = 0.02f;
		public static int frameCount { get; internal set; }
		public static float realtimeSinceStartup { get; internal set; }
	}

	public static class Input
	{
		internal static bool mouseDown;
		internal static HashSet<KeyCode> keys = new HashSet<KeyCode>();
		public static Vector3 mousePosition { get; internal set; }
		public static bool multiTouchEnabled;
		public static bool GetMouseButtonDown(int button) { return button == 0 && mouseDown; }
		public static bool GetKeyDown(KeyCode key) { return keys.Contains(key); }
	}

	public static class Screen
	{
		/// <summary>
		/// The screen is always 800 by 480 here, whatever the window, while Unity reports the real
		/// size of the screen or window.
		/// </summary>
		public static int width { get { return 800; } }
		public static int height { get { return 480; } }
		public static int sleepTimeout;
	}

	public static class Application
	{
		public static RuntimePlatform platform { get { return Host.Platform; } }
		public static int targetFrameRate;
		public static AsyncOperation LoadLevelAsync(int index) { return Host.loadingLevel = new AsyncOperation { level = index }; }
		public static void Quit() { PlayerPrefs.Save(); Host.QuitRequested = true; }
	}

	/// <summary>Kept in memory; read from the file named by PLAYERPREFS (default ./PlayerPrefs.txt) on
	/// first use, written there by Save and when the program quits.</summary>
	public static class PlayerPrefs
	{
		static Dictionary<string, string> prefs;
		static string Path { get { return System.Environment.GetEnvironmentVariable("PLAYERPREFS") ?? "PlayerPrefs.txt"; } }
		static Dictionary<string, string> Prefs
		{
			get
			{
				if (prefs == null)
				{
					prefs = new Dictionary<string, string>();
					if (System.IO.File.Exists(Path))
						foreach (var line in System.IO.File.ReadAllLines(Path))
						{
							int tab = line.IndexOf('\t');
							if (tab > 0) prefs[line.Substring(0, tab)] = line.Substring(tab + 1);
						}
				}
				return prefs;
			}
		}
		internal static void Forget() { prefs = null; }
		static string Get(string key) { string v; return Prefs.TryGetValue(key, out v) ? v : null; }
		public static int GetInt(string key, int defaultValue = 0) { var v = Get(key); return v == null ? defaultValue : int.Parse(v); }
		public static float GetFloat(string key, float defaultValue = 0f) { var v = Get(key); return v == null ? defaultValue : float.Parse(v, System.Globalization.CultureInfo.InvariantCulture); }
		public static void SetInt(string key, int value) { Prefs[key] = value.ToString(); }
		public static void SetFloat(string key, float value) { Prefs[key] = value.ToString("R", System.Globalization.CultureInfo.InvariantCulture); }
		public static void DeleteAll() { Prefs.Clear(); }
		public static void Save() { System.IO.File.WriteAllLines(Path, Prefs.Select(kv => kv.Key + "\t" + kv.Value)); }
	}

	/// <summary>Not Unity API: the host's side of the engine stand-in, used by the example and the
	/// tests to load levels, run frames, tap, press keys and read what scripts threw.</summary>
	public static class Host
	{
		internal class Invocation { public MonoBehaviour owner; public string method; public float due; }
		internal static List<GameObject> objects = new List<GameObject>();
		internal static List<Component> components = new List<Component>();
		internal static List<KeyValuePair<Object, float>> destroys = new List<KeyValuePair<Object, float>>();
		internal static List<Invocation> invokes = new List<Invocation>();
		internal static List<Coroutine> routines = new List<Coroutine>();
		internal static AsyncOperation loadingLevel;
		internal static bool loading;
		static Dictionary<int, System.Action> levels = new Dictionary<int, System.Action>();
		static Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();
		static Vector3? tap;
		static KeyCode? key;

		public static RuntimePlatform Platform = RuntimePlatform.WindowsEditor;
		public static int Level { get; private set; }
		public static bool QuitRequested { get; internal set; }
		public static int Exceptions { get; private set; }

		public static void AddLevel(int index, System.Action build) { levels[index] = build; }

		public static void LoadLevel(int index)
		{
			Clear();
			loading = true;
			try { levels[index](); }
			finally { loading = false; }
			Level = index;
			foreach (var c in components.ToList()) if (c.go.activeInHierarchy) Awaken(c);
		}

		public static void Reset()
		{
			Clear();
			Time.time = 0; Time.deltaTime = 0; Time.timeScale = 1; Time.frameCount = 0;
			Input.mouseDown = false; Input.keys.Clear(); Input.mousePosition = Vector3.zero;
			tap = null; key = null; loadingLevel = null;
			PlayerPrefs.Forget();
			Physics.Reset();
			AudioListener.volume = 1;
			Exceptions = 0;
			QuitRequested = false;
		}

		static void Clear()
		{
			foreach (var o in objects) { o.destroyed = true; o.transform.children.Clear(); }
			foreach (var c in components) c.destroyed = true;
			objects.Clear(); components.Clear(); destroys.Clear(); invokes.Clear(); routines.Clear();
		}

		public static void Tap(float x, float y) { tap = new Vector3(x, y, 0); }
		public static void PressKey(KeyCode k) { key = k; }
		public static void Run(float seconds) { for (int n = Mathf.RoundToInt(seconds * 60); n > 0 && !QuitRequested; n--) Frame(); }

		public static void Frame()
		{
			Time.frameCount++;
			// Each frame lasts exactly 1/60 s times timeScale, so Run(1) gives 60 frames and moves
			// Time.time by 1 at timeScale 1; Unity's deltaTime follows the measured frame time.
			Time.deltaTime = Time.timeScale / 60f;
			Time.time += Time.deltaTime;
			Time.unscaledDeltaTime = 1f / 60f;
			// realtimeSinceStartup grows by 1/60 per frame, even at timeScale 0, instead of
			// following the wall clock as in Unity.
			Time.realtimeSinceStartup += Time.unscaledDeltaTime;
			Input.mouseDown = tap.HasValue;
			if (tap.HasValue) Input.mousePosition = tap.Value;
			Input.keys.Clear();
			if (key.HasValue) Input.keys.Add(key.Value);
			tap = null; key = null;

			var scripts = components.OfType<MonoBehaviour>().ToList();
			foreach (var mb in scripts)
				if (!mb.started && mb.awoken && Live(mb))
				{
					mb.started = true;
					var m = Method(mb.GetType(), "Start", 0);
					if (m != null && typeof(IEnumerator).IsAssignableFrom(m.ReturnType))
						Guard(() => Start(mb, (IEnumerator)m.Invoke(mb, null), "Start"));
					else Call(mb, "Start");
				}
			foreach (var mb in scripts) if (mb.started && Live(mb)) Call(mb, "Update");
			foreach (var cam in components.OfType<Camera>().ToList())
				if (!cam.destroyed && cam.enabled && cam.go.activeInHierarchy) Deliver(cam.go, "OnPreRender", null);

			foreach (var inv in invokes.Where(i => i.due <= Time.time).OrderBy(i => i.due).ToList())
			{
				if (!invokes.Remove(inv) || inv.owner.destroyed) continue;
				var m = Method(inv.owner.GetType(), inv.method, 0);
				if (m != null) Guard(() => m.Invoke(inv.owner, null));
			}
			foreach (var r in routines.ToList())
			{
				if (r.done || r.frame == Time.frameCount) continue;
				if (r.wait is WaitForSeconds && Time.time < r.until) continue;
				if (r.wait is AsyncOperation && !((AsyncOperation)r.wait).isDone) continue;
				if (r.wait is Coroutine && !((Coroutine)r.wait).done) continue;
				Step(r);
			}
			routines.RemoveAll(r => r.done);

			// Physics moves once per frame by deltaTime, after Update, Invoke and coroutines,
			// whereas Unity runs its physics in fixedDeltaTime steps before Update.
			Physics.Step(Time.deltaTime);

			foreach (var d in destroys.Where(d => d.Value <= Time.time).ToList())
			{
				destroys.Remove(d);
				DestroyNow(d.Key);
			}
			objects.RemoveAll(o => o.destroyed);
			components.RemoveAll(c => c.destroyed);

			if (loadingLevel != null)
			{
				// A level load always takes 90 frames here, whatever the level, and the new level
				// replaces the old one at the end of the 90th frame; in Unity the time depends on
				// how long the load takes.
				loadingLevel.progress = Mathf.Min(1f, loadingLevel.progress + 1f / 90f);
				if (loadingLevel.progress >= 1f)
				{
					var op = loadingLevel;
					loadingLevel = null;
					LoadLevel(op.level);
					op.isDone = true;
				}
			}
		}

		static bool Live(MonoBehaviour mb) { return !mb.destroyed && mb.enabled && mb.go.activeInHierarchy; }

		internal static void Attach(GameObject go, Component c)
		{
			c.go = go;
			go.comps.Add(c);
			components.Add(c);
		}

		internal static void Awaken(Component c)
		{
			var mb = c as MonoBehaviour;
			if (mb == null) { c.OnActivated(); return; }
			if (!mb.awoken) { mb.awoken = true; Call(mb, "Awake"); }
			if (mb.enabled && !mb.destroyed) Call(mb, "OnEnable");
		}

		internal static void ActiveChanged(GameObject go, bool was)
		{
			if (loading || was == go.activeInHierarchy) return;
			var list = new List<Component>();
			Gather(go.transform, list);
			// Turning an object off ends its scripts' coroutines but calls no OnDisable, unlike
			// Unity, which calls OnDisable as well.
			if (was) foreach (var r in routines) { if (list.Contains(r.owner)) r.done = true; }
			else foreach (var c in list) Awaken(c);
		}
		static void Gather(Transform t, List<Component> list)
		{
			list.AddRange(t.go.comps);
			foreach (var c in t.children.ToList()) if (c.go.active) Gather(c, list);
		}

		internal static void DestroyNow(Object o)
		{
			if (o.destroyed) return;
			var go = o as GameObject;
			var c = o as Component;
			if (go != null)
			{
				foreach (var child in go.transform.children.ToList()) DestroyNow(child.go);
				go.transform.SetParent(null);
				// Destroyed scripts get no OnDisable or OnDestroy call here, unlike Unity, which
				// calls both before the object goes.
				foreach (var comp in go.comps) comp.destroyed = true;
			}
			else if (c != null)
			{
				if (c is Transform) return;
				c.go.comps.Remove(c);
			}
			o.destroyed = true;
		}

		internal static MethodInfo Method(System.Type type, string name, int maxParams)
		{
			string k = type.FullName + ":" + name + ":" + maxParams;
			MethodInfo m;
			if (!methods.TryGetValue(k, out m))
			{
				for (var t = type; m == null && t != null && t != typeof(MonoBehaviour); t = t.BaseType)
					m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
						.FirstOrDefault(mi => mi.Name == name && mi.GetParameters().Length <= maxParams);
				methods[k] = m;
			}
			return m;
		}

		internal static void Call(MonoBehaviour mb, string name)
		{
			var m = Method(mb.GetType(), name, 0);
			if (m != null) Guard(() => m.Invoke(mb, null));
		}

		internal static bool Deliver(GameObject go, string name, object value)
		{
			bool got = false;
			foreach (var mb in go.comps.OfType<MonoBehaviour>().ToList())
			{
				var m = Method(mb.GetType(), name, 1);
				if (m == null) continue;
				got = true;
				Guard(() => m.Invoke(mb, m.GetParameters().Length == 0 ? null : new[] { value }));
			}
			return got;
		}

		internal static void Guard(System.Action action)
		{
			try { action(); }
			catch (System.Exception e)
			{
				while (e is TargetInvocationException && e.InnerException != null) e = e.InnerException;
				Exceptions++;
				System.Console.Error.WriteLine(e);
			}
		}

		internal static Coroutine Start(MonoBehaviour owner, IEnumerator routine, string name)
		{
			var r = new Coroutine { owner = owner, routine = routine, name = name };
			routines.Add(r);
			Step(r);
			return r;
		}

		static void Step(Coroutine r)
		{
			bool more = false;
			Guard(() => more = r.routine.MoveNext());
			if (!more || r.done || r.owner.destroyed) { r.done = true; return; }
			r.wait = r.routine.Current;
			r.frame = Time.frameCount;
			if (r.wait is WaitForSeconds) r.until = Time.time + ((WaitForSeconds)r.wait).seconds;
		}

		internal static Object Clone(Object original, Vector3? position, Quaternion? rotation)
		{
			var src = original as GameObject ?? ((Component)original).go;
			var map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
			bool wasLoading = loading;
			loading = true;
			GameObject copy;
			try
			{
				copy = CloneObject(src, map);
				foreach (var pair in map.ToList())
					if (pair.Key is Component)
					{
						CopyFields(pair.Key, pair.Value, map);
						((Component)pair.Value).OnCloned();
					}
			}
			finally { loading = wasLoading; }
			copy.name = src.name + "(Clone)";
			copy.transform.position = position ?? src.transform.position;
			copy.transform.rotation = rotation ?? src.transform.rotation;
			if (!loading && copy.activeInHierarchy) foreach (var c in map.Values.OfType<Component>()) if (c.go.activeInHierarchy) Awaken(c);
			return map[original];
		}

		static GameObject CloneObject(GameObject src, Dictionary<Object, Object> map)
		{
			var go = new GameObject(src.name) { tag = src.tag, layer = src.layer, active = src.active };
			map[src] = go;
			map[src.transform] = go.transform;
			foreach (var c in src.comps)
				if (!(c is Transform) && !c.destroyed)
				{
					var copy = (Component)System.Activator.CreateInstance(c.GetType(), true);
					Attach(go, copy);
					map[c] = copy;
				}
			foreach (var child in src.transform.children) CloneObject(child.go, map).transform.SetParent(go.transform);
			return go;
		}

		static void CopyFields(object src, object dst, Dictionary<Object, Object> map)
		{
			// Public fields are copied from every script, private ones only from types in this
			// stub's own assembly, and all but NonSerialized ones; Unity instead copies what it
			// serializes, private fields only when marked SerializeField.
			for (var t = src.GetType(); t != typeof(Object); t = t.BaseType)
				foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if ((f.Attributes & FieldAttributes.NotSerialized) == 0 && (f.IsPublic || t.Assembly == typeof(Host).Assembly))
						f.SetValue(dst, Remap(f.GetValue(src), map));
		}

		static object Remap(object value, Dictionary<Object, Object> map)
		{
			Object mapped;
			if (value is Object && map.TryGetValue((Object)value, out mapped)) return mapped;
			var array = value as System.Array;
			if (array != null)
			{
				var copy = (System.Array)array.Clone();
				for (int i = 0; i < copy.Length; i++) copy.SetValue(Remap(copy.GetValue(i), map), i);
				return copy;
			}
			// Values other than mapped objects and arrays, lists among them, stay shared with the
			// original, whereas Unity gives a clone its own copy of each serialized list.
			return value;
		}
	}
}
