// Stand-in for the Unity engine's player loop: object registry, scene loading by name, Awake/Start/
// Update/FixedUpdate/LateUpdate/OnGUI messages, SendMessage, Invoke, coroutines, Instantiate as a deep copy,
// and a plain physics step that sends trigger and collision messages from box-collider overlaps.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class EngineHost
	{
		private class Invocation { public MonoBehaviour target; public string method; public float due, repeat; }

		private static readonly List<GameObject> s_Objects = new List<GameObject>();
		private static readonly List<KeyValuePair<string, Action>> s_Scenes = new List<KeyValuePair<string, Action>>();
		private static readonly List<Invocation> s_Invokes = new List<Invocation>();
		private static readonly List<Coroutine> s_Coroutines = new List<Coroutine>();
		private static readonly List<MonoBehaviour> s_PendingAwake = new List<MonoBehaviour>();
		private static readonly Dictionary<string, MethodInfo> s_Methods = new Dictionary<string, MethodInfo>();
		private static HashSet<string> s_Contacts = new HashSet<string>();
		private static readonly Dictionary<string, Collider[]> s_ContactPairs = new Dictionary<string, Collider[]>();
		private static bool s_Loading;
		private static string s_PendingLoad;
		private static float s_FixedAccum;

		/// <summary>Every line printed for the host (the Android side, browser, speaker, vibrator).</summary>
		public static readonly List<string> Printed = new List<string>();
		/// <summary>Exceptions thrown by scripts; the loop logs them and goes on, as the engine does.</summary>
		public static readonly List<Exception> Errors = new List<Exception>();
		public static bool Echo = true;
		public static bool Verbose = true;
		public static string DataPath = ".";
		public static string ResourcesPath = Path.Combine(AppContext.BaseDirectory, "Resources");
		public const float FrameTime = 1f / 60f;

		public static IEnumerable<GameObject> Objects { get { return s_Objects.Where(o => !o.m_Destroyed).ToArray(); } }

		public static void Print(string line)
		{
			Printed.Add(line);
			if (Echo) Console.WriteLine(line);
		}

		/// <summary>Drops every object and timer and reads the prefs of the data folder; scenes stay registered.</summary>
		public static void Reset(string dataPath)
		{
			foreach (GameObject go in s_Objects.ToArray()) DestroyNow(go);
			s_Objects.Clear(); s_Invokes.Clear(); s_Coroutines.Clear(); s_PendingAwake.Clear();
			AudioListener.volume = 1f;
			s_Contacts.Clear(); s_ContactPairs.Clear(); Printed.Clear(); Errors.Clear();
			s_PendingLoad = null; s_FixedAccum = 0; s_Loading = false;
			Time.timeScale = 1f; Time.time = 0; Time.frameCount = 0;
			// A fixed seed, so each reset draws the same numbers; Unity seeds its generator afresh
			// on each start.
			UnityEngine.Random.s_Random = new System.Random(1);
			DataPath = dataPath;
			Directory.CreateDirectory(dataPath);
			PlayerPrefs.Load();
		}

		public static void RegisterScene(string name, Action build) { s_Scenes.Add(new KeyValuePair<string, Action>(name, build)); }

		public static void ClearScenes() { s_Scenes.Clear(); }

		internal static void RequestLoad(string name) { s_PendingLoad = name; }

		/// <summary>Destroys the scene's objects (not those kept with DontDestroyOnLoad), builds the named scene, then wakes it.</summary>
		public static void LoadScene(string name)
		{
			int index = s_Scenes.FindIndex(s => s.Key == name);
			if (index < 0) { Debug.LogError("Scene '" + name + "' couldn't be loaded: it is not in the build"); return; }
			foreach (GameObject go in s_Objects.ToArray())
				if (!go.m_Destroyed && go.transform.parent == null && !go.m_DontDestroy) DestroyNow(go);
			s_Objects.RemoveAll(o => o.m_Destroyed);
			Application.loadedLevel = index;
			Application.loadedLevelName = name;
			s_Loading = true;
			try { s_Scenes[index].Value(); }
			finally { s_Loading = false; }
			foreach (MonoBehaviour m in s_PendingAwake.ToArray()) if (m.gameObject.activeInHierarchy) Wake(m);
			s_PendingAwake.Clear();
		}

		/// <summary>Takes an object out of the scene: it is kept as a prefab for Instantiate.</summary>
		public static GameObject MakePrefab(GameObject go)
		{
			go.transform.SetParent(null, false);
			MarkPrefab(go);
			return go;
		}

		private static void MarkPrefab(GameObject go)
		{
			go.m_Prefab = true;
			s_Objects.Remove(go);
			foreach (Component c in go.m_Components) { MonoBehaviour m = c as MonoBehaviour; if (m != null) s_PendingAwake.Remove(m); }
			foreach (Transform t in go.transform.m_Children) MarkPrefab(t.gameObject);
		}

		internal static void Register(GameObject go) { s_Objects.Add(go); }

		internal static void ComponentAdded(Component c)
		{
			MonoBehaviour m = c as MonoBehaviour;
			if (m == null || c.gameObject.m_Prefab) return;
			if (s_Loading) s_PendingAwake.Add(m);
			else if (c.gameObject.activeInHierarchy) Wake(m);
		}

		private static void Wake(MonoBehaviour m)
		{
			if (m.m_Awoken || m.m_Destroyed) return;
			m.m_Awoken = true;
			Send(m, "Awake", null, false);
			if (m.enabled) Send(m, "OnEnable", null, false);
		}

		internal static void ActiveChanged(GameObject go, bool nowActive)
		{
			if (s_Loading || go.m_Prefab) return;
			// On deactivation, behaviours under a child that was already inactive get OnDisable a
			// second time; Unity sends nothing to those.
			foreach (MonoBehaviour m in go.GetComponentsInChildren<MonoBehaviour>(true))
			{
				if (!m.gameObject.activeInHierarchy && nowActive) continue;
				if (nowActive) { if (!m.m_Awoken) Wake(m); else if (m.enabled) Send(m, "OnEnable", null, false); }
				else if (m.m_Awoken && m.enabled) Send(m, "OnDisable", null, false);
			}
		}

		/// <summary>
		/// Sent whether or not the object is active now; Unity holds OnEnable back while the object
		/// is inactive.
		/// </summary>
		internal static void EnabledChanged(Behaviour b, bool enabled)
		{
			MonoBehaviour m = b as MonoBehaviour;
			if (m != null && m.m_Awoken) Send(m, enabled ? "OnEnable" : "OnDisable", null, false);
		}

		/// <summary>
		/// Takes effect at once, unlike Unity's Destroy, which waits until the end of the current
		/// frame before the object goes.
		/// </summary>
		internal static void Destroy(Object obj)
		{
			if (!obj) return;
			if (obj is GameObject) DestroyNow((GameObject)obj);
			else if (obj is Component)
			{
				Component c = (Component)obj;
				c.m_Destroyed = true;
				c.gameObject.m_Components.Remove(c);
			}
			else obj.m_Destroyed = true;
		}

		/// <summary>
		/// No OnDisable or OnDestroy is sent to the behaviours, unlike Unity, which calls both on
		/// awoken behaviours as an object goes.
		/// </summary>
		private static void DestroyNow(GameObject go)
		{
			if (go.m_Destroyed) return;
			foreach (Transform child in go.transform.m_Children.ToArray()) DestroyNow(child.gameObject);
			if (go.transform.parent != null) go.transform.parent.m_Children.Remove(go.transform);
			go.m_Destroyed = true;
			foreach (Component c in go.m_Components) c.m_Destroyed = true;
		}

		// ---- messages -------------------------------------------------------------------------

		private static MethodInfo FindMethod(Type type, string name, object arg)
		{
			string key = type.FullName + ":" + name + ":" + (arg == null ? "" : arg.GetType().Name);
			MethodInfo found;
			if (s_Methods.TryGetValue(key, out found)) return found;
			for (Type t = type; t != null && t != typeof(MonoBehaviour) && found == null; t = t.BaseType)
			{
				foreach (MethodInfo mi in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (mi.Name != name || mi.IsAbstract) continue;
					ParameterInfo[] ps = mi.GetParameters();
					if (ps.Length == 1 && arg != null && ps[0].ParameterType.IsInstanceOfType(arg)) { found = mi; break; }
					if (ps.Length == 0 && found == null) found = mi;
				}
			}
			s_Methods[key] = found;
			return found;
		}

		/// <summary>Calls a method by name on one component, private ones too; a script's exception is logged and kept.</summary>
		public static bool Send(Component c, string name, object arg, bool evenIfDisabled)
		{
			if (c.m_Destroyed) return false;
			MethodInfo mi = FindMethod(c.GetType(), name, arg);
			if (mi == null) return false;
			try { mi.Invoke(c, mi.GetParameters().Length == 1 ? new[] { arg } : null); }
			catch (TargetInvocationException e)
			{
				Errors.Add(e.InnerException);
				Debug.LogError(e.InnerException.ToString());
			}
			return true;
		}

		private static void Broadcast(string message, bool onlyStarted)
		{
			foreach (GameObject go in s_Objects.ToArray())
			{
				if (go.m_Destroyed || !go.activeInHierarchy) continue;
				foreach (Component c in go.m_Components.ToArray())
				{
					MonoBehaviour m = c as MonoBehaviour;
					if (m == null || !m.enabled || !m.m_Awoken || (onlyStarted && !m.m_Started) || !go.activeInHierarchy) continue;
					Send(m, message, null, false);
				}
			}
		}

		// ---- the frame ------------------------------------------------------------------------

		/// <summary>Runs one frame: Start, fixed steps with physics, Update, invokes, coroutines, LateUpdate, OnGUI, then a requested scene load.</summary>
		public static void Frame()
		{
			Time.frameCount++;
			Time.unscaledDeltaTime = FrameTime;
			float dt = FrameTime * Time.timeScale;
			RunStarts();
			s_FixedAccum += dt;
			while (s_FixedAccum >= Time.fixedDeltaTime - 1e-6f)
			{
				s_FixedAccum -= Time.fixedDeltaTime;
				Time.deltaTime = Time.fixedDeltaTime;
				// Time.time moves only in whole fixed steps, so during Update it can trail the
				// frame's time by up to one step; in Unity it is the frame's start time there.
				Time.time += Time.fixedDeltaTime;
				Broadcast("FixedUpdate", true);
				PhysicsStep();
			}
			Time.deltaTime = dt;
			Broadcast("Update", true);
			RunInvokes();
			RunCoroutines();
			Broadcast("LateUpdate", true);
			// Once a frame here; Unity calls OnGUI at least twice a frame, for layout and repaint,
			// and again for each input event.
			Broadcast("OnGUI", true);
			if (s_PendingLoad != null)
			{
				string name = s_PendingLoad;
				s_PendingLoad = null;
				LoadScene(name);
			}
		}

		public static void Run(float seconds)
		{
			for (int i = (int)Math.Round(seconds / FrameTime); i > 0; i--) Frame();
		}

		private static void RunStarts()
		{
			foreach (GameObject go in s_Objects.ToArray())
			{
				if (go.m_Destroyed || !go.activeInHierarchy) continue;
				foreach (Component c in go.m_Components.ToArray())
				{
					MonoBehaviour m = c as MonoBehaviour;
					if (m == null || !m.enabled || !m.m_Awoken || m.m_Started || !go.activeInHierarchy) continue;
					m.m_Started = true;
					Send(m, "Start", null, false);
				}
			}
		}

		// ---- invokes and coroutines -----------------------------------------------------------

		internal static void AddInvoke(MonoBehaviour target, string method, float time, float repeat)
		{
			s_Invokes.Add(new Invocation { target = target, method = method, due = Time.time + time, repeat = repeat });
		}

		internal static void CancelInvoke(MonoBehaviour target, string method)
		{
			s_Invokes.RemoveAll(i => i.target == (Object)target && (method == null || i.method == method));
		}

		internal static bool IsInvoking(MonoBehaviour target, string method)
		{
			return s_Invokes.Any(i => ReferenceEquals(i.target, target) && i.method == method);
		}

		private static void RunInvokes()
		{
			foreach (Invocation inv in s_Invokes.ToArray())
			{
				if (!inv.target) { s_Invokes.Remove(inv); continue; }
				if (inv.due > Time.time + 1e-5f || !inv.target.gameObject.activeInHierarchy) continue;
				if (inv.repeat > 0) inv.due += inv.repeat; else s_Invokes.Remove(inv);
				Send(inv.target, inv.method, null, true);
			}
		}

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
		{
			Coroutine co = new Coroutine { m_Owner = owner };
			co.m_Stack.Push(routine);
			s_Coroutines.Add(co);
			Step(co);
			return co;
		}

		private static bool Waiting(object wait)
		{
			if (wait is WWW) return !((WWW)wait).isDone;
			if (wait is Coroutine) return !((Coroutine)wait).m_Done;
			return false;
		}

		private static void Step(Coroutine co)
		{
			while (co.m_Stack.Count > 0)
			{
				IEnumerator top = co.m_Stack.Peek();
				bool more;
				try { more = top.MoveNext(); }
				catch (Exception e) { Errors.Add(e); Debug.LogError(e.ToString()); more = false; co.m_Stack.Clear(); break; }
				if (!more) { co.m_Stack.Pop(); continue; }
				if (top.Current is IEnumerator) { co.m_Stack.Push((IEnumerator)top.Current); continue; }
				co.m_Wait = top.Current;
				return;
			}
			co.m_Done = true;
			s_Coroutines.Remove(co);
		}

		private static void RunCoroutines()
		{
			foreach (Coroutine co in s_Coroutines.ToArray())
			{
				if (!co.m_Owner || !co.m_Owner.gameObject.activeInHierarchy) { s_Coroutines.Remove(co); continue; }
				if (Waiting(co.m_Wait)) continue;
				Step(co);
			}
		}

		// ---- physics --------------------------------------------------------------------------

		private static void PhysicsStep()
		{
			List<Collider> colliders = new List<Collider>();
			foreach (GameObject go in s_Objects)
				if (!go.m_Destroyed && go.activeInHierarchy)
					foreach (Component c in go.m_Components) { Collider col = c as Collider; if (col != null && col.enabled) colliders.Add(col); }
			Bounds[] bounds = colliders.Select(c => c.bounds).ToArray();
			HashSet<string> now = new HashSet<string>();
			for (int i = 0; i < colliders.Count; i++)
				for (int j = i + 1; j < colliders.Count; j++)
				{
					Collider a = colliders[i], b = colliders[j];
					Rigidbody ra = a.attachedRigidbody, rb = b.attachedRigidbody;
					// Contact is an overlap of axis-aligned world boxes; Unity tests the
					// colliders' real shapes, and colliding bodies are never pushed apart here.
					if ((ra == null && rb == null) || (ra != null && ra == rb) || !bounds[i].Intersects(bounds[j])) continue;
					string key = a.GetHashCode() + "-" + b.GetHashCode();
					now.Add(key);
					s_ContactPairs[key] = new[] { a, b };
					Contact(a, b, s_Contacts.Contains(key) ? "Stay" : "Enter");
				}
			foreach (string key in s_Contacts)
			{
				if (now.Contains(key)) continue;
				Collider[] pair = s_ContactPairs[key];
				s_ContactPairs.Remove(key);
				if (pair[0] && pair[1] && pair[0].gameObject.activeInHierarchy && pair[1].gameObject.activeInHierarchy) Contact(pair[0], pair[1], "Exit");
			}
			s_Contacts = now;
		}

		private static void Contact(Collider a, Collider b, string phase)
		{
			bool trigger = a.isTrigger || b.isTrigger;
			Deliver(a, b, trigger, phase);
			Deliver(b, a, trigger, phase);
		}

		private static void Deliver(Collider self, Collider other, bool trigger, string phase)
		{
			// The Collision carries only the other collider; Unity's also gives contact points,
			// impulse and relative velocity.
			object arg = trigger ? (object)other : new Collision { collider = other };
			string message = (trigger ? "OnTrigger" : "OnCollision") + phase;
			self.gameObject.SendMessage(message, arg);
			Rigidbody body = self.attachedRigidbody;
			if (body != null && body.gameObject != self.gameObject) body.gameObject.SendMessage(message, arg);
		}

		// ---- finding and cloning --------------------------------------------------------------

		public static string PathOf(GameObject go)
		{
			return go.transform.parent == null ? go.name : PathOf(go.transform.parent.gameObject) + "/" + go.name;
		}

		/// <summary>Finds an object by name, or by a path that ends a full path ("Layer/Button"); active ones come first.</summary>
		public static GameObject Find(string path, bool includeInactive)
		{
			GameObject found = FindAll(path).FirstOrDefault(go => go.activeInHierarchy);
			return found != null || !includeInactive ? found : FindAll(path).FirstOrDefault();
		}

		public static List<GameObject> FindAll(string path)
		{
			return s_Objects.Where(go => !go.m_Destroyed && (path.Contains("/") ? (PathOf(go) == path || PathOf(go).EndsWith("/" + path)) : go.name == path)).ToList();
		}

		internal static Object Clone(Object original)
		{
			GameObject source = original is GameObject ? (GameObject)original : ((Component)original).gameObject;
			Dictionary<Object, Object> map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
			bool loading = s_Loading;
			s_Loading = true;
			GameObject clone;
			try
			{
				clone = CloneTree(source, map);
				foreach (KeyValuePair<Object, Object> pair in map.ToArray())
					if (pair.Key is Component && !(pair.Key is Transform)) CopyFields((Component)pair.Key, (Component)pair.Value, map);
			}
			finally { s_Loading = loading; }
			clone.name = source.name + "(Clone)";
			List<MonoBehaviour> wake = clone.GetComponentsInChildren<MonoBehaviour>(true).ToList();
			s_PendingAwake.RemoveAll(m => wake.Contains(m));
			if (loading) s_PendingAwake.AddRange(wake);
			else foreach (MonoBehaviour m in wake) if (m.gameObject.activeInHierarchy) Wake(m);
			return map[original];
		}

		private static GameObject CloneTree(GameObject source, Dictionary<Object, Object> map)
		{
			GameObject go = new GameObject(source.name);
			go.layer = source.layer; go.tag = source.tag; go.m_Active = source.m_Active;
			map[source] = go;
			map[source.transform] = go.transform;
			go.transform.localPosition = source.transform.localPosition;
			go.transform.localRotation = source.transform.localRotation;
			go.transform.localScale = source.transform.localScale;
			foreach (Component c in source.m_Components)
			{
				if (c is Transform) continue;
				Component copy = (Component)Activator.CreateInstance(c.GetType(), true);
				copy.m_GameObject = go;
				go.m_Components.Add(copy);
				map[c] = copy;
			}
			foreach (Transform child in source.transform.m_Children)
			{
				GameObject childCopy = CloneTree(child.gameObject, map);
				childCopy.transform.SetParent(go.transform, false);
			}
			return go;
		}

		private static void CopyFields(Component from, Component to, Dictionary<Object, Object> map)
		{
			for (Type t = from.GetType(); t != typeof(Component) && t != typeof(MonoBehaviour) && t != null; t = t.BaseType)
			{
				bool engine = t.Namespace == "UnityEngine";
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (f.IsInitOnly || f.IsNotSerialized || typeof(Delegate).IsAssignableFrom(f.FieldType)) continue;
					if (!engine && !f.IsPublic && f.GetCustomAttribute<SerializeField>() == null) continue;
					object value = f.GetValue(from);
					object mapped;
					if (TryMap(value, f.FieldType, map, out mapped)) f.SetValue(to, mapped);
				}
			}
		}

		private static bool Serializable(Type t)
		{
			return t.IsPrimitive || t.IsEnum || t == typeof(string) || t.IsValueType || typeof(Object).IsAssignableFrom(t);
		}

		private static object MapOne(object v, Dictionary<Object, Object> map)
		{
			Object o = v as Object, m;
			return o != null && map.TryGetValue(o, out m) ? m : v;
		}

		private static bool TryMap(object value, Type type, Dictionary<Object, Object> map, out object mapped)
		{
			mapped = value;
			if (type.IsArray && Serializable(type.GetElementType()))
			{
				if (value == null) return true;
				Array src = (Array)value, dst = Array.CreateInstance(type.GetElementType(), src.Length);
				for (int i = 0; i < src.Length; i++) dst.SetValue(MapOne(src.GetValue(i), map), i);
				mapped = dst;
				return true;
			}
			if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>) && Serializable(type.GetGenericArguments()[0]))
			{
				if (value == null) return true;
				IList dst = (IList)Activator.CreateInstance(type);
				foreach (object v in (IList)value) dst.Add(MapOne(v, map));
				mapped = dst;
				return true;
			}
			// Fields holding plain classes, or lists and arrays of them, are not copied, so the
			// clone keeps what its constructor set; Unity copies [Serializable] classes field by
			// field.
			if (!Serializable(type)) return false;
			mapped = MapOne(value, map);
			return true;
		}
	}
}
