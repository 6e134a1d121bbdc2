// The frame loop Unity runs and the game's code never calls, for the host (example/) and the tests:
// Awake when a component becomes active, OnEnable, Start before its first Update, Update, coroutines and invokes,
// LateUpdate, OnGUI, then destroys; a fixed time step per frame so runs repeat. It also delivers the input NGUI's
// camera would: Click sends OnClick to an object, Press sends OnPress(true/false) while Input reports the touch.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine {
	public static class Engine {
		public const float FrameTime = 1f / 30f;
		static readonly List<GameObject> roots = new List<GameObject>();
		static readonly HashSet<GameObject> rootSet = new HashSet<GameObject>();
		static readonly List<Behaviour> behaviours = new List<Behaviour>();
		static readonly List<Coroutine> coroutines = new List<Coroutine>();
		static readonly List<(MonoBehaviour b, string m, float at)> invokes = new List<(MonoBehaviour, string, float)>();
		static readonly List<(Object o, float at)> destroys = new List<(Object, float)>();
		static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

		/// <summary>Exceptions the game's scripts threw; Unity logs them and goes on, and so does this loop.</summary>
		public static readonly List<Exception> Errors = new List<Exception>();

		/// <summary>Forgets every object, as a new scene does; PlayerPrefs stay.</summary>
		public static void Reset() {
			roots.Clear(); rootSet.Clear(); behaviours.Clear(); coroutines.Clear(); invokes.Clear(); destroys.Clear(); Errors.Clear();
			// Unity's Time.time and frameCount keep counting through a scene load, but here Reset
			// sets both back to zero.
			Time.time = 0; Time.frameCount = 0;
			Input.touches.Clear(); Input.keysDown.Clear(); Input.keysUp.Clear();
			// Unity seeds Random differently on each launch and does not reseed it on a scene
			// load, but here every Reset restarts the same sequence.
			Random.InitState(1);
		}

		internal static void Register(GameObject g) { if (rootSet.Add(g)) roots.Add(g); }
		public static IEnumerable<GameObject> Roots() {
			foreach (var g in roots.ToArray()) if (!g.destroyed && g.transform.parent == null) yield return g;
		}
		public static IEnumerable<GameObject> AllObjects() {
			foreach (var r in Roots()) foreach (var g in Tree(r)) yield return g;
		}
		static IEnumerable<GameObject> Tree(GameObject g) {
			yield return g;
			foreach (var c in g.transform.children.ToArray()) foreach (var d in Tree(c.gameObject)) yield return d;
		}

		internal static MethodInfo Method(Type t, string name) {
			if (methods.TryGetValue((t, name), out var m)) return m;
			for (Type s = t; s != null && m == null; s = s.BaseType)
				foreach (var c in s.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (c.Name == name && c.GetParameters().Length <= 1) { m = c; if (c.GetParameters().Length == 0) break; }
			return methods[(t, name)] = m;
		}

		internal static bool Call(Behaviour b, string name, object arg = null) {
			var m = Method(b.GetType(), name);
			if (m == null) return false;
			try {
				object r = m.Invoke(b, m.GetParameters().Length == 0 ? null : new[] { arg });
				if (r is IEnumerator e && b is MonoBehaviour mb) StartCoroutine(mb, e);
			}
			catch (TargetInvocationException ex) { Fail(ex.InnerException); }
			return true;
		}

		static void Fail(Exception e) {
			Errors.Add(e);
			Console.Error.WriteLine("Exception: " + e);
		}

		internal static void Activate(Behaviour b) {
			var g = b.gameObject;
			if (b.destroyed || !g.awoken || !g.activeInHierarchy) return;
			if (!b.awoken) { b.awoken = true; behaviours.Add(b); Call(b, "Awake"); }
			if (b.enabled && !b.enabledCalled && !b.destroyed && g.activeInHierarchy) { b.enabledCalled = true; Call(b, "OnEnable"); }
		}
		internal static void Disable(Behaviour b) {
			if (!b.enabledCalled) return;
			b.enabledCalled = false;
			Call(b, "OnDisable");
		}
		internal static void Deactivated(GameObject g) {
			foreach (var t in Tree(g)) foreach (var c in t.components.ToArray()) if (c is Behaviour b) {
				Disable(b);
				if (b is MonoBehaviour mb) StopCoroutines(mb);
			}
		}

		static bool Live(Behaviour b) => !b.destroyed && b.enabledCalled && b.gameObject.activeInHierarchy;

		/// <summary>Runs one frame.</summary>
		public static void Frame() {
			Time.frameCount++;
			Time.time += FrameTime;
			var list = behaviours.ToArray();
			foreach (var b in list) if (Live(b) && !b.started) { b.started = true; Call(b, "Start"); }
			foreach (var b in list) if (Live(b) && b.started) Call(b, "Update");
			foreach (var c in coroutines.ToArray()) if (!c.done) Resume(c);
			coroutines.RemoveAll(c => c.done);
			foreach (var inv in invokes.ToArray()) {
				if (inv.at > Time.time + 1e-4f) continue;
				invokes.Remove(inv);
				if (inv.b.destroyed) continue;
				Call(inv.b, inv.m);
			}
			foreach (var b in list) if (Live(b) && b.started) Call(b, "LateUpdate");
			// OnGUI runs once per frame here, whereas Unity calls it once for each GUI event,
			// often several times a frame.
			foreach (var b in list) if (Live(b) && b.started) Call(b, "OnGUI");
			foreach (var d in destroys.ToArray()) if (d.at <= Time.time + 1e-4f) { destroys.Remove(d); DestroyNow(d.o); }
			behaviours.RemoveAll(b => b.destroyed);
			Input.EndFrame();
		}

		/// <summary>Runs n frames.</summary>
		public static void Frames(int n) { for (int i = 0; i < n; i++) Frame(); }

		/// <summary>A tap on an object, as NGUI's camera delivers it: OnPress(true), OnPress(false), OnClick.</summary>
		public static void Click(GameObject g) {
			if (!g || !g.activeInHierarchy) throw new InvalidOperationException("cannot click " + (g is null ? "null" : g.name) + ": not active");
			g.SendMessage("OnPress", true, SendMessageOptions.DontRequireReceiver);
			g.SendMessage("OnPress", false, SendMessageOptions.DontRequireReceiver);
			g.SendMessage("OnClick", null, SendMessageOptions.DontRequireReceiver);
		}

		/// <summary>A press (down) or release (up) on an object at a screen position; Input reports the touch meanwhile.</summary>
		public static void Press(GameObject g, bool down, Vector2 position) {
			if (!g || !g.activeInHierarchy) throw new InvalidOperationException("cannot press " + (g is null ? "null" : g.name) + ": not active");
			Input.touches.Clear();
			Input.touches.Add(new Touch { position = position, phase = down ? TouchPhase.Began : TouchPhase.Ended });
			g.SendMessage("OnPress", down, SendMessageOptions.DontRequireReceiver);
			if (!down) Input.releasing = true;
		}

		/// <summary>Moves the held touch to a new screen position (a drag).</summary>
		public static void Drag(Vector2 position) {
			if (Input.touches.Count == 0) return;
			Input.touches[0] = new Touch { position = position, phase = TouchPhase.Moved };
		}

		/// <summary>A key pressed in the next frame and released in the one after.</summary>
		public static void Key(KeyCode key) { Input.keysDown.Add(key); }

		internal static void ScheduleDestroy(Object o, float t) { destroys.Add((o, Time.time + t)); }
		static void DestroyNow(Object o) {
			if (o.destroyed) return;
			if (o is GameObject g) {
				bool was = g.activeInHierarchy;
				foreach (var t in Tree(g)) foreach (var c in t.components.ToArray()) if (c is Behaviour b) {
					if (was) Disable(b);
					if (b.awoken) Call(b, "OnDestroy");
				}
				foreach (var t in Tree(g)) { t.destroyed = true; foreach (var c in t.components) c.destroyed = true; }
				g.transform.SetParentRaw(null);
			}
			else if (o is Component c) {
				if (c is Transform) return;
				if (c is Behaviour b) { Disable(b); if (b.awoken) Call(b, "OnDestroy"); }
				c.destroyed = true;
				c.gameObject.components.Remove(c);
			}
			else o.destroyed = true;
		}

		internal static Coroutine StartCoroutine(MonoBehaviour b, IEnumerator routine) {
			var c = new Coroutine { owner = b };
			if (routine == null) { c.done = true; return c; }
			c.stack.Push(routine);
			Step(c);
			if (!c.done) coroutines.Add(c);
			return c;
		}
		internal static void StopCoroutines(MonoBehaviour b) {
			foreach (var c in coroutines) if (c.owner == (object)b) c.done = true;
		}

		static void Resume(Coroutine c) {
			if (c.owner.destroyed || !c.owner.gameObject.activeInHierarchy) { c.done = true; return; }
			if (c.resumeFrame > Time.frameCount || c.waitUntil > Time.time + 1e-4f) return;
			if (c.waitFor != null && !c.waitFor.done) return;
			if (c.waitWWW != null && !c.waitWWW.isDone) return;
			c.waitFor = null; c.waitWWW = null;
			Step(c);
		}

		static void Step(Coroutine c) {
			while (c.stack.Count > 0 && !c.done) {
				var e = c.stack.Peek();
				bool more;
				try { more = e.MoveNext(); }
				catch (Exception ex) { Fail(ex); c.done = true; return; }
				if (!more) { c.stack.Pop(); continue; }
				switch (e.Current) {
					case WaitForSeconds w: c.waitUntil = Time.time + w.seconds; c.resumeFrame = Time.frameCount + 1; return;
					case Coroutine other: c.waitFor = other; c.resumeFrame = Time.frameCount + 1; return;
					case IEnumerator inner: c.stack.Push(inner); continue;
					case WWW www: c.waitWWW = www; c.resumeFrame = Time.frameCount + 1; return;
					default: c.resumeFrame = Time.frameCount + 1; return;
				}
			}
			c.done = true;
		}

		internal static void Invoke(MonoBehaviour b, string m, float time) { invokes.Add((b, m, Time.time + time)); }
	}
}
