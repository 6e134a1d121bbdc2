// Stand-in for Unity's Component, Behaviour and MonoBehaviour: the object they sit on, enabled state, coroutines,
// Invoke and SendMessage. The engine loop (Engine.cs) calls their Awake/OnEnable/Start/Update/LateUpdate by name.
using System;
using System.Collections;

namespace UnityEngine {
	public class Component : Object {
		public GameObject gameObject { get; internal set; }
		public Transform transform => gameObject.transform;
		public override string name { get => gameObject.name; set => gameObject.name = value; }
		public Component GetComponent(Type type) => gameObject.GetComponent(type);
		public T GetComponent<T>() where T : class => gameObject.GetComponent<T>();
		public T[] GetComponentsInChildren<T>() where T : Component => gameObject.GetComponentsInChildren<T>();
	}

	public class Behaviour : Component {
		bool _enabled = true;
		internal bool awoken, enabledCalled, started;
		internal bool enabledRaw { set => _enabled = value; }
		public bool enabled {
			get => _enabled;
			set {
				if (_enabled == value) return;
				_enabled = value;
				if (value) Engine.Activate(this);
				else Engine.Disable(this);
			}
		}
	}

	public class MonoBehaviour : Behaviour {
		public Coroutine StartCoroutine(IEnumerator routine) => Engine.StartCoroutine(this, routine);
		public Coroutine StartCoroutine(string method) => StartCoroutine(method, null);
		public Coroutine StartCoroutine(string method, object value) {
			var m = Engine.Method(GetType(), method);
			if (m == null) { Debug.LogError("Coroutine '" + method + "' couldn't be started"); return null; }
			var r = (IEnumerator)m.Invoke(this, m.GetParameters().Length == 0 ? null : new[] { value });
			return Engine.StartCoroutine(this, r);
		}
		public void Invoke(string method, float time) { Engine.Invoke(this, method, time); }
		public static void print(object message) { Debug.Log(message); }
	}

	/// <summary>
	/// Unity's Coroutine derives from YieldInstruction; this one does not, so it cannot be passed
	/// where a YieldInstruction is expected.
	/// </summary>
	public sealed class Coroutine {
		internal MonoBehaviour owner;
		internal readonly System.Collections.Generic.Stack<IEnumerator> stack = new System.Collections.Generic.Stack<IEnumerator>();
		internal float waitUntil;
		internal int resumeFrame;
		internal WWW waitWWW;
		internal Coroutine waitFor;
		internal bool done;
	}

	public class YieldInstruction { }
	public sealed class WaitForSeconds : YieldInstruction {
		internal float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}
}
