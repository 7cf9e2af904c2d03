// Stand-in for the Unity engine (namespace UnityEngine): not Unity's code. Plain objects,
// transforms, components, one frame loop (Engine) that runs the scripts' messages and coroutines,
// PlayerPrefs kept in memory and Resources read from the Resources folder beside the build.
// Rendering, sound, physics and animation only hold their values.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		internal bool destroyed;
		string objName = "";
		public virtual string name { get { return objName; } set { objName = value; } }

		public static bool operator ==(Object a, Object b)
		{
			bool aNull = a is null || a.destroyed, bNull = b is null || b.destroyed;
			if (aNull || bNull) return aNull && bNull;
			return ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public static implicit operator bool(Object o) { return !(o is null) && !o.destroyed; }
		public override bool Equals(object o) { return o is Object u ? this == u : (o == null && destroyed); }
		public override int GetHashCode() { return System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(this); }
		public override string ToString() { return name; }

		public static void Destroy(Object obj, float t = 0f) { Engine.ScheduleDestroy(obj, t); }
		public static void DestroyImmediate(Object obj) { Engine.DestroyNow(obj); }
		public static void DontDestroyOnLoad(Object obj)
		{
			GameObject go = obj as GameObject ?? (obj as Component)?.gameObject;
			if (go != null) go.transform.root.gameObject.keepOnLoad = true;
		}
		public static Object Instantiate(Object original) { return Engine.Clone(original); }
		public static T Instantiate<T>(T original) where T : Object { return (T)Engine.Clone(original); }
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			Object o = Engine.Clone(original);
			Transform t = (o as GameObject)?.transform ?? (o as Component)?.transform;
			t.position = position; t.rotation = rotation;
			return o;
		}
		public static T FindObjectOfType<T>() where T : Object { return FindObjectsOfType<T>().FirstOrDefault(); }
		public static T[] FindObjectsOfType<T>() where T : Object
		{
			return Engine.Live().Where(g => g.activeInHierarchy).SelectMany(g => g.components).OfType<T>().Where(c => !c.destroyed).ToArray();
		}
	}

	public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

	public sealed class GameObject : Object
	{
		internal List<Component> components = new List<Component>();
		internal bool selfActive = true, isAsset, keepOnLoad;
		internal int createdFrame;
		Transform trans;
		public string tag = "Untagged";
		public int layer;

		public GameObject() : this("New Game Object") { }
		public GameObject(string name, params Type[] types)
		{
			this.name = name;
			trans = new Transform();
			Attach(trans);
			Engine.Register(this);
			foreach (Type t in types) AddComponent(t);
		}

		public Transform transform { get { return trans; } }
		public GameObject gameObject { get { return this; } }
		public bool activeSelf { get { return selfActive; } }
		public bool activeInHierarchy { get { return selfActive && !isAsset && (trans.parent == null || trans.parent.gameObject.activeInHierarchy); } }

		public void SetActive(bool value)
		{
			if (value == selfActive) return;
			bool before = activeInHierarchy;
			selfActive = value;
			if (before != activeInHierarchy) Engine.ActiveChanged(this, !before);
		}

		public bool CompareTag(string t) { return tag == t; }

		internal void Attach(Component c)
		{
			c.go = this;
			c.name = name;
			components.Add(c);
		}

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
		public Component AddComponent(Type type)
		{
			if (type == typeof(Transform)) return trans;
			if (type == typeof(RectTransform) || typeof(UI.Graphic).IsAssignableFrom(type) || typeof(UI.Selectable).IsAssignableFrom(type) || type == typeof(Canvas))
				UseRectTransform();
			if (type == typeof(RectTransform)) return trans;
			Component c = (Component)Activator.CreateInstance(type, true);
			Attach(c);
			if (activeInHierarchy && !Engine.cloning) Engine.Wake(c);
			return c;
		}

		void UseRectTransform()
		{
			if (trans is RectTransform) return;
			RectTransform r = new RectTransform();
			r.CopyFrom(trans);
			r.go = this; r.name = name;
			trans.ReplaceBy(r);
			components[components.IndexOf(trans)] = r;
			trans = r;
		}

		public T GetComponent<T>() { return (T)(object)GetComponent(typeof(T)); }
		public Component GetComponent(Type type) { return components.FirstOrDefault(c => type.IsInstanceOfType(c) && !c.destroyed); }
		public Component GetComponent(string type) { return components.FirstOrDefault(c => c.GetType().Name == type && !c.destroyed); }
		public T[] GetComponents<T>() { return components.Where(c => c is T && !c.destroyed).Cast<T>().ToArray(); }
		public T GetComponentInChildren<T>(bool includeInactive = false) { return GetComponentsInChildren<T>(includeInactive).FirstOrDefault(); }
		public T[] GetComponentsInChildren<T>(bool includeInactive = false)
		{
			List<T> found = new List<T>();
			Collect(this, includeInactive, found);
			return found.ToArray();
		}
		static void Collect<T>(GameObject g, bool inactive, List<T> found)
		{
			if (!inactive && !g.activeInHierarchy && !g.isAsset) return;
			if (g.isAsset && !inactive && !g.selfActive) return;
			found.AddRange(g.GetComponents<T>());
			foreach (Transform c in g.transform.children.ToArray()) Collect(c.gameObject, inactive, found);
		}
		public T GetComponentInParent<T>()
		{
			for (Transform t = trans; t != null; t = t.parent)
			{
				T c = t.gameObject.GetComponent<T>();
				if (c != null && !c.Equals(null)) return c;
			}
			return default(T);
		}

		/// <summary>
		/// The options argument is ignored and nothing is reported when no component has the
		/// method, unlike Unity, where RequireReceiver logs an error for a message nobody receives.
		/// </summary>
		public void SendMessage(string method, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
		{
			foreach (Component c in components.ToArray())
				if (c is MonoBehaviour m && !m.destroyed) Engine.Call(m, method, value);
		}
		public void SendMessage(string method, SendMessageOptions options) { SendMessage(method, null, options); }

		/// <summary>By name, or by a path of names such as "Parent/Child".</summary>
		public static GameObject Find(string name)
		{
			string[] path = name.Split('/');
			return Engine.Live().FirstOrDefault(g => g.activeInHierarchy && EndsWith(g.transform, path, path.Length - 1));
		}
		static bool EndsWith(Transform t, string[] path, int i) { return t != null && t.name == path[i] && (i == 0 || EndsWith(t.parent, path, i - 1)); }
		public static GameObject FindGameObjectWithTag(string tag) { return Engine.Live().FirstOrDefault(g => g.tag == tag && g.activeInHierarchy); }
		public static GameObject FindWithTag(string tag) { return FindGameObjectWithTag(tag); }
		public static GameObject[] FindGameObjectsWithTag(string tag) { return Engine.Live().Where(g => g.tag == tag && g.activeInHierarchy).ToArray(); }
	}

	public class Component : Object
	{
		internal GameObject go;
		public GameObject gameObject { get { return go; } }
		public Transform transform { get { return go.transform; } }
		public string tag { get { return go.tag; } set { go.tag = value; } }
		public override string name { get { return go == null ? base.name : go.name; } set { if (go == null) base.name = value; else go.name = value; } }
		public T GetComponent<T>() { return go.GetComponent<T>(); }
		public Component GetComponent(Type type) { return go.GetComponent(type); }
		public T[] GetComponents<T>() { return go.GetComponents<T>(); }
		public T GetComponentInChildren<T>(bool includeInactive = false) { return go.GetComponentInChildren<T>(includeInactive); }
		public T[] GetComponentsInChildren<T>(bool includeInactive = false) { return go.GetComponentsInChildren<T>(includeInactive); }
		public T GetComponentInParent<T>() { return go.GetComponentInParent<T>(); }
		public void SendMessage(string method, object value = null) { go.SendMessage(method, value); }
		public bool CompareTag(string t) { return go.tag == t; }
	}

	public class Behaviour : Component
	{
		bool isEnabled = true;
		public bool enabled
		{
			get { return isEnabled; }
			set
			{
				if (isEnabled == value) return;
				isEnabled = value;
				if (this is MonoBehaviour m && m.awoken && go.activeInHierarchy) Engine.Call(m, value ? "OnEnable" : "OnDisable", null);
			}
		}
		public bool isActiveAndEnabled { get { return isEnabled && go.activeInHierarchy; } }
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awoken, started;
		public Coroutine StartCoroutine(IEnumerator routine) { return Engine.StartRoutine(this, routine, null); }
		public Coroutine StartCoroutine(string method) { return Engine.StartRoutine(this, (IEnumerator)Engine.Call(this, method, null, false), method); }
		public void StopCoroutine(string method) { Engine.StopRoutines(r => r.owner == this && r.name == method); }
		public void StopCoroutine(IEnumerator routine) { Engine.StopRoutines(r => r.owner == this && r.stack.Contains(routine)); }
		public void StopCoroutine(Coroutine routine) { Engine.StopRoutines(r => r == routine); }
		public void StopAllCoroutines() { Engine.StopRoutines(r => r.owner == this); }
		public static void print(object message) { Debug.Log(message); }
	}

	public class Transform : Component, IEnumerable
	{
		internal Transform parentT;
		internal List<Transform> children = new List<Transform>();
		Vector3 localPos, localScl = Vector3.one;
		float localAngle;

		internal void CopyFrom(Transform o)
		{
			localPos = o.localPos; localScl = o.localScl; localAngle = o.localAngle;
		}
		internal void ReplaceBy(Transform r)
		{
			r.parentT = parentT;
			if (parentT != null) parentT.children[parentT.children.IndexOf(this)] = r;
			r.children = children;
			foreach (Transform c in children) c.parentT = r;
		}

		public Vector3 localPosition { get { return localPos; } set { localPos = value; } }
		public Vector3 localScale { get { return localScl; } set { localScl = value; } }
		/// <summary>
		/// Only the z angle is kept: any x or y part of a rotation set here is dropped, unlike
		/// Unity, which stores a full 3D rotation.
		/// </summary>
		public Quaternion localRotation { get { return Quaternion.Euler(0, 0, localAngle); } set { localAngle = value.eulerAngles.z; } }
		public Vector3 localEulerAngles { get { return new Vector3(0, 0, Quaternion.Norm(localAngle)); } set { localAngle = value.z; } }
		internal float WorldAngle { get { return (parentT == null ? 0 : parentT.WorldAngle) + localAngle; } }
		public Quaternion rotation { get { return Quaternion.Euler(0, 0, WorldAngle); } set { localAngle = value.eulerAngles.z - (parentT == null ? 0 : parentT.WorldAngle); } }
		public Vector3 eulerAngles { get { return new Vector3(0, 0, Quaternion.Norm(WorldAngle)); } set { rotation = Quaternion.Euler(value); } }
		public Vector3 lossyScale
		{
			get
			{
				Vector3 p = parentT == null ? Vector3.one : parentT.lossyScale;
				return new Vector3(p.x * localScl.x, p.y * localScl.y, p.z * localScl.z);
			}
		}
		public Vector3 position
		{
			get { return parentT == null ? localPos : parentT.TransformPoint(localPos); }
			set { localPos = parentT == null ? value : parentT.InverseTransformPoint(value); }
		}
		public Vector3 TransformPoint(Vector3 p)
		{
			Vector3 s = lossyScale;
			return position + Quaternion.Euler(0, 0, WorldAngle) * new Vector3(p.x * s.x, p.y * s.y, p.z * s.z);
		}
		public Vector3 InverseTransformPoint(Vector3 p)
		{
			Vector3 s = lossyScale;
			Vector3 d = Quaternion.Euler(0, 0, -WorldAngle) * (p - position);
			return new Vector3(s.x == 0 ? 0 : d.x / s.x, s.y == 0 ? 0 : d.y / s.y, s.z == 0 ? 0 : d.z / s.z);
		}
		public Vector3 right { get { return rotation * Vector3.right; } }
		public Vector3 up { get { return rotation * Vector3.up; } }

		public Transform parent { get { return parentT; } set { SetParent(value); } }
		public Transform root { get { return parentT == null ? this : parentT.root; } }
		public int childCount { get { return children.Count; } }
		public Transform GetChild(int i) { return children[i]; }
		public void SetParent(Transform p) { SetParent(p, true); }
		public void SetParent(Transform p, bool worldPositionStays)
		{
			bool before = go.activeInHierarchy;
			Vector3 pos = position, scl = lossyScale;
			float angle = WorldAngle;
			if (parentT != null) parentT.children.Remove(this);
			parentT = p;
			if (p != null) p.children.Add(this);
			if (worldPositionStays)
			{
				position = pos;
				localAngle = angle - (p == null ? 0 : p.WorldAngle);
				Vector3 ps = p == null ? Vector3.one : p.lossyScale;
				localScl = new Vector3(ps.x == 0 ? 0 : scl.x / ps.x, ps.y == 0 ? 0 : scl.y / ps.y, ps.z == 0 ? 0 : scl.z / ps.z);
			}
			if (before != go.activeInHierarchy) Engine.ActiveChanged(go, !before);
		}
		public Transform Find(string path)
		{
			Transform t = this;
			foreach (string part in path.Split('/'))
			{
				t = t.children.FirstOrDefault(c => c.go.name == part && !c.destroyed);
				if (t == null) return null;
			}
			return t;
		}
		public Transform FindChild(string path) { return Find(path); }
		internal bool IsUnder(Transform t) { return this == t || parentT != null && parentT.IsUnder(t); }
		public IEnumerator GetEnumerator() { return children.ToList().GetEnumerator(); }

		public void Translate(Vector3 v) { position = position + rotation * v; }
		public void Translate(float x, float y, float z) { Translate(new Vector3(x, y, z)); }
		public void Rotate(Vector3 euler) { localAngle += euler.z; }
		public void Rotate(float x, float y, float z) { localAngle += z; }
	}

	public class RectTransform : Transform
	{
		Vector2 size;
		public Vector2 anchoredPosition { get { return localPosition; } set { localPosition = new Vector3(value.x, value.y, localPosition.z); } }
		public Vector2 sizeDelta { get { return size; } set { size = value; } }
		/// <summary>
		/// Treats sizeDelta as the whole size around a centred pivot, unlike Unity, where the rect
		/// also depends on the anchors and the pivot.
		/// </summary>
		public Rect rect { get { return new Rect(-size.x / 2, -size.y / 2, size.x, size.y); } }
	}

	public class YieldInstruction { }
	public sealed class WaitForSeconds : YieldInstruction
	{
		internal float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}
	public sealed class WaitForEndOfFrame : YieldInstruction { }
	public sealed class WaitUntil : YieldInstruction
	{
		internal Func<bool> predicate;
		public WaitUntil(Func<bool> predicate) { this.predicate = predicate; }
	}
	public class AsyncOperation : YieldInstruction
	{
		/// <summary>
		/// Every operation counts as finished at once with progress 1, unlike Unity, where loading
		/// runs over later frames.
		/// </summary>
		public bool isDone { get { return true; } }
		public float progress { get { return 1f; } }
	}
	public class ResourceRequest : AsyncOperation
	{
		internal Object loaded;
		public Object asset { get { return loaded; } }
	}
	public sealed class Coroutine : YieldInstruction
	{
		internal MonoBehaviour owner;
		internal Stack<IEnumerator> stack = new Stack<IEnumerator>();
		internal string name;
		internal object wait;
		internal float resumeAt;
		internal int waitFrame;
		internal bool done;
	}

	/// <summary>
	/// The host's loop (stand-in only; no game script calls it): Frame runs one frame of
	/// Start, FixedUpdate, Update, coroutines, LateUpdate, destruction and scene loading.
	/// </summary>
	public static class Engine
	{
		static List<GameObject> objects = new List<GameObject>();
		static List<Coroutine> routines = new List<Coroutine>();
		static List<KeyValuePair<Object, float>> toDestroy = new List<KeyValuePair<Object, float>>();
		static Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();
		static int sceneToLoad = -1;
		internal static bool cloning;
		internal static int frame;

		/// <summary>Builds the scene with the given build index (the host's scene builder).</summary>
		public static Action<int> BuildScene;
		public static int LoadedScene { get; private set; }

		internal static void Register(GameObject g) { g.createdFrame = frame; objects.Add(g); }
		internal static IEnumerable<GameObject> Live() { return objects.Where(g => !g.destroyed && !g.isAsset).ToList(); }

		/// <summary>Clears every object, save, timer and remembered call for the next run.</summary>
		public static void Reset()
		{
			foreach (GameObject g in objects) { g.destroyed = true; foreach (Component c in g.components) c.destroyed = true; }
			objects.Clear(); routines.Clear(); toDestroy.Clear();
			sceneToLoad = -1; frame = 0; LoadedScene = 0; BuildScene = null;
			Time.Reset(); PlayerPrefs.DeleteAll(); Resources.cache.Clear(); Random.InitState(0);
			Physics2D.Reset(); Application.Reset(); Handheld.played = null; Social.Reset(); GUILayout.Reset();
			Purchasing.UnityPurchasing.Reset(); Advertisements.Advertisement.Reset();
			Facebook.Unity.FB.Reset(); GooglePlayGames.PlayGamesPlatform.Reset();
		}

		public static void Frame(float dt = 1f / 60f)
		{
			frame++;
			Time.Advance(dt);
			List<MonoBehaviour> list = Behaviours();
			foreach (MonoBehaviour m in list)
				if (!m.started && Runs(m) && !Doomed(m)) { m.started = true; Call(m, "Start", null); }
			// FixedUpdate runs once per frame with that frame's delta, unlike Unity, which runs it
			// zero or more times per frame on a fixed timestep.
			if (Time.timeScale > 0) foreach (MonoBehaviour m in list) if (m.started && Runs(m)) Call(m, "FixedUpdate", null);
			foreach (MonoBehaviour m in list) if (m.started && Runs(m)) Call(m, "Update", null);
			RunRoutines(false);
			foreach (MonoBehaviour m in list) if (m.started && Runs(m)) Call(m, "LateUpdate", null);
			foreach (MonoBehaviour m in list) if (m.started && Runs(m)) Call(m, "OnGUI", null);
			RunRoutines(true);
			foreach (var d in toDestroy.Where(d => d.Value <= Time.time).ToList()) { toDestroy.Remove(d); DestroyNow(d.Key); }
			if (sceneToLoad >= 0)
			{
				int index = sceneToLoad;
				sceneToLoad = -1;
				foreach (GameObject g in Live().Where(g => g.transform.parent == null && !g.keepOnLoad)) DestroyNow(g);
				LoadedScene = index;
				BuildScene?.Invoke(index);
			}
		}
		public static void Frames(int count, float dt = 1f / 60f) { for (int i = 0; i < count; i++) Frame(dt); }
		public static void Seconds(float seconds, float dt = 1f / 60f) { float end = Time.realtimeSinceStartup + seconds - dt / 2; while (Time.realtimeSinceStartup < end) Frame(dt); }

		static bool Runs(MonoBehaviour m) { return !m.destroyed && m.enabled && m.awoken && m.go.activeInHierarchy; }
		/// <summary>Destroyed (it or an object above it) before its first frame, as in Awake: it gets no Start.</summary>
		static bool Doomed(MonoBehaviour m)
		{
			return toDestroy.Any(d => d.Value <= Time.time && (d.Key == m || d.Key is GameObject g && m.transform.IsUnder(g.transform)));
		}
		static List<MonoBehaviour> Behaviours()
		{
			return objects.Where(g => !g.destroyed && !g.isAsset).SelectMany(g => g.components).OfType<MonoBehaviour>().ToList();
		}

		internal static void LoadScene(int index) { sceneToLoad = index; }

		/// <summary>
		/// Builds a scene as Unity loads one: the objects and their fields first, then Awake and
		/// OnEnable on every active object, in the order they were made.
		/// </summary>
		public static void Load(Action build)
		{
			int first = objects.Count;
			cloning = true;
			try { build(); }
			finally { cloning = false; }
			foreach (GameObject g in objects.Skip(first).ToList())
				if (!g.destroyed && !g.isAsset && g.activeInHierarchy)
					foreach (Component c in g.components.ToList()) if (!c.destroyed) Wake(c);
		}

		internal static object Call(MonoBehaviour m, string name, object arg, bool startRoutine = true)
		{
			MethodInfo mi = Method(m.GetType(), name);
			if (mi == null) return null;
			ParameterInfo[] ps = mi.GetParameters();
			object[] args = ps.Length == 0 ? null : new object[] { arg ?? (ps[0].ParameterType.IsValueType ? Activator.CreateInstance(ps[0].ParameterType) : null) };
			object result;
			try { result = mi.Invoke(m, args); }
			catch (TargetInvocationException e) { System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(e.InnerException).Throw(); throw; }
			if (startRoutine && result is IEnumerator e2) StartRoutine(m, e2, null);
			return result;
		}
		static MethodInfo Method(Type type, string name)
		{
			string key = type.FullName + ":" + name;
			if (methods.TryGetValue(key, out MethodInfo mi)) return mi;
			for (Type t = type; t != null && mi == null && t != typeof(MonoBehaviour); t = t.BaseType)
				mi = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
					.Where(x => x.Name == name && x.GetParameters().Length <= 1).OrderBy(x => x.GetParameters().Length).FirstOrDefault();
			return methods[key] = mi;
		}

		internal static void Wake(Component c)
		{
			if (!(c is MonoBehaviour m) || m.awoken) return;
			m.awoken = true;
			Call(m, "Awake", null);
			if (!m.destroyed && m.enabled && m.go.activeInHierarchy) Call(m, "OnEnable", null);
		}
		internal static void ActiveChanged(GameObject g, bool nowActive)
		{
			if (g.isAsset) return;
			List<GameObject> tree = new List<GameObject>();
			Subtree(g, tree);
			foreach (GameObject o in tree)
			{
				if (!nowActive) StopRoutines(r => r.owner.go == o);
				foreach (MonoBehaviour m in o.components.OfType<MonoBehaviour>().ToList())
				{
					if (m.destroyed) continue;
					if (nowActive) { if (!m.awoken) Wake(m); else if (m.enabled) Call(m, "OnEnable", null); }
					else if (m.awoken && m.enabled) Call(m, "OnDisable", null);
				}
			}
		}
		static void Subtree(GameObject g, List<GameObject> into)
		{
			into.Add(g);
			foreach (Transform c in g.transform.children.ToList()) if (c.gameObject.selfActive) Subtree(c.gameObject, into);
		}

		internal static void ScheduleDestroy(Object o, float t)
		{
			if (o is null) return;
			toDestroy.Add(new KeyValuePair<Object, float>(o, Time.time + t));
		}
		internal static void DestroyNow(Object o)
		{
			if (o is null || o.destroyed) return;
			if (o is GameObject g)
			{
				foreach (Transform c in g.transform.children.ToList()) DestroyNow(c.gameObject);
				foreach (Component c in g.components.ToList()) DestroyNow(c);
				g.destroyed = true;
				g.transform.parentT?.children.Remove(g.transform);
				objects.Remove(g);
			}
			else if (o is Component c)
			{
				if (c is MonoBehaviour m)
				{
					StopRoutines(r => r.owner == m);
					if (m.awoken && m.enabled && m.go.activeInHierarchy) Call(m, "OnDisable", null);
					if (m.awoken) Call(m, "OnDestroy", null);
				}
				c.destroyed = true;
			}
			else o.destroyed = true;
		}

		internal static Coroutine StartRoutine(MonoBehaviour owner, IEnumerator routine, string name)
		{
			Coroutine r = new Coroutine { owner = owner, name = name };
			if (routine == null) { r.done = true; return r; }
			r.stack.Push(routine);
			routines.Add(r);
			Step(r);
			return r;
		}
		internal static void StopRoutines(Func<Coroutine, bool> which)
		{
			foreach (Coroutine r in routines.Where(which).ToList()) { r.done = true; routines.Remove(r); }
		}
		static void RunRoutines(bool endOfFrame)
		{
			foreach (Coroutine r in routines.ToList())
			{
				if (r.done || (r.wait is WaitForEndOfFrame) != endOfFrame) continue;
				if (Ready(r)) Step(r);
			}
		}
		static bool Ready(Coroutine r)
		{
			switch (r.wait)
			{
				case WaitForSeconds _: return Time.time >= r.resumeAt;
				case WaitUntil w: return w.predicate();
				case Coroutine c: return c.done;
				default: return frame > r.waitFrame;
			}
		}
		static void Step(Coroutine r)
		{
			while (!r.done)
			{
				IEnumerator top = r.stack.Peek();
				if (!top.MoveNext())
				{
					r.stack.Pop();
					if (r.stack.Count == 0) { r.done = true; routines.Remove(r); }
					continue;
				}
				if (r.done) return;
				object y = top.Current;
				if (y is IEnumerator nested) { r.stack.Push(nested); continue; }
				r.wait = y;
				r.waitFrame = frame;
				if (y is WaitForSeconds s) r.resumeAt = Time.time + s.seconds;
				if (y is WaitUntil w && w.predicate()) continue;
				return;
			}
		}

		internal static Object Clone(Object original)
		{
			GameObject src = original as GameObject ?? ((Component)original).gameObject;
			Dictionary<object, object> map = new Dictionary<object, object>();
			cloning = true;
			GameObject copy;
			try
			{
				copy = CloneTree(src, null, map);
				copy.name = src.name + "(Clone)";
				foreach (var pair in map.ToList())
					if (pair.Key is Component c && !(c is Transform)) CopyFields(c, (Component)pair.Value, map);
			}
			finally { cloning = false; }
			if (copy.activeInHierarchy) ActiveChanged(copy, true);
			return original is GameObject ? copy : (Object)map[original];
		}
		static GameObject CloneTree(GameObject src, Transform parent, Dictionary<object, object> map)
		{
			GameObject g = new GameObject(src.name) { tag = src.tag, layer = src.layer, selfActive = src.selfActive };
			map[src] = g;
			if (src.transform is RectTransform sr)
			{
				g.AddComponent<RectTransform>();
				((RectTransform)g.transform).sizeDelta = sr.sizeDelta;
			}
			g.transform.CopyFrom(src.transform);
			if (parent != null) { g.transform.parentT = parent; parent.children.Add(g.transform); }
			map[src.transform] = g.transform;
			foreach (Component c in src.components)
				if (!(c is Transform) && !c.destroyed) map[c] = g.AddComponent(c.GetType());
			foreach (Transform child in src.transform.children) CloneTree(child.gameObject, g.transform, map);
			return g;
		}
		static void CopyFields(Component from, Component to, Dictionary<object, object> map)
		{
			bool engine = from.GetType().Assembly == typeof(Engine).Assembly;
			for (Type t = from.GetType(); t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (!engine && !f.IsPublic && f.GetCustomAttribute<SerializeField>() == null) continue;
					if (!engine && !Serialized(f.FieldType)) continue;
					f.SetValue(to, Remap(f.GetValue(from), map));
				}
		}
		static bool Serialized(Type t)
		{
			if (t.IsArray) return Serialized(t.GetElementType());
			if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) return Serialized(t.GetGenericArguments()[0]);
			return t.IsPrimitive || t.IsEnum || t == typeof(string) || t.IsValueType || typeof(Object).IsAssignableFrom(t);
		}
		static object Remap(object v, Dictionary<object, object> map)
		{
			if (v is Object o && map.TryGetValue(o, out object c)) return c;
			if (v is Events.UnityEvent ev)
			{
				Events.UnityEvent n = (Events.UnityEvent)Activator.CreateInstance(v.GetType());
				foreach (var p in ev.persistent) n.persistent.Add(new KeyValuePair<Object, string>((Object)Remap(p.Key, map), p.Value));
				return n;
			}
			if (v is Array a)
			{
				Array n = Array.CreateInstance(a.GetType().GetElementType(), a.Length);
				for (int i = 0; i < a.Length; i++) n.SetValue(Remap(a.GetValue(i), map), i);
				return n;
			}
			if (v is IList l && v.GetType().IsGenericType)
			{
				IList n = (IList)Activator.CreateInstance(v.GetType());
				foreach (object e in l) n.Add(Remap(e, map));
				return n;
			}
			return v;
		}
	}

	[AttributeUsage(AttributeTargets.Field)] public sealed class SerializeField : Attribute { }

	public static class Time
	{
		public static float time { get; private set; }
		public static float deltaTime { get; private set; }
		public static float unscaledDeltaTime { get; private set; }
		public static float realtimeSinceStartup { get; private set; }
		/// <summary>
		/// Returns the frame's delta and ignores the setter, unlike Unity, where the fixed timestep
		/// is its own value (0.02 by default) and can be set.
		/// </summary>
		public static float fixedDeltaTime { get { return deltaTime; } set { } }
		public static float timeScale = 1f;
		public static int frameCount { get { return Engine.frame; } }
		internal static void Advance(float dt)
		{
			unscaledDeltaTime = dt;
			deltaTime = dt * timeScale;
			time += deltaTime;
			realtimeSinceStartup += dt;
		}
		internal static void Reset() { time = deltaTime = unscaledDeltaTime = realtimeSinceStartup = 0; timeScale = 1f; }
	}

	public static class Random
	{
		/// <summary>
		/// Seeded with 0, so every run draws the same numbers, unlike Unity, which seeds its
		/// generator differently at each start.
		/// </summary>
		static System.Random rng = new System.Random(0);
		public static void InitState(int seed) { rng = new System.Random(seed); }
		public static int Range(int min, int max) { return max <= min ? min : rng.Next(min, max); }
		public static float Range(float min, float max) { return min + (float)rng.NextDouble() * (max - min); }
		public static float value { get { return (float)rng.NextDouble(); } }
	}

	public static class Mathf
	{
		public const float PI = (float)Math.PI;
		public static float Abs(float f) { return Math.Abs(f); }
		public static int Abs(int i) { return Math.Abs(i); }
		public static float Min(float a, float b) { return Math.Min(a, b); }
		public static float Min(params float[] values) { return values.Min(); }
		public static int Min(int a, int b) { return Math.Min(a, b); }
		public static float Max(float a, float b) { return Math.Max(a, b); }
		public static int Max(int a, int b) { return Math.Max(a, b); }
		public static float Clamp(float v, float a, float b) { return v < a ? a : v > b ? b : v; }
		public static int Clamp(int v, int a, int b) { return v < a ? a : v > b ? b : v; }
		public static float Clamp01(float v) { return Clamp(v, 0f, 1f); }
		public static float Lerp(float a, float b, float t) { return a + (b - a) * Clamp01(t); }
		/// <summary>Equal but for float rounding: within a millionth of the larger magnitude.</summary>
		public static bool Approximately(float a, float b) { return Abs(a - b) <= 1e-6f * Max(1f, Max(Abs(a), Abs(b))); }
		public static float Sin(float f) { return (float)Math.Sin(f); }
		public static float Cos(float f) { return (float)Math.Cos(f); }
		public static float Sign(float f) { return f >= 0 ? 1f : -1f; }
		public static int RoundToInt(float f) { return (int)Math.Round(f); }
		public static int FloorToInt(float f) { return (int)Math.Floor(f); }
		public static float Round(float f) { return (float)Math.Round(f); }
		public static float Sqrt(float f) { return (float)Math.Sqrt(f); }
	}

	public struct Vector2
	{
		public float x, y;
		public Vector2(float x, float y) { this.x = x; this.y = y; }
		public static Vector2 zero { get { return new Vector2(0, 0); } }
		public static Vector2 one { get { return new Vector2(1, 1); } }
		public float magnitude { get { return (float)Math.Sqrt(x * x + y * y); } }
		public static Vector2 operator +(Vector2 a, Vector2 b) { return new Vector2(a.x + b.x, a.y + b.y); }
		public static Vector2 operator -(Vector2 a, Vector2 b) { return new Vector2(a.x - b.x, a.y - b.y); }
		public static Vector2 operator *(Vector2 a, float d) { return new Vector2(a.x * d, a.y * d); }
		public static Vector2 operator /(Vector2 a, float d) { return new Vector2(a.x / d, a.y / d); }
		public static bool operator ==(Vector2 a, Vector2 b) { return (a - b).magnitude < 1e-5f; }
		public static bool operator !=(Vector2 a, Vector2 b) { return !(a == b); }
		public override bool Equals(object o) { return o is Vector2 v && this == v; }
		public override int GetHashCode() { return x.GetHashCode() ^ y.GetHashCode(); }
		public static implicit operator Vector3(Vector2 v) { return new Vector3(v.x, v.y, 0); }
		public static implicit operator Vector2(Vector3 v) { return new Vector2(v.x, v.y); }
		public static Vector2 Lerp(Vector2 a, Vector2 b, float t) { t = Mathf.Clamp01(t); return a + (b - a) * t; }
		public static float Distance(Vector2 a, Vector2 b) { return (a - b).magnitude; }
		public override string ToString() { return "(" + x.ToString("F1") + ", " + y.ToString("F1") + ")"; }
	}

	public struct Vector3
	{
		public float x, y, z;
		public Vector3(float x, float y, float z = 0) { this.x = x; this.y = y; this.z = z; }
		public static Vector3 zero { get { return new Vector3(0, 0, 0); } }
		public static Vector3 one { get { return new Vector3(1, 1, 1); } }
		public static Vector3 up { get { return new Vector3(0, 1, 0); } }
		public static Vector3 right { get { return new Vector3(1, 0, 0); } }
		public float magnitude { get { return (float)Math.Sqrt(x * x + y * y + z * z); } }
		public Vector3 normalized { get { float m = magnitude; return m > 1e-5f ? this / m : zero; } }
		public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
		public static Vector3 operator -(Vector3 a) { return new Vector3(-a.x, -a.y, -a.z); }
		public static Vector3 operator *(Vector3 a, float d) { return new Vector3(a.x * d, a.y * d, a.z * d); }
		public static Vector3 operator *(float d, Vector3 a) { return a * d; }
		public static Vector3 operator /(Vector3 a, float d) { return new Vector3(a.x / d, a.y / d, a.z / d); }
		public static bool operator ==(Vector3 a, Vector3 b) { return (a - b).magnitude < 1e-5f; }
		public static bool operator !=(Vector3 a, Vector3 b) { return !(a == b); }
		public override bool Equals(object o) { return o is Vector3 v && this == v; }
		public override int GetHashCode() { return x.GetHashCode() ^ y.GetHashCode() ^ z.GetHashCode(); }
		public static Vector3 Lerp(Vector3 a, Vector3 b, float t) { t = Mathf.Clamp01(t); return a + (b - a) * t; }
		public static Vector3 MoveTowards(Vector3 a, Vector3 b, float d) { Vector3 v = b - a; float m = v.magnitude; return m <= d || m == 0 ? b : a + v / m * d; }
		public static float Distance(Vector3 a, Vector3 b) { return (a - b).magnitude; }
		public override string ToString() { return "(" + x.ToString("F1") + ", " + y.ToString("F1") + ", " + z.ToString("F1") + ")"; }
	}

	/// <summary>Rotations about z only, as the 2D game uses them.</summary>
	public struct Quaternion
	{
		public float x, y, z, w;
		public Quaternion(float x, float y, float z, float w) { this.x = x; this.y = y; this.z = z; this.w = w; }
		public static Quaternion identity { get { return new Quaternion(0, 0, 0, 1); } }
		/// <summary>
		/// Builds a turn about z alone: ex and ey are ignored, unlike Unity, which combines all
		/// three angles.
		/// </summary>
		public static Quaternion Euler(float ex, float ey, float ez)
		{
			double h = ez * Math.PI / 360.0;
			return new Quaternion(0, 0, (float)Math.Sin(h), (float)Math.Cos(h));
		}
		public static Quaternion Euler(Vector3 e) { return Euler(e.x, e.y, e.z); }
		public Vector3 eulerAngles { get { return new Vector3(0, 0, Norm((float)(Math.Atan2(z, w) * 360.0 / Math.PI))); } }
		internal static float Norm(float a) { a %= 360f; if (a < 0) a += 360f; if (a > 359.999f) a = 0; return a; }
		public static Vector3 operator *(Quaternion q, Vector3 v)
		{
			double a = q.eulerAngles.z * Math.PI / 180.0, c = Math.Cos(a), s = Math.Sin(a);
			return new Vector3((float)(v.x * c - v.y * s), (float)(v.x * s + v.y * c), v.z);
		}
		/// <summary>
		/// Adds the two z angles, which gives Unity's result only for rotations that are purely
		/// about z.
		/// </summary>
		public static Quaternion operator *(Quaternion a, Quaternion b) { return Euler(0, 0, a.eulerAngles.z + b.eulerAngles.z); }
	}

	public struct Color
	{
		public float r, g, b, a;
		public Color(float r, float g, float b, float a = 1f) { this.r = r; this.g = g; this.b = b; this.a = a; }
		public float grayscale { get { return 0.299f * r + 0.587f * g + 0.114f * b; } }
		public static Color white { get { return new Color(1, 1, 1, 1); } }
		public static Color yellow { get { return new Color(1, 0.92f, 0.016f, 1); } }
		public static Color black { get { return new Color(0, 0, 0, 1); } }
		public static Color clear { get { return new Color(0, 0, 0, 0); } }
		public static Color operator +(Color x, Color y) { return new Color(x.r + y.r, x.g + y.g, x.b + y.b, x.a + y.a); }
		public static Color operator -(Color x, Color y) { return new Color(x.r - y.r, x.g - y.g, x.b - y.b, x.a - y.a); }
		public static bool operator ==(Color x, Color y) { return x.r == y.r && x.g == y.g && x.b == y.b && x.a == y.a; }
		public static bool operator !=(Color x, Color y) { return !(x == y); }
		public override bool Equals(object o) { return o is Color c && this == c; }
		public override int GetHashCode() { return r.GetHashCode() ^ a.GetHashCode(); }
		/// <summary>
		/// Prints the raw float values, unlike Unity, which formats each channel with three
		/// decimals.
		/// </summary>
		public override string ToString() { return "RGBA(" + r + ", " + g + ", " + b + ", " + a + ")"; }
	}

	public struct Rect
	{
		public float x, y, width, height;
		public Rect(float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }
	}

	public static class Debug
	{
		public static void Log(object message) { Console.WriteLine(message); }
		public static void LogError(object message) { Console.WriteLine(message); }
		public static void LogWarning(object message) { Console.WriteLine(message); }
	}

	/// <summary>Saved values, kept in memory for the run.</summary>
	public static class PlayerPrefs
	{
		static Dictionary<string, object> values = new Dictionary<string, object>();
		public static int GetInt(string key, int defaultValue = 0) { return values.TryGetValue(key, out object v) && v is int i ? i : defaultValue; }
		public static void SetInt(string key, int value) { values[key] = value; }
		public static float GetFloat(string key, float defaultValue = 0) { return values.TryGetValue(key, out object v) && v is float f ? f : defaultValue; }
		public static void SetFloat(string key, float value) { values[key] = value; }
		public static string GetString(string key, string defaultValue = "") { return values.TryGetValue(key, out object v) && v is string s ? s : defaultValue; }
		public static void SetString(string key, string value) { values[key] = value; }
		public static bool HasKey(string key) { return values.ContainsKey(key); }
		public static void DeleteKey(string key) { values.Remove(key); }
		public static void DeleteAll() { values.Clear(); }
		/// <summary>
		/// Does nothing: values live only in memory and are lost when the process ends, unlike
		/// Unity, which writes them to disk.
		/// </summary>
		public static void Save() { }
	}

	public class TextAsset : Object
	{
		public string text { get; internal set; }
	}

	/// <summary>
	/// Reads Resources/ beside the build: *.prefab (the plain prefab format), *.txt and *.json.
	/// Art is missing: GFX/ and SFX/ paths and typed art loads give blank placeholders.
	/// </summary>
	public static class Resources
	{
		internal static Dictionary<string, Object> cache = new Dictionary<string, Object>();
		public static string Root = Path.Combine(AppContext.BaseDirectory, "Resources");

		public static Object Load(string path) { return Load(path, typeof(Object)); }
		public static T Load<T>(string path) where T : Object { return Load(path, typeof(T)) as T; }
		public static Object Load(string path, Type type)
		{
			string key = path + "|" + type.Name;
			if (cache.TryGetValue(key, out Object o) && o) return o;
			string file = Path.Combine(Root, path);
			if (File.Exists(file + ".prefab")) o = PrefabLoader.Load(file + ".prefab", path);
			else if (File.Exists(file + ".txt")) o = new TextAsset { name = Path.GetFileName(path), text = File.ReadAllText(file + ".txt") };
			else if (File.Exists(file + ".json")) o = new TextAsset { name = Path.GetFileName(path), text = File.ReadAllText(file + ".json") };
			else o = Placeholder(path, type);
			if (o != null && !type.IsInstanceOfType(o)) o = null;
			if (o != null) cache[key] = o;
			return o;
		}
		static Object Placeholder(string path, Type type)
		{
			string name = Path.GetFileName(path);
			if (type == typeof(Sprite)) return Sprite.Create(new Texture2D(512, 512) { name = name }, new Rect(0, 0, 512, 512), new Vector2(0.5f, 0.5f));
			if (type == typeof(Material)) return new Material { name = name };
			if (type == typeof(AudioClip) || (type == typeof(Object) && path.StartsWith("SFX/"))) return new AudioClip { name = name };
			if (type == typeof(Texture2D) || (type == typeof(Object) && path.StartsWith("GFX/"))) return new Texture2D(512, 512) { name = name };
			return null;
		}
		/// <summary>
		/// Loads synchronously before returning, unlike Unity, which loads over later frames.
		/// </summary>
		public static ResourceRequest LoadAsync(string path) { return new ResourceRequest { loaded = Load(path) }; }
	}

	/// <summary>
	/// Reads the plain prefab files: one object a line, children indented under their parent
	/// ("name [tag=T] [layer=N] [inactive] Component...", "_" for a space), and "Component.field = value" lines for
	/// the object above (numbers, true/false, text, res:Path, ref:Child/Path; lists with commas).
	/// </summary>
	static class PrefabLoader
	{
		/// <summary>In names "_" stands for a space and "__" for an underscore.</summary>
		static string Name(string s) { return s.Replace("__", "\u0001").Replace('_', ' ').Replace('\u0001', '_'); }

		internal static GameObject Load(string file, string path)
		{
			List<KeyValuePair<int, GameObject>> stack = new List<KeyValuePair<int, GameObject>>();
			List<Action> fields = new List<Action>();
			GameObject root = null, last = null;
			foreach (string raw in File.ReadAllLines(file))
			{
				string line = raw.Trim();
				if (line.Length == 0 || line.StartsWith("#")) continue;
				int depth = raw.Length - raw.TrimStart().Length;
				int eq = line.IndexOf(" = ");
				if (eq > 0)
				{
					GameObject owner = last;
					string[] target = line.Substring(0, eq).Split('.');
					string value = line.Substring(eq + 3);
					fields.Add(() => SetField(owner, target[0], target[1], value, root));
					continue;
				}
				string[] words = line.Split(' ');
				GameObject g = new GameObject(Name(words[0])) { isAsset = true };
				foreach (string w in words.Skip(1))
				{
					if (w.StartsWith("tag=")) g.tag = w.Substring(4);
					else if (w.StartsWith("layer=")) g.layer = int.Parse(w.Substring(6));
					else if (w == "inactive") g.selfActive = false;
					else g.AddComponent(FindType(w));
				}
				while (stack.Count > 0 && stack[stack.Count - 1].Key >= depth) stack.RemoveAt(stack.Count - 1);
				if (stack.Count > 0) { Transform p = stack[stack.Count - 1].Value.transform; g.transform.parentT = p; p.children.Add(g.transform); }
				else root = g;
				stack.Add(new KeyValuePair<int, GameObject>(depth, g));
				last = g;
			}
			foreach (Action a in fields) a();
			root.name = Path.GetFileName(path);
			return root;
		}

		internal static Type FindType(string name)
		{
			Type t = AppDomain.CurrentDomain.GetAssemblies().Select(a => a.GetTypes().FirstOrDefault(x => x.Name == name && typeof(Component).IsAssignableFrom(x))).FirstOrDefault(x => x != null);
			if (t == null) throw new Exception("prefab component not found: " + name);
			return t;
		}

		static void SetField(GameObject g, string component, string field, string value, GameObject root)
		{
			Component c = g.GetComponent(FindType(component));
			MemberInfo m = (MemberInfo)c.GetType().GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
				?? c.GetType().GetProperty(field);
			Type type = m is FieldInfo f ? f.FieldType : ((PropertyInfo)m).PropertyType;
			object v;
			if (type.IsArray || (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>)))
			{
				Type e = type.IsArray ? type.GetElementType() : type.GetGenericArguments()[0];
				string[] parts = value.Length == 0 ? new string[0] : value.Split(',');
				Array a = Array.CreateInstance(e, parts.Length);
				for (int i = 0; i < parts.Length; i++) a.SetValue(Value(e, parts[i].Trim(), root), i);
				if (type.IsArray) v = a;
				else { IList l = (IList)Activator.CreateInstance(type); foreach (object o in a) l.Add(o); v = l; }
			}
			else v = Value(type, value, root);
			if (m is FieldInfo fi) fi.SetValue(c, v); else ((PropertyInfo)m).SetValue(c, v);
		}

		static object Value(Type type, string s, GameObject root)
		{
			if (s.StartsWith("res:")) return Resources.Load(s.Substring(4), type);
			if (s.StartsWith("call:"))
			{
				// call:Child/Path:Script.Method wires a prefab's button to a script's method.
				string[] p = s.Substring(5).Split(':');
				string[] m = p[1].Split('.');
				GameObject t = p[0].Length == 0 ? root : root.transform.Find(Name(p[0])).gameObject;
				Events.UnityEvent ev = (Events.UnityEvent)Activator.CreateInstance(type);
				ev.persistent.Add(new KeyValuePair<Object, string>(t.GetComponent(FindType(m[0])), m[1]));
				return ev;
			}
			if (s.StartsWith("ref:"))
			{
				GameObject o = s == "ref:" ? root : root.transform.Find(Name(s.Substring(4))).gameObject;
				return type == typeof(GameObject) ? (object)o : type == typeof(Transform) ? o.transform : o.GetComponent(type);
			}
			if (type == typeof(string)) return s;
			if (type == typeof(bool)) return s == "true";
			if (type.IsEnum) return Enum.Parse(type, s);
			if (type == typeof(Vector2) || type == typeof(Vector3) || type == typeof(Color))
			{
				float[] n = s.Split(' ').Select(p => float.Parse(p, System.Globalization.CultureInfo.InvariantCulture)).ToArray();
				if (type == typeof(Color)) return new Color(n[0], n[1], n[2], n.Length > 3 ? n[3] : 1f);
				return type == typeof(Vector2) ? (object)new Vector2(n[0], n[1]) : new Vector3(n[0], n[1], n.Length > 2 ? n[2] : 0);
			}
			return Convert.ChangeType(s, type, System.Globalization.CultureInfo.InvariantCulture);
		}
	}

	public enum RuntimePlatform { OSXEditor, OSXPlayer, WindowsPlayer, WindowsEditor, IPhonePlayer, Android, LinuxPlayer }

	public static class Application
	{
		public static RuntimePlatform platform = RuntimePlatform.Android;
		public static int targetFrameRate;
		/// <summary>The pages OpenURL opened (stand-in only).</summary>
		public static List<string> openedURLs = new List<string>();
		/// <summary>
		/// Only records the address; nothing is opened, unlike Unity, which opens it in the
		/// browser.
		/// </summary>
		public static void OpenURL(string url) { openedURLs.Add(url); }
		/// <summary>
		/// Does nothing, unlike a Unity player, which quits.
		/// </summary>
		public static void Quit() { }
		internal static void Reset() { platform = RuntimePlatform.Android; openedURLs.Clear(); }
	}

	public enum FullScreenMovieControlMode { Full, Minimal, CancelOnInput, Hidden }
	public enum FullScreenMovieScalingMode { None, AspectFit, AspectFill, Fill }
	public static class Handheld
	{
		/// <summary>The movie last played (stand-in only): no video plays.</summary>
		public static string played;
		public static bool PlayFullScreenMovie(string path) { return PlayFullScreenMovie(path, Color.black); }
		public static bool PlayFullScreenMovie(string path, Color bg, FullScreenMovieControlMode control = FullScreenMovieControlMode.Full, FullScreenMovieScalingMode scaling = FullScreenMovieScalingMode.AspectFit)
		{
			played = path;
			return true;
		}
	}

	public static class Screen
	{
		/// <summary>
		/// A fixed 480 by 800 here, unlike Unity, which reports the real screen and makes these
		/// read-only.
		/// </summary>
		public static int width = 480, height = 800;
	}

	public class Sprite : Object
	{
		public Texture2D texture { get; private set; }
		public Rect rect { get; private set; }
		public Sprite() { }
		public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot)
		{
			return new Sprite { texture = texture, rect = rect, name = texture == null ? "" : texture.name };
		}
	}

	public class Texture : Object
	{
		public int width { get; protected set; }
		public int height { get; protected set; }
	}

	public class Texture2D : Texture
	{
		Color[] pixels;
		public Texture2D(int width, int height)
		{
			this.width = width; this.height = height;
			pixels = new Color[width * height];
		}
		public Texture2D(int width, int height, TextureFormat format, bool mipmap) : this(width, height) { }
		public Color[] GetPixels(int x, int y, int w, int h)
		{
			if (x < 0 || y < 0 || x + w > width || y + h > height) throw new ArgumentException("Texture rectangle is out of bounds");
			Color[] block = new Color[w * h];
			for (int j = 0; j < h; j++) Array.Copy(pixels, (y + j) * width + x, block, j * w, w);
			return block;
		}
		public Color[] GetPixels() { return (Color[])pixels.Clone(); }
		public Color GetPixel(int x, int y) { return pixels[y * width + x]; }
		public void SetPixels(int x, int y, int w, int h, Color[] colors)
		{
			for (int j = 0; j < h; j++) Array.Copy(colors, j * w, pixels, (y + j) * width + x, w);
		}
		public void SetPixel(int x, int y, Color c) { pixels[y * width + x] = c; }
		/// <summary>Reads the screen: the renderer is not simulated, so the picture stays blank.</summary>
		public void ReadPixels(Rect source, int x, int y) { }
		/// <summary>
		/// Does nothing: there is no GPU copy to upload to.
		/// </summary>
		public void Apply() { }
		/// <summary>
		/// Returns zeroed bytes, one per pixel, rather than PNG data, unlike Unity, which returns
		/// an encoded image.
		/// </summary>
		public byte[] EncodeToPNG() { return new byte[pixels.Length]; }
	}
	public enum TextureFormat { RGB24, ARGB32, RGBA32 }

	public class Material : Object
	{
		public Color color = Color.white;
		public Material() { }
		public Material(Material source) { name = source.name; color = source.color; }
	}

	public class AudioClip : Object { }

	public class Renderer : Behaviour
	{
		public Material material;
		public int sortingOrder;
	}

	public class SpriteRenderer : Renderer
	{
		public Sprite sprite;
		public Color color = Color.white;
		public bool flipX, flipY;
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1f;
		public bool mute, loop, playOnAwake;
		/// <summary>The clips played, in order (stand-in only): no sound is made.</summary>
		public List<AudioClip> played { get { if (playAt >= 0 && Time.time >= playAt) { playAt = -1; Play(); } return clips; } }
		List<AudioClip> clips = new List<AudioClip>();
		float playAt = -1;
		public bool isPlaying { get; private set; }
		public void PlayOneShot(AudioClip c, float volumeScale = 1f) { clips.Add(c); }
		public void Play() { clips.Add(clip); isPlaying = true; }
		public void Stop() { isPlaying = false; }
		/// <summary>Plays once the delay has passed in game time.</summary>
		public void PlayDelayed(float delay) { playAt = Time.time + delay; }
	}

	public struct AnimatorStateInfo
	{
		internal string state;
		internal float start;
		public bool IsName(string name) { return state == name; }
		/// <summary>
		/// Seconds since Play, not divided by the state's length, unlike Unity. Because length is
		/// fixed at 1 here, the two agree only for a one-second state.
		/// </summary>
		public float normalizedTime { get { return Time.time - start; } }
		public float length { get { return 1f; } }
	}

	/// <summary>Play sets the state that GetCurrentAnimatorStateInfo reports; nothing is animated.</summary>
	public class Animator : Behaviour
	{
		public float speed = 1f;
		string state = "";
		float started;
		Dictionary<string, object> parameters = new Dictionary<string, object>();
		/// <summary>
		/// The layer and normalizedTime arguments are ignored, and the state always starts at the
		/// current time.
		/// </summary>
		public void Play(string stateName, int layer = -1, float normalizedTime = 0f) { state = stateName; started = Time.time; }
		public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layer) { return new AnimatorStateInfo { state = state, start = started }; }
		public void StopPlayback() { }
		public void SetBool(string name, bool v) { parameters[name] = v; }
		public bool GetBool(string name) { return parameters.TryGetValue(name, out object v) && (bool)v; }
		/// <summary>
		/// The trigger stays true until it is set again, unlike Unity, where a transition that uses
		/// it resets it.
		/// </summary>
		public void SetTrigger(string name) { parameters[name] = true; }
		public void SetInteger(string name, int v) { parameters[name] = v; }
		public void SetFloat(string name, float v) { parameters[name] = v; }
	}

	public class ParticleSystem : Component
	{
		public Color startColor = Color.white;
		public bool isPlaying { get; private set; }
		public void Play() { isPlaying = true; }
		public void Stop() { isPlaying = false; }
	}

	public class Camera : Behaviour
	{
		public Color backgroundColor;
		public float orthographicSize = 5f;
		/// <summary>Orthographic: the point's place on the screen, 0 to 1 across each axis.</summary>
		public Vector3 WorldToViewportPoint(Vector3 p)
		{
			Vector3 c = transform.position;
			return new Vector3(0.5f + (p.x - c.x) / (2 * orthographicSize * Screen.width / Screen.height), 0.5f + (p.y - c.y) / (2 * orthographicSize), p.z - c.z);
		}
		public static Camera main
		{
			get
			{
				GameObject g = GameObject.FindGameObjectsWithTag("MainCamera").FirstOrDefault(o => o.GetComponent<Camera>() != null);
				return g == null ? null : g.GetComponent<Camera>();
			}
		}
	}

	public class Canvas : Behaviour
	{
		public int sortingOrder;
	}

	public enum ForceMode2D { Force, Impulse }

	/// <summary>Holds its values: the host's part moves bodies and sends the contacts.</summary>
	public class Rigidbody2D : Component
	{
		public Vector2 velocity;
		public bool isKinematic;
		public float gravityScale = 1f, angularVelocity, mass = 1f;
		/// <summary>
		/// Both modes add force divided by mass straight to the velocity, as an impulse would,
		/// unlike Unity, where Force is spread over the fixed timestep and there is a physics step
		/// to apply it.
		/// </summary>
		public void AddForce(Vector2 force, ForceMode2D mode = ForceMode2D.Force) { velocity = velocity + force / mass; }
	}

	public class Collider2D : Behaviour
	{
		public bool isTrigger;
		public Vector2 offset;
	}
	public class BoxCollider2D : Collider2D
	{
		public Vector2 size = Vector2.one;
	}
	public class CircleCollider2D : Collider2D
	{
		public float radius = 0.5f;
	}

	/// <summary>A contact the host's physics sends with OnCollisionEnter2D / Stay2D.</summary>
	public class Collision2D
	{
		public Collider2D collider { get; private set; }
		public Collision2D(Collider2D other) { collider = other; }
		public GameObject gameObject { get { return collider.gameObject; } }
		public Transform transform { get { return collider.transform; } }
		public Rigidbody2D rigidbody { get { return collider.GetComponent<Rigidbody2D>(); } }
	}

	public static class Physics2D
	{
		public static Vector2 gravity = new Vector2(0, -9.81f);
		static HashSet<string> ignored = new HashSet<string>();
		public static void IgnoreLayerCollision(int a, int b, bool ignore = true)
		{
			string key = Math.Min(a, b) + ":" + Math.Max(a, b);
			if (ignore) ignored.Add(key); else ignored.Remove(key);
		}
		public static void IgnoreCollision(Collider2D a, Collider2D b, bool ignore = true)
		{
			// The key keeps the argument order, so (a, b) and (b, a) are separate entries, unlike
			// Unity, where ignoring a pair works either way round.
			string key = a.GetHashCode() + "/" + b.GetHashCode();
			if (ignore) ignored.Add(key); else ignored.Remove(key);
		}
		public static bool GetIgnoreCollision(Collider2D a, Collider2D b) { return ignored.Contains(a.GetHashCode() + "/" + b.GetHashCode()); }
		internal static void Reset() { ignored.Clear(); gravity = new Vector2(0, -9.81f); }
	}

	/// <summary>Google Play's leaderboard as Unity's Social API reaches it: remembers what was reported.</summary>
	public static class Social
	{
		/// <summary>The scores reported, per board (stand-in only).</summary>
		public static Dictionary<string, long> reported = new Dictionary<string, long>();
		public static void ReportScore(long score, string board, Action<bool> callback)
		{
			reported[board] = score;
			// The callback always reports success at once, unlike Unity, where it reports the
			// service's answer later.
			callback?.Invoke(true);
		}
		internal static void Reset() { reported.Clear(); }
	}
}
