// Stand-in for Unity's engine: Transform (hierarchy in order, local and world position/rotation/scale, Find by path).
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Transform : Component, IEnumerable
	{
		internal Transform p;
		internal readonly List<Transform> kids = new List<Transform>();
		Vector3 lp, ls = Vector3.one;
		Quaternion lr = Quaternion.identity;

		public Vector3 localPosition { get { return lp; } set { lp = value; } }
		public Quaternion localRotation { get { return lr; } set { lr = value; } }
		public Vector3 localScale { get { return ls; } set { ls = value; } }

		public Transform parent { get { return p; } set { SetParent(value, true); } }
		public Transform root { get { Transform r = this; while ((object)r.p != null) r = r.p; return r; } }

		public void SetParent(Transform parent) { SetParent(parent, true); }
		// keeps the world position, rotation and scale unless told otherwise, as Unity does
		public void SetParent(Transform parent, bool worldPositionStays)
		{
			if ((object)parent == p || destroyed) return;
			for (Transform a = parent; (object)a != null; a = a.p)
				if ((object)a == this) { Debug.LogError("Can't make " + name + " a child of its own descendant"); return; }
			Vector3 wp = position, ws = lossyScale;
			Quaternion wr = rotation;
			if ((object)p != null) p.kids.Remove(this);
			p = parent;
			if ((object)parent != null) parent.kids.Add(this);
			if (worldPositionStays)
			{
				rotation = wr;
				position = wp;
				if ((object)parent != null)
				{
					Vector3 s = parent.lossyScale;
					// Divides each axis of the world scale by the parent's lossy scale and ignores
					// the parent's rotation, whereas Unity solves the scale through the parent's
					// whole matrix, so under a rotated, unevenly scaled parent the two can differ.
					ws = new Vector3(Matrix4x4.Inv(s.x) * ws.x, Matrix4x4.Inv(s.y) * ws.y, Matrix4x4.Inv(s.z) * ws.z);
				}
				ls = ws;
			}
			Engine.Refresh(go);
		}

		public Matrix4x4 localToWorldMatrix
		{
			get { Matrix4x4 m = Matrix4x4.TRS(lp, lr, ls); return (object)p == null ? m : p.localToWorldMatrix * m; }
		}
		public Matrix4x4 worldToLocalMatrix
		{
			get { Matrix4x4 m = Matrix4x4.InverseTRS(lp, lr, ls); return (object)p == null ? m : m * p.worldToLocalMatrix; }
		}
		public Vector3 position
		{
			get { return (object)p == null ? lp : p.localToWorldMatrix.MultiplyPoint3x4(lp); }
			set { lp = (object)p == null ? value : p.worldToLocalMatrix.MultiplyPoint3x4(value); }
		}
		public Quaternion rotation
		{
			get { return (object)p == null ? lr : p.rotation * lr; }
			set { lr = (object)p == null ? value : Quaternion.Inverse(p.rotation) * value; }
		}
		public Vector3 lossyScale { get { return (object)p == null ? ls : Vector3.Scale(p.lossyScale, ls); } }

		// a child by name, or a path of names "a/b/c" (inactive ones included)
		public Transform Find(string path)
		{
			Transform t = this;
			foreach (string part in path.Split('/'))
			{
				if (part.Length == 0) continue;
				Transform next = null;
				foreach (Transform k in t.kids) if (k.go.name == part) { next = k; break; }
				if ((object)next == null) return null;
				t = next;
			}
			return t;
		}

		public IEnumerator GetEnumerator() { return new Children(this); }

		class Children : IEnumerator
		{
			readonly Transform t;
			int i = -1;
			public Children(Transform t) { this.t = t; }
			public object Current { get { return t.kids[i]; } }
			public bool MoveNext() { return ++i < t.kids.Count; }
			public void Reset() { i = -1; }
		}
	}
}
