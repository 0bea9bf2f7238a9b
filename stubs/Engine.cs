// Stand-in for the Unity engine (see README.md): its host-facing side. The host (the example or a
// test) registers levels, loads them, sets input, runs frames and reads the recorded GUI, the log
// and the calls made to the web page. Its state is global: Reset clears it.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public record GuiCall(string Kind, Rect Rect, string Text);

	public static class Engine
	{
		public static readonly Dictionary<string, Action> Levels = new Dictionary<string, Action>();
		public static readonly Dictionary<string, float> Axes = new Dictionary<string, float>();
		public static readonly HashSet<string> Buttons = new HashSet<string>();
		public static readonly HashSet<KeyCode> KeysDown = new HashSet<KeyCode>();
		public static Vector3 MousePosition;
		public static float FrameTime = 0.02f;
		public static readonly List<GuiCall> Gui = new List<GuiCall>();
		public static readonly List<string> Log = new List<string>(), PageCalls = new List<string>();

		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<Object> destroyQueue = new List<Object>();
		internal static readonly List<(MonoBehaviour owner, string method, double at)> invokes = new List<(MonoBehaviour, string, double)>();
		static readonly List<(MonoBehaviour owner, IEnumerator routine, double at, int frame)> routines = new List<(MonoBehaviour, IEnumerator, double, int)>();
		internal static readonly HashSet<(Collider, Collider)> ignored = new HashSet<(Collider, Collider)>();
		static HashSet<(Collider, Collider)> overlaps = new HashSet<(Collider, Collider)>();
		static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
		static List<Component> loading;
		internal static string pendingLevel;
		internal static Vector3? click;
		internal static double time, fixedTime;
		static int frame;

		public static void Reset()
		{
			objects.Clear(); destroyQueue.Clear(); invokes.Clear(); routines.Clear(); ignored.Clear(); overlaps.Clear();
			Levels.Clear(); Axes.Clear(); Buttons.Clear(); KeysDown.Clear(); Gui.Clear(); Log.Clear(); PageCalls.Clear();
			pendingLevel = null; click = null; MousePosition = default; FrameTime = 0.02f; time = fixedTime = 0; frame = 0;
			Time.timeScale = 1; Screen.width = 800; Screen.height = 600; Screen.showCursor = true;
			AudioListener.volume = 1; RenderSettings.ambientLight = default; QualitySettings.currentLevel = QualityLevel.Good;
			Application.loadedLevelName = ""; Random.source = new System.Random(1);
		}

		// An object outside the level, as a prefab: it gets no calls, Find skips it and it outlives level loads.
		public static GameObject Prefab(string name) => new GameObject(name) { prefab = true };

		// A click at a GUI point (origin top left), for the next frame's GUI.
		public static void Click(float x, float y) => click = new Vector3(x, y, 0);

		public static void Click(string text)
		{
			Rect r = Gui.Last(g => g.Text == text).Rect;
			Click(r.x + r.width / 2, r.y + r.height / 2);
		}

		// Every object not kept by DontDestroyOnLoad goes; the level's objects are built, then woken.
		public static void Load(string level)
		{
			if (!Levels.TryGetValue(level, out Action build)) { Debug.LogError("Level '" + level + "' is not registered"); return; }
			foreach (var g in objects.Where(g => !g.prefab && !Root(g).kept).ToList()) Remove(g);
			Application.loadedLevelName = level;
			loading = new List<Component>();
			build();
			var built = loading;
			loading = null;
			built.ForEach(Wake);
		}

		public static void Frames(int count)
		{
			while (count-- > 0) Frame();
		}

		public static void Frame()
		{
			frame++;
			Time.deltaTime = FrameTime * Time.timeScale;
			time += Time.deltaTime;
			foreach (var b in Behaviours().Where(b => !b.started))
			{
				b.started = true;
				Call(b, "Start");
			}
			for (fixedTime += Time.deltaTime; fixedTime > 0.0199; fixedTime -= 0.02)
			{
				Each("FixedUpdate");
				Physics.Step();
			}
			Each("Update");
			foreach (var r in routines.ToList())
			{
				if (!r.owner) routines.Remove(r);
				else if (r.frame < frame && time + 1e-4 >= r.at) { routines.Remove(r); StartCoroutine(r.owner, r.routine); }
			}
			foreach (var i in invokes.Where(i => time + 1e-4 >= i.at).ToList())
			{
				invokes.Remove(i);
				if (i.owner) Call(i.owner, i.method);
			}
			Each("LateUpdate");
			Gui.Clear();
			// OnGUI runs once a frame here, unlike Unity, which calls it for each GUI event, a
			// layout and a repaint pass at least.
			Each("OnGUI");
			click = null;
			KeysDown.Clear();
			var queue = destroyQueue.ToList();
			destroyQueue.Clear();
			foreach (var o in queue)
			{
				if (o is GameObject g) Remove(g);
				else if (o is Component c && !(c is Transform)) { c.gameObject.components.Remove(c); c.destroyed = true; }
			}
			if (pendingLevel != null)
			{
				string level = pendingLevel;
				pendingLevel = null;
				Load(level);
			}
		}

		internal static IEnumerable<GameObject> Live() => objects.Where(g => !g.prefab && g.active && !g.destroyed);

		static List<MonoBehaviour> Behaviours() => Live().SelectMany(g => g.components.OfType<MonoBehaviour>()).ToList();

		static void Each(string method)
		{
			foreach (var b in Behaviours().Where(b => b.started && !b.destroyed)) Call(b, method);
		}

		static GameObject Root(GameObject g) => g.transform.parent is null ? g : Root(g.transform.parent.gameObject);

		static void Remove(GameObject g)
		{
			if (g.destroyed) return;
			foreach (var child in g.transform.children.ToList()) Remove(child.gameObject);
			g.transform.parent?.children.Remove(g.transform);
			g.destroyed = true;
			g.components.ForEach(c => c.destroyed = true);
			objects.Remove(g);
		}

		internal static void Awaken(Component c)
		{
			if (loading != null) loading.Add(c);
			else Wake(c);
		}

		static void Wake(Component c)
		{
			if (c is MonoBehaviour b && !c.gameObject.prefab && c.gameObject.active && !c.destroyed) Call(b, "Awake");
		}

		static MethodInfo Method(Type type, string name)
		{
			if (!methods.TryGetValue((type, name), out MethodInfo m))
				methods[(type, name)] = m = type.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).FirstOrDefault(x => x.Name == name);
			return m;
		}

		static void Call(MonoBehaviour b, string method) => Invoke(b, Method(b.GetType(), method), null);

		// An exception in a script is logged and the frame goes on, as in the engine.
		static void Invoke(MonoBehaviour b, MethodInfo m, object[] args)
		{
			try { m?.Invoke(b, args); }
			catch (Exception e) { Debug.LogError((e as TargetInvocationException)?.InnerException ?? e); }
		}

		internal static void Message(GameObject target, string name, object[] args, SendMessageOptions options, bool broadcast)
		{
			bool received = false;
			var targets = broadcast ? Tree(target) : new[] { target };
			foreach (var b in targets.Where(g => g.active).SelectMany(g => g.components.OfType<MonoBehaviour>()).ToList())
			{
				MethodInfo m = Method(b.GetType(), name);
				if (m == null) continue;
				int count = m.GetParameters().Length;
				if (count > args.Length) Debug.LogError("Failed to call " + b.GetType().Name + "." + name + ": it takes " + count + " arguments and the message has " + args.Length);
				else Invoke(b, m, count == 0 ? null : args);
				received = true;
			}
			if (!received && options == SendMessageOptions.RequireReceiver) Debug.LogError(name + " has no receiver on " + target.name);
		}

		static IEnumerable<GameObject> Tree(GameObject g) => new[] { g }.Concat(g.transform.children.SelectMany(t => Tree(t.gameObject)));

		// Runs the routine to its next yield: WaitForSeconds waits in scaled time, anything else a frame.
		internal static void StartCoroutine(MonoBehaviour owner, IEnumerator routine)
		{
			try
			{
				if (routine.MoveNext()) routines.Add((owner, routine, time + ((routine.Current as WaitForSeconds)?.seconds ?? 0), frame));
			}
			catch (Exception e) { Debug.LogError(e); }
		}

		internal static Object Clone(Object original, Vector3? position, Quaternion rotation)
		{
			var map = new Dictionary<Object, Object>();
			GameObject copy = Copy((original as Component)?.gameObject ?? (GameObject)original, null, map);
			if (position.HasValue)
			{
				copy.transform.position = position.Value;
				copy.transform.rotation = rotation;
			}
			// References inside the copied hierarchy point to their copies.
			foreach (var c in map.Values.OfType<Component>())
				for (Type t = c.GetType(); t != null; t = t.BaseType)
					foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
						if (f.GetValue(c) is Object o && map.TryGetValue(o, out Object mapped)) f.SetValue(c, mapped);
			map.Values.OfType<Component>().ToList().ForEach(Awaken);
			return map[original];
		}

		static GameObject Copy(GameObject source, Transform parent, Dictionary<Object, Object> map)
		{
			var g = new GameObject(source.name) { tag = source.tag, active = source.active };
			Transform t = g.transform;
			t.parent = parent;
			t.localPosition = source.transform.localPosition;
			t.localRotation = source.transform.localRotation;
			t.localScale = source.transform.localScale;
			map[source] = g;
			map[source.transform] = t;
			foreach (var c in source.components.Skip(1))
			{
				Component k = c.Copy();
				k.gameObject = g;
				g.components.Add(k);
				map[c] = k;
			}
			foreach (var child in source.transform.children) Copy(child.gameObject, t, map);
			return g;
		}

		// Each physics step: bodies move, then new overlaps send enter messages and lasting trigger overlaps stay messages.
		internal static void Contacts(List<Collider> colliders)
		{
			var now = new HashSet<(Collider, Collider)>();
			for (int i = 0; i < colliders.Count; i++)
				for (int j = i + 1; j < colliders.Count; j++)
				{
					Collider a = colliders[i], b = colliders[j];
					Rigidbody body = a.attachedRigidbody;
					if (body is not null && body == b.attachedRigidbody || ignored.Contains((a, b)) || ignored.Contains((b, a))) continue;
					if (!a.Overlaps(b, out Vector3 point, out Vector3 normal)) continue;
					now.Add((a, b));
					bool trigger = a.isTrigger || b.isTrigger, entered = !overlaps.Contains((a, b));
					// Only enter messages, plus stay for triggers, are sent, and pairs with no
					// Rigidbody get them too. Unity also sends OnTriggerExit, OnCollisionStay and
					// OnCollisionExit, and needs a Rigidbody on at least one of the two colliders.
					if (trigger) Both(a, b, entered ? "OnTriggerEnter" : "OnTriggerStay", b, a);
					else if (entered) Both(a, b, "OnCollisionEnter", new Collision(b, point, normal), new Collision(a, point, -normal));
				}
			overlaps = now;
		}

		static void Both(Collider a, Collider b, string message, object toA, object toB)
		{
			Message(a.gameObject, message, new[] { toA }, SendMessageOptions.DontRequireReceiver, false);
			Message(b.gameObject, message, new[] { toB }, SendMessageOptions.DontRequireReceiver, false);
		}
	}
}
