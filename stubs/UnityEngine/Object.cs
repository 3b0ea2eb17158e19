// Stand-in for the Unity engine: Object (null once destroyed, Destroy, FindObjectsOfType), Component, Behaviour.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Object
	{
		internal bool dead;
		public virtual string name { get; set; }

		static bool Null(Object o) => (object)o == null || o.dead;
		public static implicit operator bool(Object o) => !Null(o);
		public static bool operator ==(Object a, Object b) => Null(a) || Null(b) ? Null(a) && Null(b) : ReferenceEquals(a, b);
		public static bool operator !=(Object a, Object b) => !(a == b);
		public override bool Equals(object o) => ReferenceEquals(this, o);
		public override int GetHashCode() => base.GetHashCode();
		public override string ToString() => name + " (" + GetType().Name + ")";

		public static void Destroy(Object o) => Destroy(o, 0f);
		public static void Destroy(Object o, float t) { if ((object)o != null) Host.destroys.Add((o, Host.now + t)); }
		public static void DestroyImmediate(Object o) { if ((object)o != null) Host.Kill(o, true); }
		public static void DontDestroyOnLoad(Object o)
		{
			Transform t = o is GameObject g ? g.transform : (o as Component)?.transform;
			if ((object)t != null) t.root.gameObject.keep = true;
		}

		public static Object[] FindObjectsOfType(Type t)
		{
			var r = new List<Object>();
			foreach (GameObject g in Host.objects)
				if (!g.dead && g.activeInHierarchy)
				{
					if (t.IsInstanceOfType(g)) r.Add(g);
					foreach (Component c in g.comps) if (t.IsInstanceOfType(c)) r.Add(c);
				}
			Array a = Array.CreateInstance(t, r.Count);
			for (int i = 0; i < r.Count; i++) a.SetValue(r[i], i);
			return (Object[])a;
		}
		public static Object FindObjectOfType(Type t) { Object[] a = FindObjectsOfType(t); return a.Length > 0 ? a[0] : null; }
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform => gameObject.transform;
		public override string name { get => gameObject.name; set => gameObject.name = value; }
		public Renderer renderer => gameObject.renderer;
		public Collider collider => gameObject.collider;
		public Rigidbody rigidbody => gameObject.rigidbody;
		public Animation animation => gameObject.animation;
		public T GetComponent<T>() where T : Component => gameObject.GetComponent<T>();
		public Component GetComponent(string t) => gameObject.GetComponent(t);
		public T[] GetComponents<T>() where T : Component => gameObject.GetComponents<T>();
		public T GetComponentInChildren<T>() where T : Component => gameObject.GetComponentInChildren<T>();
		public T[] GetComponentsInChildren<T>(bool includeInactive = false) where T : Component => gameObject.GetComponentsInChildren<T>(includeInactive);
		public void SendMessage(string m) => gameObject.SendMessage(m);
	}

	public class Behaviour : Component
	{
		/// <summary>
		/// A plain field here, so switching it calls no OnEnable or OnDisable, unlike Unity, where
		/// setting enabled sends them.
		/// </summary>
		public bool enabled = true;
	}
}
