// Stand-in for Unity's Object: names, Instantiate (deep copy of a GameObject hierarchy, references inside the copy
// pointed at the copies), Destroy at the end of the frame, and Unity's null rule (a destroyed object == null).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine {
	public class Object {
		internal bool destroyed;
		string _name = "";
		public virtual string name { get => _name; set => _name = value; }

		public static bool operator ==(Object a, Object b) {
			bool an = a is null || a.destroyed, bn = b is null || b.destroyed;
			if (an || bn) return an && bn;
			return ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) => !(a == b);
		public static implicit operator bool(Object o) => !(o is null) && !o.destroyed;
		public override bool Equals(object o) => o is Object u ? this == u : o == null && destroyed;
		public override int GetHashCode() => base.GetHashCode();
		public override string ToString() => name + " (" + GetType().Name + ")";

		public static void Destroy(Object o) { Destroy(o, 0); }
		public static void Destroy(Object o, float t) {
			if (o) Engine.ScheduleDestroy(o, t);
		}
		public static void DestroyObject(Object o) { Destroy(o); }
		public static void DestroyObject(Object o, float t) { Destroy(o, t); }
		/// <summary>
		/// The body is empty, so Engine.Reset forgets this object like any other, unlike Unity,
		/// which keeps it through a scene load.
		/// </summary>
		public static void DontDestroyOnLoad(Object o) { }

		public static Object Instantiate(Object original) {
			if (original is GameObject go) return Clone(go, null);
			if (original is Component c) return Clone(c.gameObject, null).GetComponent(c.GetType());
			// Any other Object, such as a Material or AudioClip, comes back as itself rather than
			// a copy, unlike Unity, which clones it.
			return original;
		}
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) {
			Object o = Instantiate(original);
			Transform t = o is GameObject g ? g.transform : ((Component)o).transform;
			t.position = position;
			t.rotation = rotation;
			return o;
		}
		public static T Instantiate<T>(T original) where T : Object => (T)Instantiate((Object)original);

		static GameObject Clone(GameObject original, Transform parent) {
			var map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
			var copy = CopyTree(original, map);
			copy.transform.SetParentRaw(parent);
			foreach (var pair in map)
				if (pair.Key is Component oc && !(oc is Transform))
					CopyFields(oc, (Component)pair.Value, map);
			copy.name = original.name + "(Clone)";
			Engine.Register(copy);
			copy.ActivateTree();
			return copy;
		}

		static GameObject CopyTree(GameObject src, Dictionary<object, object> map) {
			var dst = new GameObject(src.name, false);
			dst.activeSelf = src.activeSelf;
			map[src] = dst;
			map[src.transform] = dst.transform;
			dst.transform.CopyLocal(src.transform);
			foreach (var c in src.components) {
				if (c is Transform || c.destroyed) continue;
				var nc = (Component)Activator.CreateInstance(c.GetType(), true);
				nc.gameObject = dst;
				dst.components.Add(nc);
				map[c] = nc;
			}
			foreach (var child in src.transform.children.ToArray()) {
				if (child.destroyed) continue;
				var cc = CopyTree(child.gameObject, map);
				cc.transform.SetParentRaw(dst.transform);
			}
			return dst;
		}

		// Unity copies the serialized fields: public ones and [SerializeField] ones.
		static void CopyFields(Component src, Component dst, Dictionary<object, object> map) {
			if (src is Behaviour sb) ((Behaviour)dst).enabledRaw = sb.enabled;
			for (Type t = src.GetType(); t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType) {
				foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
					if (!f.IsPublic && f.GetCustomAttribute<SerializeField>() == null && !f.DeclaringType.Assembly.Equals(typeof(Object).Assembly)) continue;
					if (f.IsInitOnly) continue;
					f.SetValue(dst, Remap(f.GetValue(src), map));
				}
			}
		}

		static object Remap(object v, Dictionary<object, object> map) {
			if (v == null) return null;
			if (map.TryGetValue(v, out var m)) return m;
			if (v is Array a) {
				var na = (Array)a.Clone();
				for (int i = 0; i < na.Length; i++) na.SetValue(Remap(a.GetValue(i), map), i);
				return na;
			}
			if (v is IList l && v.GetType().IsGenericType) {
				var nl = (IList)Activator.CreateInstance(v.GetType());
				foreach (var e in l) nl.Add(Remap(e, map));
				return nl;
			}
			// A field holding an instance of a plain class is shared between the original and the
			// copy here, while Unity serializes such [Serializable] values so its copy gets its
			// own.
			return v;
		}
	}

	[AttributeUsage(AttributeTargets.Field)]
	public class SerializeField : Attribute { }
}
