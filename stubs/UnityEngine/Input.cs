// Stand-in for the Unity engine: Input (its state set by the host between frames), Touch, TouchPhase, KeyCode.
using System.Collections.Generic;

namespace UnityEngine
{
	public enum KeyCode
	{
		None = 0, Backspace = 8, Tab = 9, Return = 13, Escape = 27, Space = 32,
		Alpha0 = 48, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
		A = 97, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
		UpArrow = 273, DownArrow, RightArrow, LeftArrow,
		RightShift = 303, LeftShift, RightControl, LeftControl,
		Mouse0 = 323, Mouse1, Mouse2
	}

	public enum TouchPhase { Began, Moved, Stationary, Ended }

	public struct Touch
	{
		public Vector2 position { get; set; }
		public Vector2 deltaPosition { get; set; }
		public TouchPhase phase { get; set; }
	}

	public static class Input
	{
		static readonly HashSet<KeyCode> keys = new HashSet<KeyCode>(), lastKeys = new HashSet<KeyCode>(),
			downKeys = new HashSet<KeyCode>(), upKeys = new HashSet<KeyCode>();
		static readonly HashSet<string> buttons = new HashSet<string>(), lastButtons = new HashSet<string>(),
			downButtons = new HashSet<string>(), upButtons = new HashSet<string>();
		static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
		static Touch[] touchList = new Touch[0];

		/// <summary>
		/// These setters are for the host and are not in Unity; held state set here shows as Down
		/// or Up only at the next BeginFrame.
		/// </summary>
		public static void SetMousePosition(Vector3 position) { mousePosition = position; }
		public static void SetMouseButton(int button, bool held) { SetKey(KeyCode.Mouse0 + button, held); }
		public static void SetKey(KeyCode key, bool held) { if (held) keys.Add(key); else keys.Remove(key); }
		public static void SetButton(string name, bool held) { if (held) buttons.Add(name); else buttons.Remove(name); }
		public static void SetAxis(string name, float value) { axes[name] = value; }
		public static void SetTouches(params Touch[] touches) { touchList = touches == null ? new Touch[0] : (Touch[])touches.Clone(); }

		internal static void Clear()
		{
			foreach (var s in new[] { keys, lastKeys, downKeys, upKeys }) s.Clear();
			foreach (var s in new[] { buttons, lastButtons, downButtons, upButtons }) s.Clear();
			axes.Clear();
			touchList = new Touch[0];
			mousePosition = Vector3.zero;
		}

		// Down/Up: the held state differs from the one the previous frame saw.
		internal static void BeginFrame()
		{
			Edges(keys, lastKeys, downKeys, upKeys);
			var held = new HashSet<string>(buttons);
			if (keys.Contains(KeyCode.Mouse0)) held.Add("Fire1");
			Edges(held, lastButtons, downButtons, upButtons);
		}
		static void Edges<T>(HashSet<T> held, HashSet<T> last, HashSet<T> down, HashSet<T> up)
		{
			down.Clear();
			up.Clear();
			foreach (T k in held) if (!last.Contains(k)) down.Add(k);
			foreach (T k in last) if (!held.Contains(k)) up.Add(k);
			last.Clear();
			last.UnionWith(held);
		}

		public static Vector3 mousePosition { get; private set; }
		public static Touch[] touches { get => (Touch[])touchList.Clone(); }
		public static int touchCount { get => touchList.Length; }
		public static Touch GetTouch(int index) => touchList[index];

		public static bool GetKeyDown(KeyCode key) => downKeys.Contains(key);
		public static bool GetKeyUp(KeyCode key) => upKeys.Contains(key);
		public static bool GetMouseButtonDown(int button) => GetKeyDown(KeyCode.Mouse0 + button);

		// Fire1 includes mouse button 0, as Unity's default input settings do.
		public static bool GetButton(string name) => buttons.Contains(name) || name == "Fire1" && keys.Contains(KeyCode.Mouse0);
		public static bool GetButtonDown(string name) => downButtons.Contains(name);
		public static float GetAxis(string name) { float v; return axes.TryGetValue(name, out v) ? v : 0f; }
		/// <summary>
		/// This returns the same as GetAxis, with no smoothing on either, while Unity smooths
		/// GetAxis for keyboard and joystick axes and leaves GetAxisRaw unsmoothed.
		/// </summary>
		public static float GetAxisRaw(string name) => GetAxis(name);
	}
}
