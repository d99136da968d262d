// Stand-in for Unity's engine: the player loop (frames at a fixed step, lifecycle messages, coroutines, end-of-frame destroys),
// Instantiate, SendMessage, and the plain entry the host and the tests drive it with (Engine; not Unity API).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		public static float Step = 1f / 30f;
		public static List<string> Log = new List<string>();
		public static bool Quit;
		public static Action<Vector2> TouchHandler;
		// layer names for LayerMask.NameToLayer (Unity's built-in ones; the host may name the others)
		public static string[] Layers = BuiltinLayers();

		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
		internal static readonly List<Coroutine> running = new List<Coroutine>();
		internal static readonly List<Object> doomed = new List<Object>();
		static bool endPhase, killed;

		// === the entry ===
		public static void Frame()
		{
			Time.Advance(Step);
			for (int i = 0; i < behaviours.Count; i++)
			{
				MonoBehaviour b = behaviours[i];
				if (b.started || !b.awoken || b.destroyed || !b.enabled || !b.go.live || doomed.Contains(b.go)) continue;
				b.started = true;
				Call(b, Lifecycle(b.GetType()).start, null);
			}
			int n = behaviours.Count;
			for (int i = 0; i < n; i++)
			{
				MonoBehaviour b = behaviours[i];
				if (b.update != null && b.started && !b.destroyed && b.enabled && b.go.live) Run(b.update);
			}
			Steps(false);
			n = behaviours.Count;
			for (int i = 0; i < n; i++)
			{
				MonoBehaviour b = behaviours[i];
				if (b.late != null && b.started && !b.destroyed && b.enabled && b.go.live) Run(b.late);
			}
			endPhase = true;
			Steps(true);
			endPhase = false;
			for (int i = 0; i < doomed.Count; i++) Kill(doomed[i]);
			doomed.Clear();
			if (killed)
			{
				killed = false;
				objects.RemoveAll(g => g.destroyed);
				behaviours.RemoveAll(b => b.destroyed);
			}
			running.RemoveAll(c => c.done);
			PlayerPrefs.Flush();
			Input.keys.Clear();
		}

		public static void Run(float seconds)
		{
			int n = (int)Math.Ceiling(seconds / Step - 1e-4);
			for (int i = 0; i < n && !Quit; i++) Frame();
		}

		// down and up within one frame, then that frame runs
		public static void Press(string key)
		{
			Input.keys.Add(key);
			Frame();
		}

		public static void Touch(float x, float y)
		{
			Input.mousePosition = new Vector3(x, y, 0);
			if (TouchHandler != null)
			{
				try { TouchHandler(new Vector2(x, y)); }
				catch (Exception e) { Error(e); }
			}
			Frame();
		}

		// forget every object and coroutine; time, input, screen and the log start over; PlayerPrefs are read again on next use
		public static void Reset()
		{
			PlayerPrefs.Forget();
			foreach (GameObject g in objects)
			{
				foreach (Component c in g.comps) c.destroyed = true;
				g.destroyed = true;
				g.live = false;
			}
			objects.Clear();
			behaviours.Clear();
			running.Clear();
			doomed.Clear();
			Time.Clear();
			Input.keys.Clear();
			Input.mousePosition = Vector3.zero;
			Screen.SetResolution(1067, 640, false);
			Quit = false;
			TouchHandler = null;
			Log.Clear();
		}

		static string[] BuiltinLayers()
		{
			string[] l = new string[32];
			l[0] = "Default"; l[1] = "TransparentFX"; l[2] = "Ignore Raycast"; l[4] = "Water"; l[5] = "UI";
			return l;
		}

		// === messages, found by name (private and inherited ones too), cached per type ===
		class Messages { public MethodInfo awake, start, update, late; }
		static readonly Dictionary<Type, Messages> lifecycles = new Dictionary<Type, Messages>();
		static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

		internal static MethodInfo Method(Type type, string name)
		{
			MethodInfo r;
			if (methods.TryGetValue((type, name), out r)) return r;
			for (Type t = type; r == null && t != null && t != typeof(MonoBehaviour); t = t.BaseType)
				foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (m.Name == name && !m.ContainsGenericParameters && m.GetParameters().Length <= 1) { r = m; break; }
			methods[(type, name)] = r;
			return r;
		}

		/// <summary>
		/// Only Awake, Start, Update and LateUpdate are looked up. Unlike Unity, this loop never
		/// calls OnEnable, OnDisable, OnDestroy or FixedUpdate on its own.
		/// </summary>
		static Messages Lifecycle(Type type)
		{
			Messages m;
			if (!lifecycles.TryGetValue(type, out m))
			{
				m = new Messages();
				m.awake = NoArg(type, "Awake");
				m.start = NoArg(type, "Start");
				m.update = NoArg(type, "Update");
				m.late = NoArg(type, "LateUpdate");
				lifecycles[type] = m;
			}
			return m;
		}

		static MethodInfo NoArg(Type type, string name)
		{
			MethodInfo m = Method(type, name);
			return m != null && m.GetParameters().Length == 0 ? m : null;
		}

		internal static object[] Args(MethodInfo m, object value)
		{
			ParameterInfo[] ps = m.GetParameters();
			if (ps.Length == 0) return null;
			Type t = ps[0].ParameterType;
			if (value == null) return new object[] { t.IsValueType ? Activator.CreateInstance(t) : null };
			if (!t.IsInstanceOfType(value))
			{
				try { value = Convert.ChangeType(value, t, CultureInfo.InvariantCulture); }
				catch (Exception) { }
			}
			return new object[] { value };
		}

		static void Call(MonoBehaviour b, MethodInfo m, object[] args)
		{
			if (m == null) return;
			try
			{
				IEnumerator e = m.Invoke(b, args) as IEnumerator;
				if (e != null) b.StartCoroutine(e);
			}
			catch (Exception e) { Error(e); }
		}

		static void Run(Action a)
		{
			try { a(); }
			catch (Exception e) { Error(e); }
		}

		static Action Bind(MonoBehaviour b, MethodInfo m)
		{
			if (m == null) return null;
			if (m.ReturnType == typeof(void)) return (Action)Delegate.CreateDelegate(typeof(Action), b, m);
			return () => Call(b, m, null);
		}

		// an exception in a script is logged, as Unity does, and the loop goes on
		internal static void Error(Exception e)
		{
			while (e is TargetInvocationException && e.InnerException != null) e = e.InnerException;
			// Keeps only the first three stack-trace lines in the log entry, whereas Unity's
			// console entry carries the whole trace.
			string at = "";
			if (e.StackTrace != null)
			{
				string[] lines = e.StackTrace.Split('\n');
				for (int i = 0; i < lines.Length && i < 3; i++) at += " " + lines[i].Trim();
			}
			Log.Add("ERROR: " + e.GetType().Name + ": " + e.Message + at);
		}

		internal static void Send(GameObject g, string method, object value, SendMessageOptions options)
		{
			if (!g || !g.live) return;
			bool any = false;
			List<Component> cs = g.comps;
			int n = cs.Count;
			for (int i = 0; i < n && i < cs.Count; i++)
			{
				MonoBehaviour b = cs[i] as MonoBehaviour;
				if ((object)b == null || b.destroyed) continue;
				MethodInfo m = Method(b.GetType(), method);
				if (m == null) continue;
				any = true;
				Call(b, m, Args(m, value));
			}
			if (!any && options == SendMessageOptions.RequireReceiver)
				Debug.LogError("SendMessage " + method + " has no receiver!");
		}

		// === lifecycle ===
		internal static void Register(MonoBehaviour b)
		{
			Messages m = Lifecycle(b.GetType());
			b.update = Bind(b, m.update);
			b.late = Bind(b, m.late);
			behaviours.Add(b);
		}

		internal static void Awake(MonoBehaviour b)
		{
			b.awoken = true;
			Call(b, Lifecycle(b.GetType()).awake, null);
		}

		// after SetActive or a parent change: Awake for what became active, coroutines stop with what became inactive
		internal static void Refresh(GameObject g)
		{
			List<MonoBehaviour> wake = new List<MonoBehaviour>();
			bool lost = false;
			Walk(g.transform, wake, ref lost);
			if (lost)
				foreach (Coroutine c in running)
					if (!c.done && !c.owner.go.live) c.done = true;
			foreach (MonoBehaviour b in wake)
				if (!b.awoken && !b.destroyed && b.go.live) Awake(b);
		}

		static void Walk(Transform t, List<MonoBehaviour> wake, ref bool lost)
		{
			GameObject g = t.go;
			bool now = g.self && !g.destroyed && ((object)t.p == null || t.p.go.live);
			if (now == g.live) return;
			g.live = now;
			if (!now) lost = true;
			else
				foreach (Component c in g.comps)
				{
					MonoBehaviour b = c as MonoBehaviour;
					if ((object)b != null && !b.awoken) wake.Add(b);
				}
			foreach (Transform k in t.kids) Walk(k, wake, ref lost);
		}

		internal static void Kill(Object o)
		{
			if ((object)o == null || o.destroyed) return;
			GameObject g = o as GameObject;
			Component comp = o as Component;
			if ((object)comp != null)
			{
				if (comp is Transform) { Debug.LogError("Destroying the Transform of '" + comp.name + "' is not permitted"); return; }
				comp.destroyed = true;
				comp.go.comps.Remove(comp);
				killed = true;
				return;
			}
			if ((object)g == null) { o.destroyed = true; return; }
			Transform t = g.transform;
			for (int i = t.kids.Count - 1; i >= 0; i--) Kill(t.kids[i].go);
			foreach (Component c in g.comps) c.destroyed = true;
			g.destroyed = true;
			g.live = false;
			killed = true;
			if ((object)t.p != null)
			{
				t.p.kids.Remove(t);
				t.p = null;
			}
		}

		internal static List<Object> FindAll(Type type, bool first)
		{
			List<Object> l = new List<Object>();
			foreach (GameObject g in objects)
			{
				if (!g.live) continue;
				if (type.IsInstanceOfType(g)) l.Add(g);
				foreach (Component c in g.comps)
					if (type.IsInstanceOfType(c)) l.Add(c);
				if (first && l.Count > 0) break;
			}
			return l;
		}

		// === Instantiate: a deep copy of the hierarchy; references into it point into the copy ===
		static readonly Dictionary<Type, FieldInfo[]> fields = new Dictionary<Type, FieldInfo[]>();

		internal static Object Clone(Object original)
		{
			if ((object)original == null) throw new ArgumentException("The Object you want to instantiate is null.");
			Component comp = original as Component;
			GameObject g = (object)comp != null ? comp.go : original as GameObject;
			if ((object)g == null) return original.Copy();
			Dictionary<Object, Object> map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
			List<Component> sources = new List<Component>();
			GameObject copy = CopyTree(g, null, map, sources);
			copy.name = g.name + "(Clone)";
			foreach (Component c in sources) CopyFields(c, (Component)map[c], map);
			foreach (Component c in sources)
			{
				MonoBehaviour b = map[c] as MonoBehaviour;
				if ((object)b != null) Register(b);
			}
			Refresh(copy);
			return (object)comp != null ? map[comp] : copy;
		}

		static GameObject CopyTree(GameObject s, Transform parent, Dictionary<Object, Object> map, List<Component> sources)
		{
			GameObject d = new GameObject(s.name);
			d.live = false;
			d.self = s.self;
			d.layer = s.layer;
			d.tag = s.tag;
			Transform st = s.transform, dt = d.transform;
			dt.localPosition = st.localPosition;
			dt.localRotation = st.localRotation;
			dt.localScale = st.localScale;
			if ((object)parent != null)
			{
				dt.p = parent;
				parent.kids.Add(dt);
			}
			map[s] = d;
			map[st] = dt;
			foreach (Component c in s.comps)
			{
				if (c is Transform) continue;
				Component n = (Component)Activator.CreateInstance(c.GetType());
				n.go = d;
				d.comps.Add(n);
				map[c] = n;
				sources.Add(c);
			}
			foreach (Transform k in st.kids) CopyTree(k.go, dt, map, sources);
			return d;
		}

		/// <summary>
		/// Copies every declared instance field, private and non-serialized ones included. Unity's
		/// Instantiate copies only serialized fields and leaves the others at their initial values.
		/// </summary>
		static void CopyFields(Component s, Component d, Dictionary<Object, Object> map)
		{
			for (Type t = s.GetType(); t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType)
				foreach (FieldInfo f in Fields(t)) f.SetValue(d, CopyValue(f.GetValue(s), map));
			Behaviour b = s as Behaviour;
			if ((object)b != null) ((Behaviour)d).enabled = b.enabled;
		}

		// instance fields, private ones too; not delegates/events (the copy keeps its own)
		static FieldInfo[] Fields(Type t)
		{
			FieldInfo[] r;
			if (!fields.TryGetValue(t, out r))
			{
				List<FieldInfo> l = new List<FieldInfo>();
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (!typeof(Delegate).IsAssignableFrom(f.FieldType)) l.Add(f);
				fields[t] = r = l.ToArray();
			}
			return r;
		}

		static object CopyValue(object v, Dictionary<Object, Object> map)
		{
			Object o = v as Object;
			if ((object)o != null)
			{
				Object m;
				return map.TryGetValue(o, out m) ? m : o;
			}
			Array a = v as Array;
			if (a != null)
			{
				Array n = (Array)a.Clone();
				if (a.Rank == 1 && !a.GetType().GetElementType().IsValueType)
					for (int i = 0; i < n.Length; i++) n.SetValue(CopyValue(a.GetValue(i), map), i);
				return n;
			}
			IList list = v as IList;
			if (list != null && v.GetType().IsGenericType && v.GetType().GetGenericTypeDefinition() == typeof(List<>))
			{
				IList n = (IList)Activator.CreateInstance(v.GetType());
				foreach (object x in list) n.Add(CopyValue(x, map));
				return n;
			}
			// Any other reference value, such as a dictionary or an instance of a plain
			// serializable class, is shared with the original. Unity serializes serializable class
			// instances into fresh copies.
			return v;
		}

		// === coroutines ===
		internal static Coroutine StartRoutine(MonoBehaviour b, IEnumerator it, string name)
		{
			if (it == null || b.destroyed) return null;
			if (!b.go.live)
			{
				Debug.LogError("Coroutine couldn't be started because the game object '" + b.name + "' is inactive!");
				return null;
			}
			Coroutine c = new Coroutine();
			c.owner = b;
			c.it = it;
			c.name = name;
			running.Add(c);
			Resume(c);
			return c;
		}

		static void Resume(Coroutine c)
		{
			bool more;
			try { more = c.it.MoveNext(); }
			catch (Exception e)
			{
				Error(e);
				c.done = true;
				return;
			}
			if (c.done) return;
			if (!more)
			{
				c.done = true;
				Coroutine w = c.waiter;
				if (w != null && !w.done && w.kind == 3)
				{
					if (Alive(w)) Resume(w);
					else w.done = true;
				}
				return;
			}
			object y = c.it.Current;
			c.kind = 0;
			c.frame = Time.frameCount + 1;
			if (y is WaitForSeconds)
			{
				c.kind = 1;
				c.until = Time.t + ((WaitForSeconds)y).seconds;
			}
			else if (y is WaitForEndOfFrame)
			{
				c.kind = 2;
				c.frame = endPhase ? Time.frameCount + 1 : Time.frameCount;
			}
			else
			{
				// A yielded value that is neither a coroutine nor an enumerator, such as
				// WaitForFixedUpdate or an AsyncOperation, only waits one frame here. Unity gives
				// those instructions their own waits.
				Coroutine child = y as Coroutine;
				IEnumerator sub = y as IEnumerator;
				if (sub != null) child = StartRoutine(c.owner, sub, null);
				if (child != null && !child.done)
				{
					c.kind = 3;
					child.waiter = c;
				}
			}
		}

		static bool Alive(Coroutine c) { return !c.owner.destroyed && c.owner.go.live; }

		static void Steps(bool end)
		{
			int n = running.Count;
			for (int i = 0; i < n; i++)
			{
				Coroutine c = running[i];
				if (c.done) continue;
				if (!Alive(c)) { c.done = true; continue; }
				if (Time.frameCount < c.frame) continue;
				if (end ? c.kind != 2 : c.kind != 0 && (c.kind != 1 || Time.t + 1e-5 < c.until)) continue;
				Resume(c);
			}
		}

		internal static void Stop(MonoBehaviour b, string name)
		{
			foreach (Coroutine c in running)
				if ((object)c.owner == b && (name == null || c.name == name)) c.done = true;
		}
	}
}
