// Stand-in for Unity's GameObject: components, active state, Find by name, SendMessage.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine {
	public sealed class GameObject : Object {
		internal readonly List<Component> components = new List<Component>();
		internal bool activeSelf = true;
		internal bool awoken;

		public GameObject() : this("New Game Object") { }
		public GameObject(string name) : this(name, true) { }
		internal GameObject(string name, bool register) {
			this.name = name;
			var t = new Transform { gameObject = this };
			components.Add(t);
			if (register) { Engine.Register(this); awoken = true; }
		}

		public GameObject gameObject => this;
		public Transform transform => (Transform)components[0];

		public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
		public bool active { get => activeInHierarchy; set => SetActive(value); }
		public void SetActive(bool value) {
			if (activeSelf == value) return;
			bool was = activeInHierarchy;
			activeSelf = value;
			if (!was && activeInHierarchy) ActivateTree();
			else if (was && !activeInHierarchy) Engine.Deactivated(this);
		}

		// Awake and OnEnable for every component now active in this tree, as Unity does on activation.
		internal void ActivateTree() {
			if (!activeInHierarchy || destroyed) return;
			awoken = true;
			foreach (var c in components.ToArray())
				if (c is Behaviour b) Engine.Activate(b);
			foreach (var ch in transform.children.ToArray()) ch.gameObject.ActivateTree();
		}

		public Component AddComponent(Type type) {
			var c = (Component)Activator.CreateInstance(type, true);
			c.gameObject = this;
			components.Add(c);
			if (c is Behaviour b && awoken && activeInHierarchy) Engine.Activate(b);
			return c;
		}
		public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

		public Component GetComponent(Type type) {
			foreach (var c in components) if (!c.destroyed && type.IsInstanceOfType(c)) return c;
			return null;
		}
		public T GetComponent<T>() where T : class => GetComponent(typeof(T)) as T;
		/// <summary>
		/// Unity's overload without includeInactive leaves out components on inactive objects, but
		/// this one collects from every object in the tree, active or not.
		/// </summary>
		public T[] GetComponentsInChildren<T>() where T : Component {
			var list = new List<T>();
			Collect(this, list);
			return list.ToArray();
		}
		static void Collect<T>(GameObject g, List<T> list) where T : Component {
			foreach (var c in g.components) if (c is T t && !c.destroyed) list.Add(t);
			foreach (var ch in g.transform.children) Collect(ch.gameObject, list);
		}

		public static GameObject Find(string name) {
			if (name.Contains('/')) {
				string[] parts = name.TrimStart('/').Split('/', 2);
				foreach (var g in Engine.Roots()) if (g.name == parts[0] && g.activeInHierarchy) {
					var t = g.transform.Find(parts[1]);
					if (t != null && t.gameObject.activeInHierarchy) return t.gameObject;
				}
				return null;
			}
			foreach (var g in Engine.AllObjects()) if (g.name == name && g.activeInHierarchy) return g;
			return null;
		}

		/// <summary>
		/// Unity delivers no message to an inactive GameObject, but this stub calls the method on
		/// its components whether the object is active or not.
		/// </summary>
		public void SendMessage(string method, object value, SendMessageOptions options) {
			bool found = false;
			foreach (var c in components.ToArray())
				if (c is MonoBehaviour m && !c.destroyed && Engine.Call(m, method, value)) found = true;
			if (!found && options == SendMessageOptions.RequireReceiver)
				Debug.LogError("SendMessage " + method + " has no receiver on " + name);
		}
	}

	public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }
}
