// Stand-in for the Unity engine: GameObject (components, active state, layer, tag, Find, SendMessage).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public sealed class GameObject : Object
	{
		internal List<Component> comps = new List<Component>();
		internal bool self = true, keep;
		public int layer;
		public string tag = "Untagged";
		public Transform transform { get; }

		public GameObject(string name)
		{
			this.name = name;
			transform = new Transform { gameObject = this };
			comps.Add(transform);
			Host.objects.Add(this);
		}

		public bool activeSelf => self;
		public bool activeInHierarchy => self && ((object)transform.p == null || transform.p.gameObject.activeInHierarchy);
		public void SetActive(bool v) { self = v; if (v) Host.Wake(this); }

		public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));
		public Component AddComponent(Type t)
		{
			var c = (Component)Activator.CreateInstance(t, true);
			c.gameObject = this;
			comps.Add(c);
			if (c is MonoBehaviour m)
			{
				Host.behaviours.Add(m);
				if (Host.building) Host.pendingAwake.Add(m);
				else if (activeInHierarchy) Host.Awake(m);
			}
			return c;
		}

		public Component GetComponent(Type t) { foreach (Component c in comps) if (t.IsInstanceOfType(c)) return c; return null; }
		public T GetComponent<T>() where T : Component => GetComponent(typeof(T)) as T;
		public Component GetComponent(string t) { foreach (Component c in comps) if (c.GetType().Name == t) return c; return null; }
		public T[] GetComponents<T>() where T : Component => comps.FindAll(c => c is T).ConvertAll(c => (T)c).ToArray();
		public T GetComponentInChildren<T>() where T : Component { T[] a = GetComponentsInChildren<T>(); return a.Length > 0 ? a[0] : null; }
		public T[] GetComponentsInChildren<T>(bool includeInactive = false) where T : Component
		{
			var r = new List<T>();
			Collect(r, includeInactive);
			return r.ToArray();
		}
		void Collect<T>(List<T> r, bool inactive) where T : Component
		{
			if (!inactive && !activeInHierarchy) return;
			foreach (Component c in comps) if (c is T x) r.Add(x);
			foreach (Transform ch in transform.children) ch.gameObject.Collect(r, inactive);
		}

		public Renderer renderer => GetComponent<Renderer>();
		public Collider collider => GetComponent<Collider>();
		public Rigidbody rigidbody => GetComponent<Rigidbody>();
		public Animation animation => GetComponent<Animation>();
		public Camera camera => GetComponent<Camera>();

		/// <summary>
		/// Unlike Unity, which follows a name containing a slash as a path through the hierarchy,
		/// this stub compares the whole string with each object's own name, so a path finds
		/// nothing.
		/// </summary>
		public static GameObject Find(string n)
		{
			foreach (GameObject g in Host.objects) if (!g.dead && g.name == n && g.activeInHierarchy) return g;
			return null;
		}
		public void SendMessage(string m) => Host.Send(this, m, null, false, true);
		public void SendMessage(string m, object a) => Host.Send(this, m, a, true, true);
		public void SendMessage(string m, object a, SendMessageOptions o) => Host.Send(this, m, a, true, o == SendMessageOptions.RequireReceiver);
	}
}
