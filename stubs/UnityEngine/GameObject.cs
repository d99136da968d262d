// Stand-in for Unity's engine: GameObject (components, active state, Find by name or path, tags, SendMessage).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

	public sealed class GameObject : Object
	{
		internal readonly List<Component> comps = new List<Component>();
		internal bool self = true, live = true;
		readonly Transform t;
		public int layer;
		/// <summary>
		/// Any string can be assigned here, while Unity throws when the tag is not defined in its
		/// tag list.
		/// </summary>
		public string tag = "Untagged";

		public GameObject() : this("New Game Object") { }
		public GameObject(string name)
		{
			this.name = name;
			t = new Transform();
			t.go = this;
			comps.Add(t);
			Engine.objects.Add(this);
		}

		public Transform transform { get { return t; } }
		public GameObject gameObject { get { return this; } }
		public bool activeSelf { get { return self; } }
		public bool activeInHierarchy { get { return live; } }

		public void SetActive(bool value)
		{
			if (self == value || destroyed) return;
			self = value;
			Engine.Refresh(this);
		}

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
		public Component AddComponent(Type type)
		{
			if (destroyed) return null;
			foreach (RequireComponent r in type.GetCustomAttributes(typeof(RequireComponent), true))
				foreach (Type need in new Type[] { r.m_Type0, r.m_Type1, r.m_Type2 })
					if (need != null && !need.IsAbstract && GetComponent(need) == null) AddComponent(need);
			Component c = (Component)Activator.CreateInstance(type);
			c.go = this;
			comps.Add(c);
			MonoBehaviour b = c as MonoBehaviour;
			if ((object)b != null)
			{
				Engine.Register(b);
				if (live) Engine.Awake(b);
			}
			return c;
		}

		public T GetComponent<T>()
		{
			for (int i = 0; i < comps.Count; i++)
				if (comps[i] is T x) return x;
			return default(T);
		}
		public Component GetComponent(Type type)
		{
			for (int i = 0; i < comps.Count; i++)
				if (type.IsInstanceOfType(comps[i])) return comps[i];
			return null;
		}

		// to every script on the object that has the method (private and inherited ones too); none when the object is inactive
		public void SendMessage(string methodName, SendMessageOptions options = SendMessageOptions.RequireReceiver) { Engine.Send(this, methodName, null, options); }
		public void SendMessage(string methodName, object value, SendMessageOptions options = SendMessageOptions.RequireReceiver) { Engine.Send(this, methodName, value, options); }

		// an active object by name, "parent/child" path, or "/root/child" path
		public static GameObject Find(string name)
		{
			bool rooted = name.StartsWith("/");
			if (rooted) name = name.Substring(1);
			int cut = name.IndexOf('/');
			string first = cut < 0 ? name : name.Substring(0, cut);
			foreach (GameObject g in Engine.objects)
			{
				if (!g.live || g.name != first || (rooted && (object)g.t.p != null)) continue;
				Transform r = cut < 0 ? g.t : g.t.Find(name.Substring(cut + 1));
				if ((object)r != null && r.go.live) return r.go;
			}
			return null;
		}

		/// <summary>
		/// A tag that is not defined gives an empty array in this stub, unlike Unity, which throws
		/// a UnityException.
		/// </summary>
		public static GameObject[] FindGameObjectsWithTag(string tag)
		{
			List<GameObject> l = new List<GameObject>();
			foreach (GameObject g in Engine.objects) if (g.live && g.tag == tag) l.Add(g);
			return l.ToArray();
		}
	}
}
