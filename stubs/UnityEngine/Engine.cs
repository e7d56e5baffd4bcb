// Stand-in for the Unity engine (not Unity's code): the player loop with its plain physics, and the host's side (scenes, prefabs, frames, taps, contacts).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public sealed class Coroutine : YieldInstruction
	{
		internal MonoBehaviour owner;
		internal string method;
		internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
		internal float waitUntil;
		internal Coroutine waitFor;
		internal int steppedFrame = -1;
		internal bool done;
	}

	public static class Engine
	{
		public const float FrameTime = 1f / 30;
		static readonly List<GameObject> objects = new List<GameObject>();
		static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
		internal static readonly Dictionary<string, GameObject> prefabs = new Dictionary<string, GameObject>();
		static readonly List<Object> doomed = new List<Object>();
		static readonly List<Coroutine> coroutines = new List<Coroutine>();
		class Pending { public MonoBehaviour b; public string method; public float at, repeat; }
		static readonly List<Pending> invokes = new List<Pending>();
		static string nextLevel;
		static bool building;
		static int frame;

		// ---- the host's side ----
		public static void RegisterScene(string name, Action build) { scenes[name] = build; }
		public static void RegisterPrefab(string path, GameObject go) { prefabs[path] = MakePrefab(go); }
		internal static GameObject MakePrefab(GameObject go)
		{
			foreach (Transform t in go.transform.SelfAndDescendants()) { t.gameObject.prefab = true; objects.Remove(t.gameObject); }
			return go;
		}
		// A new start: no objects, the clock at 0, input and network back to the device's defaults.
		public static void Reset()
		{
			foreach (GameObject g in objects.ToList()) { g.destroyed = true; foreach (Component c in g.components) c.destroyed = true; }
			objects.Clear(); doomed.Clear(); coroutines.Clear(); invokes.Clear();
			touching.Clear(); ignored.Clear();
			nextLevel = null; frame = 0; Time.time = 0; Random.rng = new System.Random(1);
			Input.held = Input.down = Input.up = false; Input.keys.Clear(); Input.mousePosition = new Vector3(Screen.width / 2, Screen.height / 2, 0);
			Application.internetReachability = NetworkReachability.NotReachable; Application.quit = false; Application.loadedLevelName = null;
			AudioListener.volume = 1; Debug.errors.Clear();
		}
		public static void LoadLevel(string name) { Reset(); Load(name); }
		public static void Run(float seconds) { for (int i = (int)Math.Round(seconds / FrameTime); i > 0; i--) Frame(); }

		// A tap on the live object of that name: down, a frame, up, a frame. False when it can't land.
		public static bool Tap(string name) { return Drag(name, Input.mousePosition, Input.mousePosition, 0); }
		public static bool Drag(string name, Vector3 from, Vector3 to, int frames)
		{
			GameObject go = GameObject.Find(name);
			bool lands = go != null && go.collider != null && go.collider.enabled;
			Input.mousePosition = from; Input.held = Input.down = true;
			if (lands) Send(go, "OnMouseDown", null, false, false);
			Frame();
			for (int i = 1; i <= frames; i++)
			{
				Input.mousePosition = from + (to - from) * ((float)i / frames);
				if (lands && go) Send(go, "OnMouseDrag", null, false, false);
				Frame();
			}
			Input.held = false; Input.up = true;
			if (lands && go) Send(go, "OnMouseUp", null, false, false);
			Frame();
			return lands;
		}
		// The two objects meet: the physics reports it, and a test may deliver it by hand.
		public static void Trigger(GameObject a, GameObject b, bool enter)
		{
			string m = enter ? "OnTriggerEnter" : "OnTriggerExit";
			if (a) Send(a, m, b.collider, true, false);
			if (b) Send(b, m, a.collider, true, false);
		}
		public static void Collide(GameObject a, GameObject b, Vector3 point)
		{
			if (a) Send(a, "OnCollisionEnter", new Collision { gameObject = b, contacts = new[] { new ContactPoint { point = point } } }, true, false);
			if (b) Send(b, "OnCollisionEnter", new Collision { gameObject = a, contacts = new[] { new ContactPoint { point = point } } }, true, false);
		}

		// ---- physics, plainly: bodies move by their velocity; boxes that begin to overlap meet, trigger pairs that part leave ----
		static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();
		internal static readonly HashSet<(Collider, Collider)> ignored = new HashSet<(Collider, Collider)>();
		static void Simulate()
		{
			var boxes = new List<(Collider c, bool body, Vector3 min, Vector3 max)>();
			foreach (GameObject g in Live().ToList())
			{
				Rigidbody r = g.rigidbody;
				Collider c = g.collider;
				Vector3 step = Vector3.zero;
				if (r != null)
				{
					RigidbodyConstraints f = r.constraints;
					step = new Vector3((f & RigidbodyConstraints.FreezePositionX) != 0 ? 0 : r.velocity.x, (f & RigidbodyConstraints.FreezePositionY) != 0 ? 0 : r.velocity.y,
						(f & RigidbodyConstraints.FreezePositionZ) != 0 ? 0 : r.velocity.z) * FrameTime;
					// No gravity, drag or mass acts, and bodies pass through what they hit instead
					// of being pushed apart as in Unity.
					g.transform.position += step;
				}
				if (c == null || !c.enabled) continue;
				// The box is the object's scale, unturned, whatever the collider's own size or
				// centre; Unity's BoxCollider uses its size and centre and turns with the object.
				Vector3 p = g.transform.position, s = g.transform.lossyScale, half = new Vector3(Math.Abs(s.x), Math.Abs(s.y), Math.Abs(s.z)) * 0.5f;
				// A moving body's box covers the way it moved in this step.
				boxes.Add((c, r != null, new Vector3(Math.Min(p.x, p.x - step.x), Math.Min(p.y, p.y - step.y), Math.Min(p.z, p.z - step.z)) - half,
					new Vector3(Math.Max(p.x, p.x - step.x), Math.Max(p.y, p.y - step.y), Math.Max(p.z, p.z - step.z)) + half));
			}
			var now = new HashSet<(Collider, Collider)>();
			var met = new List<(Collider a, Collider b, Vector3 point)>();
			for (int i = 0; i < boxes.Count; i++)
				for (int j = i + 1; j < boxes.Count; j++)
				{
					var a = boxes[i]; var b = boxes[j];
					if (!a.body && !b.body || ignored.Contains((a.c, b.c)) || ignored.Contains((b.c, a.c))) continue;
					if (a.min.x >= b.max.x || b.min.x >= a.max.x || a.min.y >= b.max.y || b.min.y >= a.max.y || a.min.z >= b.max.z || b.min.z >= a.max.z) continue;
					now.Add((a.c, b.c));
					if (!touching.Contains((a.c, b.c)) && !touching.Contains((b.c, a.c)))
						met.Add((a.c, b.c, (new Vector3(Math.Max(a.min.x, b.min.x), Math.Max(a.min.y, b.min.y), Math.Max(a.min.z, b.min.z)) +
							new Vector3(Math.Min(a.max.x, b.max.x), Math.Min(a.max.y, b.max.y), Math.Min(a.max.z, b.max.z))) * 0.5f));
				}
			var live = new HashSet<Collider>(boxes.Select(x => x.c));
			var parted = touching.Where(p => (p.Item1.isTrigger || p.Item2.isTrigger) && live.Contains(p.Item1) && live.Contains(p.Item2) && !now.Contains(p)).ToList();
			touching = now;
			ignored.RemoveWhere(p => !p.Item1 || !p.Item2);
			// Only OnCollisionEnter, OnTriggerEnter and OnTriggerExit are sent; Unity also sends
			// OnCollisionStay, OnCollisionExit and OnTriggerStay.
			foreach (var m in met)
				if (m.a.isTrigger || m.b.isTrigger) Trigger(m.a.gameObject, m.b.gameObject, true);
				else Collide(m.a.gameObject, m.b.gameObject, m.point);
			foreach (var p in parted) Trigger(p.Item1.gameObject, p.Item2.gameObject, false);
		}

		// ---- the player loop ----
		public static void Frame()
		{
			foreach (MonoBehaviour b in Behaviours().Where(b => b.on && !b.started).ToList())
				if (b.on && !b.started) { b.started = true; if (Call(b, "Start", null, false) is IEnumerator e) StartCoroutine(b, e, "Start"); }
			// FixedUpdate runs once a frame, just before the physics; Unity runs it on its own
			// fixed step, zero or more times a frame.
			ForEach("FixedUpdate");
			Simulate();
			ForEach("Update");
			foreach (Pending p in invokes.Where(p => p.at <= Time.time + 1e-4f).ToList())
			{
				if (p.b.destroyed) { invokes.Remove(p); continue; }
				if (p.repeat >= 0) p.at += Math.Max(p.repeat, FrameTime); else invokes.Remove(p);
				if (Call(p.b, p.method, null, false) is IEnumerator e) StartCoroutine(p.b, e, p.method);
			}
			foreach (Coroutine c in coroutines.ToList()) if (!c.done && c.steppedFrame != frame) Step(c);
			coroutines.RemoveAll(c => c.done);
			ForEach("LateUpdate");
			// OnGUI runs once a frame here; Unity calls it once per GUI event, at least for layout
			// and repaint each frame.
			ForEach("OnGUI");
			foreach (Object o in doomed.ToList()) Remove(o);
			doomed.Clear();
			Input.down = Input.up = false;
			// Time moves by exactly FrameTime a frame, whatever time has really passed; Unity's
			// clock follows the frames' real length.
			frame++; Time.time = frame * FrameTime;
			if (nextLevel != null) { string n = nextLevel; nextLevel = null; Load(n); }
		}
		static void ForEach(string method)
		{
			foreach (MonoBehaviour b in Behaviours().ToList()) if (b.on && b.started) Call(b, method, null, false);
		}
		// Callers take a copy before calling scripts, which may add and remove objects.
		static IEnumerable<MonoBehaviour> Behaviours() { return objects.SelectMany(g => g.components.OfType<MonoBehaviour>()); }
		public static IEnumerable<GameObject> Live() { return objects.Where(g => g.activeInHierarchy); }

		internal static void RequestLevel(string name)
		{
			if (string.IsNullOrEmpty(name) || !scenes.ContainsKey(name))
				Debug.LogError("Level '" + name + "' (-1) couldn't be loaded because it has not been added to the build settings.");
			else nextLevel = name;
		}
		static void Load(string name)
		{
			foreach (GameObject g in objects.Where(g => g.transform.parent == null && !g.kept).ToList()) Remove(g);
			Application.loadedLevelName = name;
			building = true;
			try { scenes[name](); } finally { building = false; }
			foreach (GameObject g in objects.Where(g => g.transform.parent == null).ToList()) Refresh(g);
		}
		internal static void Register(GameObject go) { objects.Add(go); }

		// Awake, OnEnable and OnDisable as objects and behaviours come and go.
		internal static void Refresh(GameObject go)
		{
			if (building || go == null || go.prefab) return;
			foreach (Transform t in go.transform.SelfAndDescendants())
				foreach (MonoBehaviour b in t.gameObject.components.OfType<MonoBehaviour>().ToList())
				{
					bool live = t.gameObject.activeInHierarchy;
					if (live && !b.awoken) { b.awoken = true; Call(b, "Awake", null, false); }
					live = t.gameObject.activeInHierarchy;
					if (live && b.enabled && !b.on && !b.destroyed) { b.on = true; Call(b, "OnEnable", null, false); }
					else if ((!live || !b.enabled || b.destroyed) && b.on)
					{
						b.on = false; Call(b, "OnDisable", null, false);
						if (!live || b.destroyed) StopCoroutines(b, null);
					}
				}
		}

		// ---- calls by name ----
		static readonly Dictionary<Tuple<Type, string, bool>, MethodInfo> methods = new Dictionary<Tuple<Type, string, bool>, MethodInfo>();
		// The most derived method of that name, whatever its access; with an argument, one that takes it if there is one.
		static MethodInfo Find(Type type, string name, bool hasArg)
		{
			var key = Tuple.Create(type, name, hasArg);
			if (!methods.TryGetValue(key, out MethodInfo m))
			{
				for (Type t = type; m == null && t != typeof(MonoBehaviour) && t != null; t = t.BaseType)
					m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
						.Where(x => x.Name == name && x.GetParameters().Length <= 1).OrderBy(x => x.GetParameters().Length == (hasArg ? 1 : 0) ? 0 : 1).FirstOrDefault();
				methods[key] = m;
			}
			return m;
		}
		internal static object Call(MonoBehaviour b, string name, object arg, bool hasArg)
		{
			MethodInfo m = Find(b.GetType(), name, hasArg);
			if (m == null) return null;
			try { return m.Invoke(b, m.GetParameters().Length == 0 ? null : new[] { hasArg ? arg : null }); }
			catch (TargetInvocationException e)
			{
				Debug.LogError(e.InnerException.GetType().Name + ": " + e.InnerException.Message + " in " + b.GetType().Name + "." + name + "\n" + e.InnerException.StackTrace);
				return null;
			}
		}
		internal static void Send(GameObject go, string method, object arg, bool hasArg) { Send(go, method, arg, hasArg, true); }
		static void Send(GameObject go, string method, object arg, bool hasArg, bool required)
		{
			if (!Send(new List<GameObject> { go }, method, arg, hasArg) && required)
				Debug.LogError("SendMessage " + method + " has no receiver!");
		}
		internal static bool Send(List<GameObject> gos, string method, object arg, bool hasArg)
		{
			bool any = false;
			foreach (GameObject g in gos)
			{
				if (!g.activeInHierarchy) continue;
				foreach (MonoBehaviour b in g.components.OfType<MonoBehaviour>().ToList())
				{
					if (b.destroyed || Find(b.GetType(), method, hasArg) == null) continue;
					any = true;
					if (Call(b, method, arg, hasArg) is IEnumerator e) StartCoroutine(b, e, method);
				}
			}
			return any;
		}

		// ---- Invoke and coroutines ----
		internal static void AddInvoke(MonoBehaviour b, string method, float delay, float repeat)
		{
			invokes.Add(new Pending { b = b, method = method, at = Time.time + Math.Max(delay, 0), repeat = repeat });
		}
		internal static void CancelInvoke(MonoBehaviour b, string method) { invokes.RemoveAll(p => p.b == b && (method == null || p.method == method)); }
		internal static Coroutine StartCoroutine(MonoBehaviour b, IEnumerator routine, string method)
		{
			Coroutine c = new Coroutine { owner = b, method = method };
			if (routine == null) { c.done = true; return c; }
			c.stack.Push(routine);
			coroutines.Add(c);
			Step(c);
			return c;
		}
		internal static void StopCoroutines(MonoBehaviour b, string method)
		{
			foreach (Coroutine c in coroutines.Where(c => c.owner == b && (method == null || c.method == method))) c.done = true;
		}
		static void Step(Coroutine c)
		{
			c.steppedFrame = frame;
			if (c.owner.destroyed) { c.done = true; return; }
			if (c.waitUntil > Time.time + 1e-4f || (c.waitFor != null && !c.waitFor.done)) return;
			c.waitFor = null;
			while (c.stack.Count > 0)
			{
				IEnumerator e = c.stack.Peek();
				bool more;
				try { more = e.MoveNext(); }
				catch (Exception ex) { Debug.LogError(ex.GetType().Name + ": " + ex.Message + " in coroutine of " + c.owner.GetType().Name + "\n" + ex.StackTrace); c.done = true; return; }
				if (c.done) return;
				if (!more) { c.stack.Pop(); continue; }
				object y = e.Current;
				if (y is WaitForSeconds) c.waitUntil = Time.time + ((WaitForSeconds)y).seconds;
				else if (y is Coroutine) c.waitFor = (Coroutine)y;
				else if (y is IEnumerator) { c.stack.Push((IEnumerator)y); continue; }
				// Any other yielded value, null included, resumes the next frame; Unity holds for
				// WaitForEndOfFrame until the frame's end and for a WWW until it is done.
				return;
			}
			c.done = true;
		}

		// ---- Instantiate and Destroy ----
		internal static Object Instantiate(Object original, Vector3? position, Quaternion? rotation)
		{
			GameObject src = original as GameObject ?? ((Component)original).gameObject;
			var map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
			bool wasBuilding = building;
			building = true;
			GameObject copy = Clone(src.transform, null, map);
			foreach (Object o in map.Values.ToList()) if (o is MonoBehaviour) Remap(o, map);
			building = wasBuilding;
			copy.name = src.name + "(Clone)";
			if (position.HasValue) copy.transform.position = position.Value;
			if (rotation.HasValue) copy.transform.rotation = rotation.Value;
			Refresh(copy);
			return original is GameObject ? copy : map[original];
		}
		static GameObject Clone(Transform t, Transform parent, Dictionary<Object, Object> map)
		{
			GameObject g = new GameObject(t.name) { tag = t.gameObject.tag, activeSelf = t.gameObject.activeSelf };
			map[t.gameObject] = g; map[t] = g.transform;
			g.transform.parent = parent;
			g.transform.localPosition = t.localPosition; g.transform.localRotation = t.localRotation; g.transform.localScale = t.localScale;
			foreach (Component c in t.gameObject.components.Skip(1).Where(c => !c.destroyed))
			{
				// Every field is copied as it stands, private ones too, and lists and other arrays
				// stay shared with the original (a script's arrays of engine objects are copied in
				// Remap); Unity copies only serialized fields, giving serialized lists and arrays
				// copies of their own.
				Component k = (Component)c.ShallowCopy();
				k.go = g;
				if (k is MonoBehaviour) { MonoBehaviour m = (MonoBehaviour)k; m.awoken = m.started = m.on = false; }
				if (k is Renderer) ((Renderer)k).ForgetCopies();
				g.components.Add(k);
				map[c] = k;
			}
			foreach (Transform child in t.children.ToList()) Clone(child, g.transform, map);
			return g;
		}
		// References inside the copied hierarchy point to the copies.
		static void Remap(Object o, Dictionary<Object, Object> map)
		{
			for (Type t = o.GetType(); t != typeof(MonoBehaviour); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					object v = f.GetValue(o);
					if (v is Object && map.TryGetValue((Object)v, out Object n)) f.SetValue(o, n);
					else if (v is Array && typeof(Object).IsAssignableFrom(v.GetType().GetElementType()))
					{
						Array a = (Array)((Array)v).Clone();
						for (int i = 0; i < a.Length; i++) if (a.GetValue(i) is Object e && map.TryGetValue(e, out Object m)) a.SetValue(m, i);
						f.SetValue(o, a);
					}
				}
		}
		internal static void Destroy(Object o)
		{
			if (o != null && !doomed.Contains(o)) doomed.Add(o);
		}
		static void Remove(Object o)
		{
			// No OnDestroy is sent when an object or component goes; Unity sends it to each
			// destroyed behaviour that had awoken.
			if (o.destroyed) return;
			if (o is Component)
			{
				Component c = (Component)o;
				c.destroyed = true;
				if (c is MonoBehaviour) { Refresh(c.gameObject); invokes.RemoveAll(p => p.b == c); }
				c.gameObject.components.Remove(c);
				return;
			}
			GameObject go = (GameObject)o;
			List<Transform> all = go.transform.SelfAndDescendants().ToList();
			foreach (Transform t in all) foreach (Component c in t.gameObject.components) c.destroyed = true;
			if (!building) Refresh(go);
			foreach (Transform t in all) { t.gameObject.destroyed = true; objects.Remove(t.gameObject); }
			invokes.RemoveAll(p => p.b.destroyed);
			if (go.transform.parent != null) go.transform.parent.children.Remove(go.transform);
		}
	}
}
