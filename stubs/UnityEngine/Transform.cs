// Stand-in for the Unity engine: Transform (hierarchy, local and world position, rotation and scale).
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Transform : Component, IEnumerable
	{
		internal Transform p;
		internal List<Transform> children = new List<Transform>();
		public Vector3 localPosition, localScale = Vector3.one;
		public Quaternion localRotation = Quaternion.identity;

		internal Transform() { }

		public Transform parent
		{
			get => p;
			set
			{
				if (ReferenceEquals(value, p)) return;
				Vector3 wp = position, ws = lossyScale;
				Quaternion wr = rotation;
				if ((object)p != null) p.children.Remove(this);
				p = value;
				if ((object)p != null) p.children.Add(this);
				position = wp;
				rotation = wr;
				localScale = Div(ws, (object)p == null ? Vector3.one : p.lossyScale);
				Host.Wake(gameObject);
			}
		}
		public Transform root => (object)p == null ? this : p.root;
		public Transform GetChild(int i) => children[i];
		/// <summary>
		/// Enumerates a copy of the child list, so reparenting children inside a foreach skips
		/// none; Unity's enumerator reads the live children by index.
		/// </summary>
		public IEnumerator GetEnumerator() => children.ToArray().GetEnumerator();
		public bool IsChildOf(Transform t) => ReferenceEquals(this, t) || ((object)p != null && p.IsChildOf(t));
		public Transform Find(string n)
		{
			Transform t = this;
			foreach (string s in n.Split('/'))
			{
				t = t.children.Find(c => c.name == s);
				if ((object)t == null) return null;
			}
			return t;
		}

		public Vector3 position
		{
			get => (object)p == null ? localPosition : p.TransformPoint(localPosition);
			set => localPosition = (object)p == null ? value : p.InverseTransformPoint(value);
		}
		public Quaternion rotation
		{
			get => (object)p == null ? localRotation : p.rotation * localRotation;
			set => localRotation = (object)p == null ? value : Quaternion.Inverse(p.rotation) * value;
		}
		public Vector3 lossyScale => (object)p == null ? localScale : Vector3.Scale(p.lossyScale, localScale);
		public Vector3 localEulerAngles { get => localRotation.eulerAngles; set => localRotation = Quaternion.Euler(value); }

		public Vector3 TransformPoint(Vector3 v)
		{
			Vector3 l = localPosition + localRotation * Vector3.Scale(localScale, v);
			return (object)p == null ? l : p.TransformPoint(l);
		}
		public Vector3 InverseTransformPoint(Vector3 w)
		{
			Vector3 l = (object)p == null ? w : p.InverseTransformPoint(w);
			return Div(Quaternion.Inverse(localRotation) * (l - localPosition), localScale);
		}
		public void Rotate(float x, float y, float z) => localRotation = localRotation * Quaternion.Euler(x, y, z);

		static Vector3 Div(Vector3 a, Vector3 b) => new Vector3(b.x == 0 ? a.x : a.x / b.x, b.y == 0 ? a.y : a.y / b.y, b.z == 0 ? a.z : a.z / b.z);
	}
}
