// Stand-in for the Unity engine: Object, GameObject, Component, Behaviour, MonoBehaviour, ScriptableObject, Transform, RectTransform.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		static int nextId;
		[NonSerialized] internal bool destroyed;
		[NonSerialized] readonly int id = ++nextId;
		[NonSerialized] string _name = "";

		public virtual string name { get => _name; set => _name = value; }
		public int GetInstanceID() => id;
		public override string ToString() => name;

		// A destroyed object compares equal to null, as in Unity.
		static bool Dead(Object o) => (object)o == null || o.destroyed;
		public static implicit operator bool(Object o) => !Dead(o);
		public static bool operator ==(Object a, Object b) => Dead(a) ? Dead(b) : !Dead(b) && ReferenceEquals(a, b);
		public static bool operator !=(Object a, Object b) => !(a == b);
		public override bool Equals(object o) => o is Object ? this == (Object)o : o == null && Dead(this);
		public override int GetHashCode() => id;

		public static T Instantiate<T>(T original) where T : Object => (T)Cloner.Clone(original, false, default(Vector3), default(Quaternion));
		public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object => (T)Cloner.Clone(original, true, position, rotation);
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) => Cloner.Clone(original, true, position, rotation);

		// Destroyed at the end of the frame in which t seconds have passed; usable until then.
		public static void Destroy(Object o, float t = 0f)
		{
			if (o) EngineHost.destroys.Add(new KeyValuePair<Object, double>(o, EngineHost.now + t));
		}

		public static void DontDestroyOnLoad(Object o)
		{
			GameObject g = o as GameObject ?? (o as Component)?.go;
			// Any child passed here marks its root as kept without complaint, while Unity logs a
			// warning that DontDestroyOnLoad only works for root GameObjects.
			if (g) g.transform.root.go.keep = true;
		}

		// Scene objects on active GameObjects, in creation order.
		public static T[] FindObjectsOfType<T>() where T : Object
		{
			var l = new List<T>();
			foreach (Component c in EngineHost.components)
				if (c is T && !c.destroyed && c.go.activeInHierarchy) l.Add((T)(Object)c);
			return l.ToArray();
		}
	}

	public sealed class GameObject : Object
	{
		[NonSerialized] internal readonly List<Component> comps = new List<Component>();
		[NonSerialized] internal bool asset, keep, active = true;

		public GameObject(string name) : this(name, false, typeof(Transform)) { }
		internal GameObject(string name, bool asset, Type transformType)
		{
			this.name = name;
			this.asset = asset;
			(asset ? EngineHost.assets : EngineHost.objects).Add(this);
			if (transformType != null) Attach((Component)Activator.CreateInstance(transformType));
		}

		/// <summary>
		/// Any string is accepted here, while Unity throws when a tag that is not defined in the
		/// project is assigned.
		/// </summary>
		public string tag { get; set; } = "Untagged";
		public int layer { get; set; }
		public Transform transform => (Transform)comps[0];
		public GameObject gameObject => this;
		public bool activeSelf => active;
		public bool activeInHierarchy => active && (transform._parent == null || transform._parent.go.activeInHierarchy);

		// Activation runs pending Awakes; deactivation stops the coroutines below.
		public void SetActive(bool value)
		{
			if (active == value) return;
			active = value;
			if (value) EngineHost.AwakeTree(this);
			else EngineHost.coroutines.RemoveAll(c => c.done = EngineHost.IsUnder(c.owner.go, this));
		}

		internal Component Attach(Component c)
		{
			c.go = this;
			comps.Add(c);
			if (!asset) EngineHost.components.Add(c);
			return c;
		}

		public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));
		public Component AddComponent(Type t)
		{
			if (t == typeof(RectTransform)) return transform as RectTransform ?? ToRect();
			foreach (RequireComponent r in t.GetCustomAttributes(typeof(RequireComponent), true))
				if (GetComponent(r.m_Type0) == null) AddComponent(r.m_Type0);
			Component c = Attach((Component)Activator.CreateInstance(t, true));
			EngineHost.TryAwake(c);
			return c;
		}

		// A RectTransform replaces the Transform in place (parent, children and sibling order kept).
		RectTransform ToRect()
		{
			Transform old = transform;
			var rt = new RectTransform { go = this, lp = old.lp, lr = old.lr, _parent = old._parent };
			rt.children.AddRange(old.children);
			foreach (Transform ch in rt.children) ch._parent = rt;
			if (old._parent != null) old._parent.children[old._parent.children.IndexOf(old)] = rt;
			comps[0] = rt;
			int i = EngineHost.components.IndexOf(old);
			if (i >= 0) EngineHost.components[i] = rt;
			old.destroyed = true;
			return rt;
		}

		public T GetComponent<T>()
		{
			foreach (Component c in comps) if (c is T) return (T)(object)c;
			return default(T);
		}
		public Component GetComponent(Type t) => comps.Find(c => t.IsInstanceOfType(c));
		// By class name, e.g. GetComponent("CharacterMotor").
		public Component GetComponent(string type) => comps.Find(c => c.GetType().Name == type);
		public T[] GetComponents<T>() { var l = new List<T>(); foreach (Component c in comps) if (c is T) l.Add((T)(object)c); return l.ToArray(); }

		// Depth first, self first; only objects active in hierarchy.
		void Collect<T>(List<T> list, bool first)
		{
			if (!activeInHierarchy) return;
			list.AddRange(GetComponents<T>());
			foreach (Transform ch in transform.children.ToArray())
				if (!first || list.Count == 0) ch.go.Collect(list, first);
		}
		public T GetComponentInChildren<T>() { var l = new List<T>(); Collect(l, true); return l.Count > 0 ? l[0] : default(T); }
		public T[] GetComponentsInChildren<T>() { var l = new List<T>(); Collect(l, false); return l.ToArray(); }

		// To every MonoBehaviour that has the method (Broadcast: children active in hierarchy too).
		public void SendMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
		{
			if (!EngineHost.Send(this, methodName, value) && options == SendMessageOptions.RequireReceiver)
				Debug.LogError("SendMessage " + methodName + " has no receiver!");
		}
		public void SendMessage(string methodName, SendMessageOptions options) => SendMessage(methodName, null, options);
		public void BroadcastMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
		{
			if (!Broadcast(this, methodName, value) && options == SendMessageOptions.RequireReceiver)
				Debug.LogError("BroadcastMessage " + methodName + " has no receiver!");
		}
		public void BroadcastMessage(string methodName, SendMessageOptions options) => BroadcastMessage(methodName, null, options);
		static bool Broadcast(GameObject g, string m, object v)
		{
			bool got = EngineHost.Send(g, m, v);
			foreach (Transform ch in g.transform.children.ToArray())
				if (ch.go.activeInHierarchy) got |= Broadcast(ch.go, m, v);
			return got;
		}

		// Active objects only, the first in creation order.
		public static GameObject Find(string name) => EngineHost.objects.Find(g => !g.destroyed && g.name == name && g.activeInHierarchy);
		public static GameObject FindWithTag(string tag) => FindGameObjectWithTag(tag);
		public static GameObject FindGameObjectWithTag(string tag) => EngineHost.objects.Find(g => !g.destroyed && g.tag == tag && g.activeInHierarchy);
		public static GameObject[] FindGameObjectsWithTag(string tag) => EngineHost.objects.FindAll(g => !g.destroyed && g.tag == tag && g.activeInHierarchy).ToArray();
	}

	public class Component : Object
	{
		[NonSerialized] internal GameObject go;
		[NonSerialized] internal bool awoken, started;

		public GameObject gameObject => go;
		public Transform transform => go.transform;
		/// <summary>
		/// Read-only in this stub, unlike Unity, where setting Component.tag sets the GameObject's
		/// tag.
		/// </summary>
		public string tag { get => go.tag; }
		public override string name { get => go != null ? go.name : base.name; set { if (go != null) go.name = value; else base.name = value; } }

		public T GetComponent<T>() => go.GetComponent<T>();
		public Component GetComponent(string type) => go.GetComponent(type);
		public T GetComponentInChildren<T>() => go.GetComponentInChildren<T>();
		public void SendMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver) => go.SendMessage(methodName, value, options);
		public void SendMessage(string methodName, SendMessageOptions options) => go.SendMessage(methodName, options);
		public void BroadcastMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver) => go.BroadcastMessage(methodName, value, options);
	}

	public class Behaviour : Component
	{
		/// <summary>
		/// A plain flag in this stub: changing it calls no OnEnable or OnDisable, unlike Unity.
		/// </summary>
		public bool enabled { get; set; } = true;
	}

	public class MonoBehaviour : Behaviour
	{
		// Calls the method after time seconds of scaled time; several of one name may be pending.
		public void Invoke(string methodName, float time)
		{
			EngineHost.invokes.Add(new EngineHost.Pending { owner = this, method = methodName, due = EngineHost.now + time });
		}

		// Runs at once up to the first yield.
		public void StartCoroutine(IEnumerator routine)
		{
			if (!go.activeInHierarchy)
			{
				Debug.LogError("Coroutine couldn't be started because the game object '" + name + "' is inactive!");
				return;
			}
			var co = new Coroutine { owner = this, routine = routine, where = EngineHost.Where(routine) };
			EngineHost.coroutines.Add(co);
			EngineHost.Advance(co);
		}
		/// <summary>
		/// Both overloads return nothing here, while Unity's StartCoroutine returns a Coroutine
		/// that can be passed to StopCoroutine.
		/// </summary>
		public void StartCoroutine(string methodName, object value = null)
		{
			MethodInfo m = EngineHost.FindMethod(GetType(), methodName, value != null ? 1 : 0);
			IEnumerator e = m == null ? null : EngineHost.Call(this, m, value) as IEnumerator;
			if (e != null) StartCoroutine(e);
			else Debug.LogError("Coroutine '" + methodName + "' couldn't be started!");
		}

		public static void print(object message) => Debug.Log(message);
	}

	public class ScriptableObject : Object { }

	// Position and rotation with a parent chain; no scale.
	public class Transform : Component
	{
		[NonSerialized] internal Transform _parent;
		[NonSerialized] internal readonly List<Transform> children = new List<Transform>();
		[NonSerialized] internal Vector3 lp;
		[NonSerialized] internal Quaternion lr = Quaternion.identity;

		public Vector3 localPosition { get => lp; set => lp = value; }
		/// <summary>
		/// Set-only in this stub, while Unity's localRotation also has a getter.
		/// </summary>
		public Quaternion localRotation { set => lr = value; }
		public Vector3 position
		{
			get => _parent == null ? lp : _parent.position + _parent.rotation * lp;
			set => lp = _parent == null ? value : Quaternion.Inverse(_parent.rotation) * (value - _parent.position);
		}
		public Quaternion rotation
		{
			get => _parent == null ? lr : _parent.rotation * lr;
			set => lr = _parent == null ? value : Quaternion.Inverse(_parent.rotation) * value;
		}
		public Vector3 eulerAngles { get => rotation.eulerAngles; set => rotation = Quaternion.Euler(value); }
		public Vector3 localEulerAngles { get => lr.eulerAngles; set => lr = Quaternion.Euler(value); }
		public Vector3 forward => rotation * Vector3.forward;
		/// <summary>
		/// Get-only in this stub, while in Unity assigning parent reparents like SetParent, keeping
		/// the world pose.
		/// </summary>
		public Transform parent { get => _parent; }
		public Transform root => _parent == null ? this : _parent.root;

		// Keeps the world position and rotation, as Unity's default.
		public void SetParent(Transform p)
		{
			for (Transform t = p; t != null; t = t._parent)
				if (t == (object)this) { Debug.LogError("Cannot parent a transform to itself or its child."); return; }
			Vector3 pos = position;
			Quaternion rot = rotation;
			_parent?.children.Remove(this);
			_parent = p;
			p?.children.Add(this);
			if (p != null && p.go.asset && !go.asset) EngineHost.MakeAsset(go);
			position = pos;
			rotation = rot;
		}

		/// <summary>
		/// A root transform gives 0 here, while Unity returns its index among the scene's root
		/// objects.
		/// </summary>
		public int GetSiblingIndex() => _parent == null ? 0 : _parent.children.IndexOf(this);
		public void SetSiblingIndex(int index)
		{
			// Ignored for roots here, while Unity reorders the scene's root objects.
			if (_parent == null) return;
			_parent.children.Remove(this);
			_parent.children.Insert(Mathf.Clamp(index, 0, _parent.children.Count), this);
		}

		public Vector3 TransformDirection(Vector3 v) => rotation * v;
		public Vector3 TransformPoint(Vector3 v) => position + rotation * v;
		public void Translate(Vector3 v) => position += rotation * v;
		public void Rotate(float x, float y, float z) => lr = lr * Quaternion.Euler(x, y, z);
		public void LookAt(Vector3 worldPosition) => rotation = Quaternion.LookRotation(worldPosition - position, Vector3.up);
	}

	public class RectTransform : Transform
	{
		/// <summary>
		/// Plain local x and y, read-only; Unity measures anchoredPosition from the anchors and
		/// pivot and lets it be set.
		/// </summary>
		public Vector2 anchoredPosition { get => new Vector2(lp.x, lp.y); }
	}

	// Instantiate: clones a hierarchy with its components and their serialized fields.
	static class Cloner
	{
		internal static Object Clone(Object original, bool place, Vector3 pos, Quaternion rot)
		{
			if (!original) throw new ArgumentException("The Object you want to instantiate is null.");
			GameObject src = original as GameObject ?? (original as Component)?.go;
			if (src == null)
			{
				var copy = (Object)Activator.CreateInstance(original.GetType(), true);
				CopyFields(original, copy, null, 0);
				copy.name = original.name + "(Clone)";
				return copy;
			}
			var map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
			var made = new List<GameObject>();
			var pairs = new List<Component>();
			GameObject root = CloneTree(src, null, map, made, pairs);
			for (int i = 0; i < pairs.Count; i += 2) CopyFields(pairs[i], pairs[i + 1], map, 0);
			root.name = src.name + "(Clone)";
			root.transform.lp = place ? pos : src.transform.position;
			root.transform.lr = place ? rot : src.transform.rotation;
			foreach (GameObject g in made)
				foreach (Component c in g.comps.ToArray()) EngineHost.TryAwake(c);
			return (Object)map[original];
		}

		static GameObject CloneTree(GameObject src, Transform parent, Dictionary<object, object> map, List<GameObject> made, List<Component> pairs)
		{
			var g = new GameObject(src.name, false, null) { tag = src.tag, layer = src.layer, active = src.active };
			map[src] = g;
			made.Add(g);
			foreach (Component c in src.comps)
			{
				pairs.Add(c);
				pairs.Add((Component)(map[c] = g.Attach((Component)Activator.CreateInstance(c.GetType(), true))));
			}
			Transform t = g.transform;
			t.lp = src.transform.lp;
			t.lr = src.transform.lr;
			t._parent = parent;
			parent?.children.Add(t);
			foreach (Transform ch in src.transform.children) CloneTree(ch.go, t, map, made, pairs);
			return g;
		}

		// Scripts: public fields and [SerializeField] ones; engine types: all but bookkeeping ([NonSerialized]).
		static void CopyFields(object src, object dst, Dictionary<object, object> map, int depth)
		{
			for (Type t = src.GetType(); t != typeof(Object) && t != typeof(object); t = t.BaseType)
			{
				bool engine = t.Assembly == typeof(Object).Assembly;
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
#pragma warning disable SYSLIB0050 // [NonSerialized] marks what Unity does not copy.
					if (f.IsInitOnly || f.IsNotSerialized) continue;
#pragma warning restore SYSLIB0050
					if (engine || f.IsPublic || f.IsDefined(typeof(SerializeField), true))
						f.SetValue(dst, CopyValue(f.GetValue(src), map, depth));
				}
			}
		}

		// Objects inside the clone point at their clones; lists, arrays and [Serializable] classes are copied deep.
		static object CopyValue(object v, Dictionary<object, object> map, int depth)
		{
			object m;
			if (v == null || v is Object) return v != null && map != null && map.TryGetValue(v, out m) ? m : v;
			Type t = v.GetType();
			if (t.IsValueType || v is string || depth > 10) return v;
			if (v is Array a && a.Rank == 1)
			{
				Array n = Array.CreateInstance(t.GetElementType(), a.Length);
				for (int i = 0; i < a.Length; i++) n.SetValue(CopyValue(a.GetValue(i), map, depth + 1), i);
				return n;
			}
			if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
			{
				var l = (IList)Activator.CreateInstance(t);
				foreach (object e in (IList)v) l.Add(CopyValue(e, map, depth + 1));
				return l;
			}
			if (!t.IsDefined(typeof(SerializableAttribute), false) || t.Assembly == typeof(object).Assembly || v is Delegate) return v;
			object c = t.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null
				? Activator.CreateInstance(t, true) : System.Runtime.CompilerServices.RuntimeHelpers.GetUninitializedObject(t);
			CopyFields(v, c, map, depth + 1);
			return c;
		}
	}
}
