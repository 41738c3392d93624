// Stand-in for the Unity engine: the frame loop the host drives (EngineHost), coroutines, Time, Debug, attributes.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;

namespace UnityEngine
{
	public static class EngineHost
	{
		public static readonly Dictionary<string, Action> Scenes = new Dictionary<string, Action>();

		internal class Pending { public MonoBehaviour owner; public string method; public double due; }
		internal static readonly List<GameObject> objects = new List<GameObject>(), assets = new List<GameObject>();
		internal static readonly List<Component> components = new List<Component>();
		internal static readonly List<Pending> invokes = new List<Pending>();
		internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
		internal static readonly List<KeyValuePair<Object, double>> destroys = new List<KeyValuePair<Object, double>>();
		internal static double now;
		internal static int frame;
		internal static bool loading, inFrame, inEndOfFrame;
		internal static string pendingLevel;
		const double Eps = 1e-5;

		// Destroys the scene (DontDestroyOnLoad roots stay), runs the builder, then wakes what it made.
		public static void LoadScene(string name)
		{
			Action build;
			pendingLevel = null;
			if (!Scenes.TryGetValue(name, out build))
			{
				Debug.LogError("Scene '" + name + "' couldn't be loaded: the host has no builder for it.");
				return;
			}
			foreach (GameObject g in objects.ToArray())
				if (!g.destroyed && g.transform._parent == null && !g.keep) Kill(g);
			Sweep();
			loading = true;
			try { build(); }
			finally { loading = false; }
			foreach (Component c in components.ToArray()) TryAwake(c);
		}

		// An asset (like a project prefab): not in the scene, no lifecycle; Instantiate makes scene copies.
		public static GameObject Prefab(string name) => new GameObject(name, true, typeof(Transform));

		public static void Step(float deltaTime)
		{
			if (pendingLevel != null) LoadScene(pendingLevel);
			frame++;
			inFrame = true;
			Time.deltaTime = deltaTime * Time.timeScale;
			now += Time.deltaTime;
			Input.BeginFrame();
			foreach (Component c in components.ToArray())
			{
				var mb = c as MonoBehaviour;
				if (mb == null || mb.started || !mb.awoken || !Live(mb)) continue;
				mb.started = true;
				MethodInfo m = Lifecycle(mb.GetType(), "Start");
				if (m != null && Call(mb, m, null) is IEnumerator e && !mb.destroyed) mb.StartCoroutine(e);
			}
			// FixedUpdate runs exactly once per Step here, on the same deltaTime; Unity runs it
			// zero or more times per frame at Time.fixedDeltaTime.
			Phase("FixedUpdate");
			Phase("Update");
			Physics.CheckTriggers();
			foreach (Pending p in invokes.ToArray())
			{
				if (!invokes.Contains(p) || now + Eps < p.due && !p.owner.destroyed) continue;
				invokes.Remove(p);
				MethodInfo m = p.owner.destroyed ? null : Lifecycle(p.owner.GetType(), p.method);
				if (m != null) Call(p.owner, m, null);
				else if (!p.owner.destroyed) Debug.LogError("Trying to Invoke method: " + p.owner.GetType().Name + "." + p.method + " couldn't be called.");
			}
			Resume(false);
			Phase("LateUpdate");
			Phase("OnGUI");
			inEndOfFrame = true;
			Resume(true);
			inEndOfFrame = false;
			foreach (var d in destroys.ToArray())
				if (now + Eps >= d.Value && destroys.Remove(d) && d.Key) DestroyNow(d.Key);
			inFrame = false;
			if (pendingLevel != null) LoadScene(pendingLevel);
		}

		public static void Reset()
		{
			foreach (GameObject g in objects.ToArray()) Kill(g);
			foreach (GameObject g in assets.ToArray()) Kill(g);
			objects.Clear();
			assets.Clear();
			components.Clear();
			invokes.Clear();
			coroutines.Clear();
			destroys.Clear();
			Physics.pairs.Clear();
			Resources.cache.Clear();
			Input.Clear();
			pendingLevel = null;
			loading = inFrame = inEndOfFrame = false;
			now = 0;
			frame = 0;
			Time.deltaTime = 0;
			Time.timeScale = 1;
		}

		internal static bool Live(Behaviour b) => !b.destroyed && b.enabled && b.go.activeInHierarchy;

		static void Phase(string name)
		{
			foreach (Component c in components.ToArray())
			{
				var mb = c as MonoBehaviour;
				MethodInfo m = mb != null && mb.started && Live(mb) ? Lifecycle(mb.GetType(), name) : null;
				if (m != null) Call(mb, m, null);
			}
		}

		internal static void TryAwake(Component c)
		{
			if (c.awoken || c.destroyed || loading || c.go.asset || !c.go.activeInHierarchy) return;
			c.awoken = true;
			MethodInfo m = c is MonoBehaviour ? Lifecycle(c.GetType(), "Awake") : null;
			if (m != null) Call(c, m, null);
		}

		internal static void AwakeTree(GameObject g)
		{
			if (!g.activeInHierarchy) return;
			foreach (Component c in g.comps.ToArray()) TryAwake(c);
			foreach (Transform ch in g.transform.children.ToArray()) AwakeTree(ch.go);
		}

		internal static bool IsUnder(GameObject g, GameObject top) => g == top || g.transform._parent != null && IsUnder(g.transform._parent.go, top);

		internal static void MakeAsset(GameObject g)
		{
			g.asset = true;
			objects.Remove(g);
			assets.Add(g);
			foreach (Component c in g.comps) components.Remove(c);
			foreach (Transform ch in g.transform.children) MakeAsset(ch.go);
		}

		internal static void DestroyNow(Object o)
		{
			var g = o as GameObject;
			var c = o as Component;
			if (g != null)
			{
				g.transform._parent?.children.Remove(g.transform);
				Kill(g);
			}
			else if (c is Transform) Debug.LogError("Destroying the transform component is not permitted. Destroy the GameObject instead.");
			else if (c != null)
			{
				c.destroyed = true;
				c.go.comps.Remove(c);
			}
			else o.destroyed = true;
			Sweep();
		}

		static void Kill(GameObject g)
		{
			foreach (Transform ch in g.transform.children.ToArray()) Kill(ch.go);
			foreach (Component c in g.comps) c.destroyed = true;
			g.destroyed = true;
		}

		static void Sweep()
		{
			objects.RemoveAll(x => x.destroyed);
			assets.RemoveAll(x => x.destroyed);
			components.RemoveAll(x => x.destroyed);
		}

		// Methods found by name (public or not, in the class or its bases) with at most one parameter, cached per type.
		static readonly Dictionary<Type, Dictionary<string, MethodInfo[]>> cache = new Dictionary<Type, Dictionary<string, MethodInfo[]>>();
		static MethodInfo[] Methods(Type t, string name)
		{
			Dictionary<string, MethodInfo[]> d;
			MethodInfo[] r;
			if (!cache.TryGetValue(t, out d)) cache[t] = d = new Dictionary<string, MethodInfo[]>();
			if (d.TryGetValue(name, out r)) return r;
			var l = new List<MethodInfo>();
			for (Type b = t; b != typeof(MonoBehaviour) && b != typeof(object); b = b.BaseType)
				foreach (MethodInfo m in b.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (m.Name == name && m.GetParameters().Length <= 1 && !m.IsGenericMethodDefinition) l.Add(m);
			return d[name] = l.ToArray();
		}
		internal static MethodInfo Lifecycle(Type t, string name) => Array.Find(Methods(t, name), m => m.GetParameters().Length == 0);
		internal static MethodInfo FindMethod(Type t, string name, int args)
		{
			MethodInfo[] ms = Methods(t, name);
			return Array.Find(ms, m => m.GetParameters().Length == args) ?? (ms.Length > 0 ? ms[0] : null);
		}

		// Every call into game code: an exception is logged and the frame goes on, as in Unity.
		internal static object Call(object target, MethodInfo m, object arg)
		{
			try
			{
				ParameterInfo[] ps = m.GetParameters();
				Type pt = ps.Length == 1 ? ps[0].ParameterType : null;
				if (pt != null && arg == null && pt.IsValueType) arg = Activator.CreateInstance(pt);
				else if (pt != null && arg != null && !pt.IsInstanceOfType(arg))
					arg = pt.IsEnum ? Enum.ToObject(pt, arg) : Convert.ChangeType(arg, pt, CultureInfo.InvariantCulture);
				return m.Invoke(target, BindingFlags.DoNotWrapExceptions, null, pt == null ? null : new[] { arg }, null);
			}
			catch (Exception e)
			{
				Debug.LogException(e, m.DeclaringType.Name + "." + m.Name);
				return null;
			}
		}

		internal static bool Send(GameObject g, string method, object value)
		{
			bool got = false;
			foreach (Component c in g.destroyed ? new Component[0] : g.comps.ToArray())
			{
				MethodInfo m = c is MonoBehaviour && !c.destroyed ? FindMethod(c.GetType(), method, value != null ? 1 : 0) : null;
				if (m != null) Call(c, m, value);
				got |= m != null;
			}
			return got;
		}

		// "Class.Method" of a compiler-made iterator such as Builder+<Explode>d__12.
		internal static string Where(IEnumerator e)
		{
			Type t = e.GetType();
			int a = t.Name.IndexOf('<'), b = t.Name.IndexOf('>');
			return a >= 0 && b > a && t.DeclaringType != null ? t.DeclaringType.Name + "." + t.Name.Substring(a + 1, b - a - 1) : t.Name + ".MoveNext";
		}

		internal static void Advance(Coroutine co)
		{
			bool more;
			try { more = co.routine.MoveNext(); }
			catch (Exception e) { Debug.LogException(e, co.where); more = false; }
			if (!more || co.done)
			{
				co.done = true;
				coroutines.Remove(co);
				return;
			}
			object y = co.routine.Current;
			co.frame = frame;
			co.kind = y is WaitForSeconds ? 1 : y is WaitForEndOfFrame ? 2 : 0;
			if (co.kind == 1) co.due = now + ((WaitForSeconds)y).seconds;
			// The end of this frame, or of the next one when yielded at (or after) the end of a frame.
			if (co.kind == 2 && (inEndOfFrame || !inFrame)) co.frame = frame + 1;
		}

		static void Resume(bool endOfFrame)
		{
			foreach (Coroutine co in coroutines.ToArray())
			{
				if (co.done) continue;
				if (co.owner.destroyed)
				{
					co.done = true;
					coroutines.Remove(co);
				}
				else if (endOfFrame ? co.kind == 2 && frame >= co.frame
					: co.kind != 2 && frame > co.frame && (co.kind != 1 || now + Eps >= co.due))
					Advance(co);
			}
		}
	}

	public sealed class WaitForSeconds
	{
		internal readonly float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}
	public sealed class WaitForEndOfFrame { }
	public sealed class Coroutine
	{
		internal MonoBehaviour owner;
		internal IEnumerator routine;
		internal string where;
		internal int kind, frame;
		internal double due;
		internal bool done;
		internal Coroutine() { }
	}

	public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

	public static class Time
	{
		public static float deltaTime { get; internal set; }
		public static float timeScale { get; set; } = 1f;
	}

	public static class Debug
	{
		public static void Log(object message) => Console.Out.WriteLine(message == null ? "Null" : message.ToString());
		public static void LogError(object message) => Console.Out.WriteLine("Error: " + message);
		internal static void LogException(Exception e, string where) => Console.Out.WriteLine("Exception: " + e.GetType().Name + ": " + e.Message + " (in " + where + ")");
		/// <summary>
		/// Both draw methods draw nothing here, while Unity draws the line in the Scene view.
		/// </summary>
		public static void DrawRay(Vector3 start, Vector3 dir, Color color = default(Color)) { }
		public static void DrawLine(Vector3 start, Vector3 end, Color color = default(Color), float duration = 0f) { }
	}

	[AttributeUsage(AttributeTargets.Field)]
	public sealed class SerializeField : Attribute { }

	[AttributeUsage(AttributeTargets.Field)]
	public sealed class RangeAttribute : Attribute
	{
		/// <summary>
		/// The min and max values are discarded here, while Unity's RangeAttribute keeps them in
		/// its min and max fields.
		/// </summary>
		public RangeAttribute(float min, float max) { }
	}

	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public sealed class RequireComponent : Attribute
	{
		public readonly Type m_Type0;
		/// <summary>
		/// Only the one-type form exists here; Unity also has two- and three-type constructors that
		/// fill m_Type1 and m_Type2.
		/// </summary>
		public RequireComponent(Type requiredComponent) { m_Type0 = requiredComponent; }
	}
}
