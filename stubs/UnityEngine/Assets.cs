// Stand-in for Unity's engine: PlayerPrefs (one text file in $PLAYERPREFS_DIR), Resources (files in Resources/ beside the program), TextAsset, AudioClip, Texture, Shader, Material.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;

namespace UnityEngine
{
	public static class PlayerPrefs
	{
		static Dictionary<string, object> data;
		static string file;
		static bool dirty;

		internal static string Folder()
		{
			string dir = Environment.GetEnvironmentVariable("PLAYERPREFS_DIR");
			return string.IsNullOrEmpty(dir) ? Path.Combine(Directory.GetCurrentDirectory(), ".playerprefs") : Path.GetFullPath(dir);
		}

		// read on first use: one "kind<TAB>key<TAB>value" line a key (kind i or s; tabs, newlines and backslashes escaped)
		static Dictionary<string, object> D
		{
			get
			{
				if (data != null) return data;
				data = new Dictionary<string, object>();
				file = Path.Combine(Folder(), "playerprefs.txt");
				if (File.Exists(file))
					foreach (string line in File.ReadAllLines(file))
					{
						string[] f = line.Split('\t');
						if (f.Length != 3) continue;
						string key = Unescape(f[1]), v = Unescape(f[2]);
						if (f[0] == "i") data[key] = int.Parse(v, CultureInfo.InvariantCulture);
						else data[key] = v;
					}
				return data;
			}
		}

		static string Escape(string s) { return s.Replace("\\", "\\\\").Replace("\t", "\\t").Replace("\n", "\\n").Replace("\r", "\\r"); }
		static string Unescape(string s)
		{
			StringBuilder b = new StringBuilder();
			for (int i = 0; i < s.Length; i++)
			{
				char c = s[i];
				if (c == '\\' && i + 1 < s.Length)
				{
					c = s[++i];
					c = c == 't' ? '\t' : c == 'n' ? '\n' : c == 'r' ? '\r' : c;
				}
				b.Append(c);
			}
			return b.ToString();
		}

		// written at the end of a frame when changed, and on Save and Quit
		internal static void Flush()
		{
			if (!dirty || data == null) return;
			dirty = false;
			StringBuilder b = new StringBuilder();
			foreach (KeyValuePair<string, object> kv in data)
			{
				string v = Convert.ToString(kv.Value, CultureInfo.InvariantCulture);
				b.Append(kv.Value is int ? "i\t" : "s\t").Append(Escape(kv.Key)).Append('\t').Append(Escape(v)).Append('\n');
			}
			Directory.CreateDirectory(Path.GetDirectoryName(file));
			File.WriteAllText(file, b.ToString());
		}

		internal static void Forget()
		{
			Flush();
			data = null;
		}

		static void Set(string key, object value) { D[key] = value; dirty = true; }
		static T Get<T>(string key, T defaultValue)
		{
			object v;
			return D.TryGetValue(key, out v) && v is T ? (T)v : defaultValue;
		}

		public static int GetInt(string key, int defaultValue = 0) { return Get(key, defaultValue); }
		public static string GetString(string key, string defaultValue = "") { return Get(key, defaultValue); }
		public static void SetInt(string key, int value) { Set(key, value); }
		public static void SetString(string key, string value) { Set(key, value ?? ""); }
		public static void Save() { if (data != null) Flush(); }
	}

	public static class Resources
	{
		static Dictionary<string, List<string>> index;
		static readonly Dictionary<string, Object> loaded = new Dictionary<string, Object>();

		// the file whose path under Resources/, without its extension, is the path; null where there is none
		public static Object Load(string path, Type systemTypeInstance)
		{
			if (index == null)
			{
				index = new Dictionary<string, List<string>>(StringComparer.OrdinalIgnoreCase);
				string root = Path.Combine(AppContext.BaseDirectory, "Resources");
				if (Directory.Exists(root))
					foreach (string f in Directory.GetFiles(root, "*", SearchOption.AllDirectories))
					{
						string rel = Path.GetRelativePath(root, f).Replace('\\', '/');
						string key = rel.Substring(0, rel.Length - Path.GetExtension(rel).Length);
						List<string> l;
						if (!index.TryGetValue(key, out l)) index[key] = l = new List<string>();
						l.Add(f);
					}
			}
			List<string> files;
			if (path == null || !index.TryGetValue(path, out files)) return null;
			foreach (string f in files)
			{
				Object o;
				if (!loaded.TryGetValue(f, out o)) loaded[f] = o = Make(f);
				if (systemTypeInstance == null || systemTypeInstance.IsInstanceOfType(o)) return o;
			}
			return null;
		}

		// sounds and pictures are blank placeholders named after the file; anything else is text
		static Object Make(string file)
		{
			string ext = Path.GetExtension(file).ToLowerInvariant();
			Object o;
			if (ext == ".ogg" || ext == ".wav" || ext == ".mp3" || ext == ".aif" || ext == ".aiff") o = new AudioClip();
			else if (ext == ".png" || ext == ".jpg" || ext == ".jpeg" || ext == ".tga" || ext == ".psd" || ext == ".gif") o = new Texture2D();
			else o = new TextAsset(File.ReadAllText(file));
			o.name = Path.GetFileNameWithoutExtension(file);
			return o;
		}
	}

	public class TextAsset : Object
	{
		readonly string content;
		public TextAsset() : this("") { }
		public TextAsset(string text) { content = text; }
		public string text { get { return content; } }
		public override string ToString() { return content; }
	}

	public class AudioClip : Object
	{
		public float length { get; internal set; }
	}

	public class Texture : Object
	{
		public int width { get; set; }
		public int height { get; set; }
	}

	public class Texture2D : Texture
	{
		public Texture2D() { }
		public Texture2D(int width, int height) { this.width = width; this.height = height; }
	}

	public class Shader : Object
	{
		/// <summary>
		/// Always returns a new shader carrying the given name, even a name that matches no shader,
		/// whereas Unity's Shader.Find returns null when no shader has that name.
		/// </summary>
		public static Shader Find(string name) { Shader s = new Shader(); s.name = name; return s; }
	}

	public class Material : Object
	{
		public Shader shader;
		public Material(Shader shader) { this.shader = shader; }
	}
}
