// Stand-in for the Unity engine: Application, Screen, Cursor, Resources, PlayerPrefs, assets, Animator, audio and renderers (no output).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;

namespace UnityEngine
{
	public static class Application
	{
		static string path = Path.Combine(Path.GetTempPath(), "UnityStandIn");
		/// <summary>
		/// This is settable here, and the folder is created on each read; in Unity
		/// persistentDataPath is read-only.
		/// </summary>
		public static string persistentDataPath { get { Directory.CreateDirectory(path); return path; } set => path = value; }
		// The level loads at the end of the current frame (or before the next one).
		public static void LoadLevel(string name) => EngineHost.pendingLevel = name;
		/// <summary>
		/// This returns no AsyncOperation, unlike Unity, and the load waits for the frame boundary
		/// just as LoadLevel does.
		/// </summary>
		public static void LoadLevelAsync(string name) => LoadLevel(name);
	}

	public static class Screen
	{
		/// <summary>
		/// Fixed at 800 by 600 here, while Unity reports the real screen or window size.
		/// </summary>
		public static int width { get; } = 800;
		public static int height { get; } = 600;
	}

	public static class Cursor
	{
		public static bool visible { get; set; } = true;
	}

	public static class Resources
	{
		internal static readonly Dictionary<string, Object> cache = new Dictionary<string, Object>();
		public static Object Load(string path) => Load(path, null);
		public static T Load<T>(string path) where T : Object => Load(path, typeof(T)) as T;

		// A TextAsset from Resources/NAME.bytes beside the program; missing art is a blank placeholder.
		static Object Load(string path, Type t)
		{
			string key = (t == null ? "" : t.FullName) + ":" + path, name = Path.GetFileName(path);
			Object o;
			if (cache.TryGetValue(key, out o) && o) return o;
			o = null;
			string file = Path.Combine(AppContext.BaseDirectory, "Resources", path + ".bytes");
			if ((t == null || t.IsAssignableFrom(typeof(TextAsset))) && File.Exists(file))
				o = new TextAsset(File.ReadAllBytes(file)) { name = name };
			else if (t == typeof(TextAsset)) return null;
			else if (t == null || t.IsAssignableFrom(typeof(GameObject)))
				o = EngineHost.assets.Find(g => g.name == name && g.transform.parent == null) ?? EngineHost.Prefab(name);
			else if (!t.IsAbstract && !typeof(Component).IsAssignableFrom(t) && t.GetConstructor(Type.EmptyTypes) != null)
			{
				o = (Object)Activator.CreateInstance(t);
				o.name = name;
			}
			if (o != null) cache[key] = o;
			return o;
		}
	}

	// Kept in PlayerPrefs.txt under Application.persistentDataPath: one "key<TAB>type:value" line each.
	public static class PlayerPrefs
	{
		static Dictionary<string, string> data;
		static string from;

		// Read again whenever persistentDataPath points elsewhere.
		static Dictionary<string, string> D
		{
			get
			{
				string f = Path.Combine(Application.persistentDataPath, "PlayerPrefs.txt");
				if (data != null && from == f) return data;
				data = new Dictionary<string, string>();
				from = f;
				if (File.Exists(f))
					foreach (string line in File.ReadAllLines(f))
					{
						int tab = line.IndexOf('\t');
						if (tab > 0) data[Unescape(line.Substring(0, tab))] = Unescape(line.Substring(tab + 1));
					}
				return data;
			}
		}
		static string Escape(string s) => s.Replace("\\", "\\\\").Replace("\n", "\\n").Replace("\r", "\\r").Replace("\t", "\\t");
		static string Unescape(string s)
		{
			var b = new StringBuilder();
			for (int i = 0; i < s.Length; i++)
			{
				char c = s[i];
				if (c == '\\' && i + 1 < s.Length)
				{
					c = s[++i];
					c = c == 'n' ? '\n' : c == 'r' ? '\r' : c == 't' ? '\t' : c;
				}
				b.Append(c);
			}
			return b.ToString();
		}
		static string Get(string key, char type)
		{
			string v;
			return D.TryGetValue(key, out v) && v.Length > 1 && v[0] == type ? v.Substring(2) : null;
		}
		/// <summary>
		/// Every Set rewrites the whole file at once, while Unity keeps changes in memory until
		/// Save or quit.
		/// </summary>
		static void Set(string key, char type, string value) { D[key] = type + ":" + value; Save(); }

		public static bool HasKey(string key) => D.ContainsKey(key);
		public static int GetInt(string key) => Get(key, 'i') is string v ? int.Parse(v, CultureInfo.InvariantCulture) : 0;
		public static void SetInt(string key, int value) => Set(key, 'i', value.ToString(CultureInfo.InvariantCulture));
		public static string GetString(string key) => Get(key, 's') ?? "";
		public static void SetString(string key, string value) => Set(key, 's', value ?? "");
		public static void DeleteKey(string key) { if (D.Remove(key)) Save(); }
		public static void Save()
		{
			var b = new StringBuilder();
			foreach (var kv in D) b.Append(Escape(kv.Key)).Append('\t').Append(Escape(kv.Value)).Append('\n');
			Directory.CreateDirectory(Path.GetDirectoryName(from));
			File.WriteAllText(from, b.ToString());
		}
	}

	public class TextAsset : Object
	{
		internal TextAsset(byte[] bytes) { this.bytes = bytes; }
		public byte[] bytes { get; }
	}

	public class Texture : Object { }
	public class Sprite : Object { }

	public class AudioClip : Object
	{
		public float length { get; set; }
	}

	public class AudioSource : Behaviour
	{
		[NonSerialized] double until;
		public AudioClip clip { get; set; }
		bool On => enabled && gameObject.activeInHierarchy;
		public bool isPlaying => On && EngineHost.now < until;
		// Plays for clip.length seconds of Time.time; a disabled source or a null clip plays nothing.
		public void PlayOneShot(AudioClip c)
		{
			if (c != null && On) until = Math.Max(until, EngineHost.now + c.length);
		}
	}

	public class Animator : Behaviour
	{
		static readonly Dictionary<int, string> names = new Dictionary<int, string>();
		[NonSerialized] readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();
		[NonSerialized] string state;

		public static int StringToHash(string name)
		{
			uint h = 2166136261;
			foreach (char c in name) h = (h ^ c) * 16777619;
			lock (names) names[(int)h] = name;
			return (int)h;
		}
		public void Play(string stateName) => state = stateName;
		public void Play(int stateNameHash)
		{
			string n;
			lock (names) state = names.TryGetValue(stateNameHash, out n) ? n : stateNameHash.ToString(CultureInfo.InvariantCulture);
		}
		public void SetBool(string name, bool value) => bools[name] = value;
		public bool GetBool(string name) => bools.TryGetValue(name, out bool v) && v;
		// The state last played, e.g. GetCurrentAnimatorStateInfo(0).IsName("attack").
		public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex) => new AnimatorStateInfo(state);
	}

	public struct AnimatorStateInfo
	{
		readonly string state;
		internal AnimatorStateInfo(string state) { this.state = state; }
		/// <summary>
		/// The exact name last given to Play is compared; GetCurrentAnimatorStateInfo ignores its
		/// layerIndex, so every layer reports this same state.
		/// </summary>
		public bool IsName(string name) => state == name;
	}

	public class Material : Object
	{
		readonly Dictionary<string, Color> colors = new Dictionary<string, Color>();
		readonly Dictionary<string, Texture> textures = new Dictionary<string, Texture>();
		public Material() { }
		public Material(Material source)
		{
			name = source.name;
			foreach (var kv in source.colors) colors[kv.Key] = kv.Value;
			foreach (var kv in source.textures) textures[kv.Key] = kv.Value;
		}
		public void SetColor(string name, Color value) => colors[name] = value;
		public void SetTexture(string name, Texture value) => textures[name] = value;
		public Texture GetTexture(string name) => textures.TryGetValue(name, out Texture t) ? t : null;
	}

	public class Renderer : Component
	{
		Material shared;
		[NonSerialized] Material own;
		// The renderer's own copy, made on first access (as Unity's Renderer.material).
		public Material material
		{
			get
			{
				if (own == null)
				{
					own = shared != null ? new Material(shared) : new Material { name = "Default-Material" };
					own.name += " (Instance)";
					shared = own;
				}
				return own;
			}
		}
	}

	public class MeshRenderer : Renderer { }

	public class SpriteRenderer : Renderer
	{
		public Sprite sprite { get; set; }
	}
}
