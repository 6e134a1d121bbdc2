// Stand-in for Unity's Transform: the hierarchy (parent, children, Find by path) and local/world position,
// rotation and scale.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine {
	public sealed class Transform : Component, IEnumerable {
		internal readonly List<Transform> children = new List<Transform>();
		Transform _parent;
		public Vector3 localPosition;
		public Vector3 localScale = Vector3.one;
		public Quaternion localRotation = Quaternion.identity;

		internal void CopyLocal(Transform t) { localPosition = t.localPosition; localScale = t.localScale; localRotation = t.localRotation; }

		internal void SetParentRaw(Transform p) {
			_parent?.children.Remove(this);
			_parent = p;
			p?.children.Add(this);
		}

		public Transform parent {
			get => _parent;
			set => SetParent(value, true);
		}
		public void SetParent(Transform p) { SetParent(p, true); }
		public void SetParent(Transform p, bool worldPositionStays) {
			if (p == _parent) return;
			Vector3 pos = position; Quaternion rot = rotation; Vector3 scale = lossyScale;
			bool was = gameObject.activeInHierarchy;
			SetParentRaw(p);
			if (worldPositionStays) {
				position = pos; rotation = rot;
				Vector3 ps = p == null ? Vector3.one : p.lossyScale;
				localScale = new Vector3(Div(scale.x, ps.x), Div(scale.y, ps.y), Div(scale.z, ps.z));
			}
			if (!was && gameObject.activeInHierarchy && gameObject.awoken) gameObject.ActivateTree();
			else if (was && !gameObject.activeInHierarchy) Engine.Deactivated(gameObject);
		}
		static float Div(float a, float b) => b == 0 ? a : a / b;

		public int childCount => children.Count;
		public Transform GetChild(int i) => children[i];
		public IEnumerator GetEnumerator() => children.ToArray().GetEnumerator();
		public void DetachChildren() { foreach (var c in children.ToArray()) c.SetParent(null, true); }

		public Transform Find(string path) {
			Transform t = this;
			foreach (var part in path.Split('/')) {
				Transform next = null;
				foreach (var c in t.children) if (c.name == part && !c.destroyed) { next = c; break; }
				if (next == null) return null;
				t = next;
			}
			return t;
		}

		public Quaternion rotation {
			get => _parent == null ? localRotation : _parent.rotation * localRotation;
			set {
				Quaternion p = _parent == null ? Quaternion.identity : _parent.rotation;
				localRotation = new Quaternion(-p.x, -p.y, -p.z, p.w) * value;
			}
		}
		public Vector3 lossyScale => _parent == null ? localScale : Vector3.Scale(_parent.lossyScale, localScale);
		public Vector3 position {
			get => _parent == null ? localPosition : _parent.TransformPoint(localPosition);
			set => localPosition = _parent == null ? value : _parent.InverseTransformPoint(value);
		}
		public Vector3 TransformPoint(Vector3 p) => position + rotation * Vector3.Scale(lossyScale, p);
		public Vector3 InverseTransformPoint(Vector3 p) {
			Quaternion r = rotation;
			Vector3 v = new Quaternion(-r.x, -r.y, -r.z, r.w) * (p - position);
			Vector3 s = lossyScale;
			return new Vector3(Div(v.x, s.x), Div(v.y, s.y), Div(v.z, s.z));
		}
		public Vector3 eulerAngles { get => rotation.eulerAngles; set => rotation = Quaternion.Euler(value); }
		public Vector3 localEulerAngles { get => localRotation.eulerAngles; set => localRotation = Quaternion.Euler(value); }

		public void Rotate(Vector3 euler) { localRotation = localRotation * Quaternion.Euler(euler); }
		public void Rotate(float x, float y, float z) { Rotate(new Vector3(x, y, z)); }
		public void Rotate(Vector3 axis, float angle) { localRotation = localRotation * Quaternion.AngleAxis(angle, axis); }
		/// <summary>
		/// Adds localRotation * (x, y, z) to localPosition, so a scaled parent scales the step,
		/// while Unity's Translate moves the world position along the world-rotated vector,
		/// unaffected by scale.
		/// </summary>
		public void Translate(float x, float y, float z) { localPosition += localRotation * new Vector3(x, y, z); }
	}
}
