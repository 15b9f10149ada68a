// Stand-in for the Unity engine (UnityEngine): objects, components, life cycle and the host-side Engine; no physics, rendering, animation or sound.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Runtime.ExceptionServices;

namespace UnityEngine
{
	[AttributeUsage (AttributeTargets.Field)] public class SerializeField : Attribute { }

	public class Object
	{
		string _name;
		[NonSerialized] internal bool destroyed;
		public virtual string name { get => _name; set => _name = value; }

		static bool Gone (Object o) => (object)o == null || o.destroyed;
		public static bool operator == (Object a, Object b) => Gone (a) || Gone (b) ? Gone (a) && Gone (b) : ReferenceEquals (a, b);
		public static bool operator != (Object a, Object b) => !(a == b);
		public static implicit operator bool (Object o) => !Gone (o);
		public override bool Equals (object o) => o is Object x ? this == x : o == null && destroyed;
		public override int GetHashCode () => RuntimeHelpers.GetHashCode (this);
		public override string ToString () => name + " (" + GetType ().Name + ")";

		public static Object Instantiate (Object original) => Cloner.Clone (original, null);
		public static Object Instantiate (Object original, Vector3 position, Quaternion rotation) => Cloner.Clone (original, (position, rotation));

		internal Object CopyAsset () => (Object)MemberwiseClone ();

		// Gone at once (Unity waits for the frame's end): fake null, out of Engine.objects, no more messages.
		public static void Destroy (Object obj)
		{
			// A Transform is skipped silently here; Unity also refuses to destroy one, but logs an
			// error.
			if (Gone (obj) || obj is Transform) return;
			if (obj is GameObject go) go.Kill ();
			else if (obj is Component c) { c.gameObject.components.Remove (c); c.destroyed = true; }
			else obj.destroyed = true;
		}
	}

	public sealed class GameObject : Object
	{
		internal List<Component> components = new List<Component> ();
		internal bool active = true;
		public string tag = "Untagged";
		public Transform transform { get; private set; }
		public GameObject gameObject => this;

		public GameObject () : this ("New Game Object") { }
		public GameObject (string name, params Type[] components) : this (name, false)
		{
			Attach (Array.IndexOf (components, typeof (RectTransform)) >= 0 ? new RectTransform () : new Transform ());
			foreach (Type t in components)
				if (!typeof (Transform).IsAssignableFrom (t)) AddComponent (t);
		}
		internal GameObject (string name, bool bare) { this.name = name; Engine.objects.Add (this); }

		internal void Attach (Component c)
		{
			c.gameObject = this;
			components.Add (c);
			if (c is Transform t) transform = t;
		}

		internal void Kill ()
		{
			foreach (Transform child in transform.children.ToArray ()) child.gameObject.Kill ();
			transform.parentT?.children.Remove (transform);
			Engine.objects.Remove (this);
			foreach (Component c in components) c.destroyed = true;
			destroyed = true;
		}

		public bool activeSelf => active;
		public bool activeInHierarchy => active && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
		/// <summary>
		/// Activation here runs only Awake, and deactivation runs nothing; Unity also sends
		/// OnEnable and OnDisable, which this stub never calls.
		/// </summary>
		public void SetActive (bool value)
		{
			if (value == active) return;
			active = value;
			if (value) Engine.Awaken (this);
		}

		public Component AddComponent (Type t)
		{
			if (typeof (Transform).IsAssignableFrom (t)) return transform;
			Component c = (Component)Activator.CreateInstance (t, true);
			Attach (c);
			if (c is MonoBehaviour mb && activeInHierarchy) Engine.Awake (mb);
			return c;
		}
		public T AddComponent<T> () where T : Component => (T)AddComponent (typeof (T));

		public Component GetComponent (Type t) => components.FirstOrDefault (t.IsInstanceOfType);
		public T GetComponent<T> () => (T)(object)GetComponent (typeof (T));
		public T[] GetComponents<T> () => components.OfType<T> ().ToArray ();

		// Like Unity 5: the InParent / InChildren forms only look at active objects (unless includeInactive).
		public Component GetComponentInParent (Type t)
		{
			for (Transform p = transform; p != null; p = p.parent)
				if (p.gameObject.activeInHierarchy && p.gameObject.GetComponent (t) is Component c) return c;
			return null;
		}
		public T GetComponentInParent<T> () => (T)(object)GetComponentInParent (typeof (T));
		public Component GetComponentInChildren (Type t) => InChildren (t, false).FirstOrDefault ();
		public T GetComponentInChildren<T> () => (T)(object)GetComponentInChildren (typeof (T));
		public T[] GetComponentsInChildren<T> (bool includeInactive = false) => InChildren (typeof (T), includeInactive).Cast<T> ().ToArray ();
		IEnumerable<Component> InChildren (Type t, bool inactive)
		{
			if (!inactive && !activeInHierarchy) yield break;
			foreach (Component c in components.ToArray ()) if (t.IsInstanceOfType (c)) yield return c;
			foreach (Transform ch in transform.children.ToArray ())
				foreach (Component c in ch.gameObject.InChildren (t, inactive)) yield return c;
		}

		public static GameObject FindGameObjectWithTag (string tag) => Engine.objects.FirstOrDefault (g => g.tag == tag && g.activeInHierarchy);

		// Calls the method (public or private, 0 or 1 parameter) on each MonoBehaviour that has it; arg converted to the parameter type.
		public void SendMessage (string methodName) => Send (methodName, false, null);
		public void SendMessage (string methodName, object value) => Send (methodName, true, value);
		/// <summary>
		/// A message that no behaviour handles is dropped silently here, whereas Unity's default
		/// RequireReceiver option logs an error.
		/// </summary>
		void Send (string m, bool hasArg, object arg)
		{
			foreach (Component c in components.ToArray ())
				if (c is MonoBehaviour mb && !mb.destroyed) Engine.Call (mb, m, hasArg, arg);
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform => gameObject.transform;
		public string tag { get => gameObject.tag; set => gameObject.tag = value; }
		public override string name { get => gameObject.name; set => gameObject.name = value; }
		public Component GetComponent (Type t) => gameObject.GetComponent (t);
		public T GetComponent<T> () => gameObject.GetComponent<T> ();
		public T[] GetComponents<T> () => gameObject.GetComponents<T> ();
		public T GetComponentInParent<T> () => gameObject.GetComponentInParent<T> ();
		public T GetComponentInChildren<T> () => gameObject.GetComponentInChildren<T> ();
		public T[] GetComponentsInChildren<T> (bool includeInactive = false) => gameObject.GetComponentsInChildren<T> (includeInactive);
		public void SendMessage (string methodName) => gameObject.SendMessage (methodName);
		public void SendMessage (string methodName, object value) => gameObject.SendMessage (methodName, value);
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
		public bool isActiveAndEnabled => enabled && !destroyed && gameObject.activeInHierarchy;
	}

	public class MonoBehaviour : Behaviour
	{
		[NonSerialized] internal bool awoken, started;
	}

	// Positions are world positions: no hierarchy maths, a child keeps its own position.
	public class Transform : Component
	{
		public Vector3 position;
		public Quaternion rotation = Quaternion.identity;
		public Vector3 localScale = Vector3.one;
		internal Transform parentT;
		internal List<Transform> children = new List<Transform> ();

		public Vector3 forward => rotation * Vector3.forward;
		public Vector3 right => rotation * Vector3.right;
		public Vector3 up => rotation * Vector3.up;
		public Transform parent { get => parentT; set => SetParent (value); }
		public int childCount => children.Count;
		public Transform GetChild (int i) => children [i];

		public void SetParent (Transform p) => SetParent (p, true);
		/// <summary>
		/// worldPositionStays is ignored here; in Unity, false keeps the local position, so the
		/// world position follows the new parent.
		/// </summary>
		public void SetParent (Transform p, bool worldPositionStays)
		{
			parentT?.children.Remove (this);
			parentT = p;
			p?.children.Add (this);
			if (gameObject.activeInHierarchy) Engine.Awaken (gameObject);
		}

		public void LookAt (Transform target) => LookAt (target.position);
		public void LookAt (Vector3 worldPosition)
		{
			if (worldPosition != position) rotation = Quaternion.LookRotation (worldPosition - position);
		}
		public void Rotate (Vector3 eulers) => rotation = rotation * Quaternion.Euler (eulers);
		public void Rotate (float x, float y, float z) => Rotate (new Vector3 (x, y, z));
	}

	public class RectTransform : Transform
	{
		public Vector2 anchoredPosition;
		float anchoredZ;
		public Vector2 anchorMin = new Vector2 (0.5f, 0.5f);
		public Vector2 anchorMax = new Vector2 (0.5f, 0.5f);
		public Vector2 sizeDelta = new Vector2 (100, 100);
		public Vector2 pivot = new Vector2 (0.5f, 0.5f);
		public Vector3 anchoredPosition3D {
			get => new Vector3 (anchoredPosition.x, anchoredPosition.y, anchoredZ);
			set { anchoredPosition = value; anchoredZ = value.z; }
		}
		/// <summary>
		/// Here the rect is always sizeDelta around the pivot; in Unity that holds only when
		/// anchorMin equals anchorMax, and stretched anchors add the parent's size.
		/// </summary>
		public Rect rect => new Rect (-pivot.x * sizeDelta.x, -pivot.y * sizeDelta.y, sizeDelta.x, sizeDelta.y);
	}

	// Host side: the frame step, the scene reset and the live objects.
	public static class Engine
	{
		public static List<GameObject> objects = new List<GameObject> ();

		/// <summary>
		/// FixedUpdate runs exactly once per Frame here, before Update; Unity runs it zero or more
		/// times per frame, depending on the elapsed time.
		/// </summary>
		public static void Frame ()
		{
			foreach (MonoBehaviour mb in Live ())
				if (!mb.started && Runs (mb)) { mb.started = true; Call (mb, "Start", false, null); }
			foreach (string m in new [] { "FixedUpdate", "Update", "LateUpdate" })
				foreach (MonoBehaviour mb in Live ())
					if (mb.started && Runs (mb)) Call (mb, m, false, null);
			foreach (GameObject go in objects.ToArray ())
				foreach (AudioSource a in go.GetComponents<AudioSource> ()) if (a.isActiveAndEnabled) a.Advance ();
			Input.Advance ();
		}

		public static void Clear ()
		{
			foreach (GameObject go in objects.ToArray ()) Object.Destroy (go);
			objects.Clear ();
		}

		static List<MonoBehaviour> Live () => objects.SelectMany (g => g.components).OfType<MonoBehaviour> ().ToList ();
		static bool Runs (MonoBehaviour mb) => !mb.destroyed && mb.enabled && mb.gameObject.activeInHierarchy;

		internal static void Awake (MonoBehaviour mb)
		{
			mb.awoken = true;
			Call (mb, "Awake", false, null);
		}

		// Awake, pre-order, for every behaviour that has just become active in the hierarchy.
		internal static void Awaken (GameObject go)
		{
			if (!go.activeInHierarchy) return;
			foreach (Component c in go.components.ToArray ())
				if (c is MonoBehaviour mb && !mb.awoken && !mb.destroyed && go.activeInHierarchy) Awake (mb);
			foreach (Transform ch in go.transform.children.ToArray ()) Awaken (ch.gameObject);
		}

		static readonly Dictionary<(Type, string), MethodInfo []> cache = new Dictionary<(Type, string), MethodInfo []> ();

		internal static bool Call (MonoBehaviour mb, string name, bool hasArg, object arg)
		{
			Type type = mb.GetType ();
			if (!cache.TryGetValue ((type, name), out MethodInfo [] found)) {
				found = new MethodInfo [2];
				for (Type t = type; t != null && t != typeof (MonoBehaviour); t = t.BaseType)
					foreach (MethodInfo mi in t.GetMethods (BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
						int n = mi.GetParameters ().Length;
						if (mi.Name == name && n < 2) found [n] ??= mi;
					}
				cache [(type, name)] = found;
			}
			MethodInfo m = hasArg ? found [1] ?? found [0] : found [0] ?? found [1];
			if (m == null) return false;
			object [] args = null;
			if (m.GetParameters ().Length == 1) {
				Type pt = m.GetParameters () [0].ParameterType;
				if (arg != null && !pt.IsInstanceOfType (arg)) arg = Convert.ChangeType (arg, pt, CultureInfo.InvariantCulture);
				if (arg == null && pt.IsValueType) arg = Activator.CreateInstance (pt);
				args = new [] { arg };
			}
			try { m.Invoke (mb, args); }
			catch (TargetInvocationException e) { ExceptionDispatchInfo.Capture (e.InnerException).Throw (); }
			return true;
		}
	}

	// Instantiate: copies the whole hierarchy; references into it point at the clones.
	static class Cloner
	{
		static readonly Assembly stubs = typeof (Object).Assembly;
		const BindingFlags Fields = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

		internal static Object Clone (Object original, (Vector3, Quaternion)? place)
		{
			GameObject src = original as GameObject ?? (original as Component)?.gameObject;
			if (src == null) { Object a = original.CopyAsset (); a.name = original.name + "(Clone)"; return a; }
			var map = new Dictionary<object, object> (ReferenceEqualityComparer.Instance);
			GameObject root = Make (src, true, map);
			foreach (var pair in map.ToArray ()) if (pair.Key is Component c) CopyFields (c, pair.Value, map);
			root.transform.parentT = null;
			if (place is (Vector3 pos, Quaternion rot)) { root.transform.position = pos; root.transform.rotation = rot; }
			root.SetActive (src.active);
			return (Object)map [original];
		}

		static GameObject Make (GameObject s, bool root, Dictionary<object, object> map)
		{
			var g = new GameObject (root ? s.name + "(Clone)" : s.name, true) { tag = s.tag, active = !root && s.active };
			map [s] = g;
			foreach (Component c in s.components) {
				Component n = (Component)Activator.CreateInstance (c.GetType (), true);
				g.Attach (n);
				map [c] = n;
			}
			foreach (Transform ch in s.transform.children) Make (ch.gameObject, false, map);
			return g;
		}

		// Stand-in levels of a class: all fields. Script levels: what Unity serializes.
		static void CopyFields (object s, object d, Dictionary<object, object> map)
		{
			for (Type t = s.GetType (); t != null && t != typeof (Component) && t != typeof (object); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields (Fields)) {
					bool all = t.Assembly == stubs;
					if (f.IsDefined (typeof (NonSerializedAttribute)) || !all && (f.IsInitOnly || !f.IsPublic && !f.IsDefined (typeof (SerializeField)))) continue;
					if (Copy (f.GetValue (s), map, all, out object v)) f.SetValue (d, v);
				}
		}

		static bool Copy (object v, Dictionary<object, object> map, bool all, out object r)
		{
			r = v;
			if (v == null || v is string || v.GetType ().IsValueType) return true;
			if (v is Object o) {
				if (map.TryGetValue (o, out object clone)) r = clone;
				else if (all && o is Material) r = o.CopyAsset ();
				return true;
			}
			if (map.TryGetValue (v, out r)) return true;
			Type t = v.GetType ();
			if (v is Array a) {
				Array n = Array.CreateInstance (t.GetElementType (), a.Length);
				for (int i = 0; i < a.Length; i++) { if (!Copy (a.GetValue (i), map, all, out object e)) return false; n.SetValue (e, i); }
				r = n;
			} else if (v is IList l && t.IsGenericType && t.GetGenericTypeDefinition () == typeof (List<>)) {
				IList n = (IList)Activator.CreateInstance (t);
				foreach (object x in l) { if (!Copy (x, map, all, out object e)) return false; n.Add (e); }
				r = n;
			} else if (all && v is IDictionary dict) {
				IDictionary n = (IDictionary)Activator.CreateInstance (t);
				foreach (DictionaryEntry e in dict) n [e.Key] = e.Value;
				r = n;
			} else if (t.IsDefined (typeof (SerializableAttribute), false) && !t.IsGenericType) {
				r = t.GetConstructor (BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, Type.EmptyTypes) is ConstructorInfo ci
					? ci.Invoke (null) : RuntimeHelpers.GetUninitializedObject (t);
				map [v] = r;
				CopyFields (v, r, map);
			} else return false;
			return true;
		}
	}

	public static class Time
	{
		/// <summary>
		/// Fixed at 0.02 s in this stub; Unity returns the measured frame time, except inside
		/// FixedUpdate, where it gives fixedDeltaTime (0.02 by default).
		/// </summary>
		public static float deltaTime => 0.02f;
	}

	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public struct Touch
	{
		public int fingerId;
		public Vector2 position;
		public TouchPhase phase;
	}

	public static class Input
	{
		static readonly List<Touch> touches = new List<Touch> ();
		public static Vector3 acceleration { get; set; }
		public static int touchCount => touches.Count;
		public static Touch GetTouch (int index) => touches [index];

		// Host side: one finger (fingerId 0).
		public static void SetTouch (Vector2 pos, TouchPhase phase)
		{
			touches.Clear ();
			touches.Add (new Touch { fingerId = 0, position = pos, phase = phase });
		}

		internal static void Advance ()
		{
			touches.RemoveAll (t => t.phase == TouchPhase.Ended || t.phase == TouchPhase.Canceled);
			for (int i = 0; i < touches.Count; i++) touches [i] = new Touch { fingerId = touches [i].fingerId, position = touches [i].position, phase = TouchPhase.Stationary };
		}
	}

	public enum SystemLanguage { English, Spanish, Unknown }

	public static class Application
	{
		public static int levelToLoad = -1;
		public static bool quit;
		/// <summary>
		/// Here these only record the request; Unity loads the scene or shuts the player down.
		/// </summary>
		public static void LoadLevel (int index) => levelToLoad = index;
		public static void Quit () => quit = true;
		/// <summary>
		/// Only Spanish or English can come out here; Unity reports the device language from many
		/// values, or Unknown.
		/// </summary>
		public static SystemLanguage systemLanguage =>
			CultureInfo.CurrentUICulture.TwoLetterISOLanguageName == "es" ? SystemLanguage.Spanish : SystemLanguage.English;
	}

	public enum ScreenOrientation { Unknown, Portrait, PortraitUpsideDown, LandscapeLeft, LandscapeRight, AutoRotation, Landscape = LandscapeLeft }

	public static class Screen
	{
		/// <summary>
		/// Fixed values here, unlike Unity, which reports the current screen resolution.
		/// </summary>
		public static int width => 1280;
		public static int height => 720;
		public static ScreenOrientation orientation = ScreenOrientation.LandscapeLeft;
		public static bool autorotateToLandscapeLeft;
	}

	// In memory, for the life of the process.
	public static class PlayerPrefs
	{
		static readonly Dictionary<string, object> prefs = new Dictionary<string, object> ();
		public static int GetInt (string key, int defaultValue = 0) => prefs.TryGetValue (key, out object v) && v is int i ? i : defaultValue;
		public static float GetFloat (string key, float defaultValue = 0) => prefs.TryGetValue (key, out object v) && v is float f ? f : defaultValue;
		public static void SetInt (string key, int value) => prefs [key] = value;
		public static void SetFloat (string key, float value) => prefs [key] = value;
		public static void DeleteAll () => prefs.Clear ();
	}

	public class Sprite : Object { }

	public class TextAsset : Object
	{
		public string text;
	}

	// Files under Resources/ beside the program: the path as given, or with .png (Sprite) or .txt/.xml (TextAsset).
	public static class Resources
	{
		static readonly Dictionary<string, Object> loaded = new Dictionary<string, Object> ();
		public static Object Load (string path) => Load (path, typeof (Object));
		public static T Load<T> (string path) where T : Object => Load (path, typeof (T)) as T;
		public static Object Load (string path, Type systemTypeInstance)
		{
			if (string.IsNullOrEmpty (path)) return null;
			foreach (string p in new [] { path, path + ".png", path + ".txt", path + ".xml" }) {
				string file = Path.Combine (AppContext.BaseDirectory, "Resources", p);
				if (!File.Exists (file)) continue;
				if (!loaded.TryGetValue (file, out Object o))
					loaded [file] = o = p.EndsWith (".png", StringComparison.OrdinalIgnoreCase)
						? new Sprite { name = path } : new TextAsset { name = path, text = File.ReadAllText (file) };
				if (systemTypeInstance.IsInstanceOfType (o)) return o;
			}
			return null;
		}
	}

	public static class Debug
	{
		public static void Log (object message) => Console.WriteLine (message);
	}

	public static class RenderSettings
	{
		public static float fogDensity = 0.01f;
	}

	public struct AnimatorStateInfo
	{
		public float normalizedTime;
		/// <summary>
		/// Always false here, and normalizedTime stays 0; Unity checks the name against the current
		/// state.
		/// </summary>
		public bool IsName (string name) => false;
	}

	// Keeps its bool parameters; no states.
	public class Animator : Behaviour
	{
		Dictionary<string, bool> bools = new Dictionary<string, bool> ();
		public float speed = 1;
		public void SetBool (string name, bool value) => bools [name] = value;
		public bool GetBool (string name) => bools.TryGetValue (name, out bool b) && b;
		public IEnumerable<string> TrueBools => bools.Where (p => p.Value).Select (p => p.Key);
		public AnimatorStateInfo GetCurrentAnimatorStateInfo (int layerIndex) => new AnimatorStateInfo ();
	}

	public class AudioClip : Object
	{
		public float length;   // 0: never ends
		public AudioClip () { }
		public AudioClip (string name, float length = 0) { this.name = name; this.length = length; }
	}

	// Plays nothing; keeps its settings, and time advances while playing.
	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1;
		public bool loop, mute;
		public float time;
		public bool isPlaying { get; private set; }
		public AudioClip lastOneShot;
		public void Play () { time = 0; isPlaying = clip != null; }
		public void Stop () { isPlaying = false; time = 0; }
		public void PlayOneShot (AudioClip clip) => lastOneShot = clip;
		internal void Advance ()
		{
			if (!isPlaying) return;
			time += Time.deltaTime;
			if (clip.length > 0 && time >= clip.length) {
				if (loop) time -= clip.length;
				else Stop ();
			}
		}
	}

	[Flags]
	public enum RigidbodyConstraints
	{
		None = 0, FreezePositionX = 2, FreezePositionY = 4, FreezePositionZ = 8, FreezeRotationX = 16, FreezeRotationY = 32,
		FreezeRotationZ = 64, FreezePosition = 14, FreezeRotation = 112, FreezeAll = 126
	}

	// Keeps its settings, ignores forces.
	public class Rigidbody : Component
	{
		public RigidbodyConstraints constraints;
		public bool isKinematic, detectCollisions = true;
		public void AddForceAtPosition (Vector3 force, Vector3 position) { }
	}

	public class CharacterJoint : Component { }

	// Contacts come from the host (it sends OnTriggerEnter).
	public class Collider : Component
	{
		public bool enabled = true, isTrigger;
		/// <summary>
		/// Returns the object's position here; Unity returns the closest point on the collider's
		/// bounding box, or the point itself when it lies inside.
		/// </summary>
		public Vector3 ClosestPointOnBounds (Vector3 position) => transform.position;
	}
	public class BoxCollider : Collider { }
	public class SphereCollider : Collider { }
	public class CapsuleCollider : Collider { }

	public class Material : Object
	{
		public Vector2 mainTextureOffset;
	}

	public class Renderer : Component
	{
		public bool enabled = true;
		Material own;
		public Material material { get => own ??= new Material (); set => own = value; }
	}
	public class MeshRenderer : Renderer { }

	public class Camera : Behaviour
	{
		public float fieldOfView = 60;

		// Screen pixels, z = distance in front of the camera -> world point (perspective, aspect of the screen).
		public Vector3 ScreenToWorldPoint (Vector3 p)
		{
			float halfH = (float)Math.Tan (fieldOfView * 0.5f * Mathf.Deg2Rad) * p.z;
			float halfW = halfH * Screen.width / Screen.height;
			Vector3 local = new Vector3 ((p.x / Screen.width * 2 - 1) * halfW, (p.y / Screen.height * 2 - 1) * halfH, p.z);
			return transform.position + transform.rotation * local;
		}
	}
}
