// Stand-in for the Unity engine: Debug, PlayerPrefs (kept in a text file), Resources, AndroidJavaClass and small enums.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace UnityEngine
{
	public enum KeyCode { Escape = 27 }
	public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }
	public enum TouchPhase { Began, Moved, Ended, Canceled }
	public enum RuntimePlatform { Android }
	public enum NetworkReachability { NotReachable, ReachableViaLocalAreaNetwork }
	public static class SleepTimeout { public const int NeverSleep = -1; }

	public static class Debug
	{
		public static void Log(object m) => Console.WriteLine(m == null ? "Null" : m.ToString());
		public static void LogError(object m) => Log(m);
	}

	public static class PlayerPrefs
	{
		static string path = "playerprefs.txt";
		static Dictionary<string, string> d;
		public static string FilePath { get => path; set { path = value; d = null; } }
		static Dictionary<string, string> D
		{
			get
			{
				if (d != null) return d;
				d = new Dictionary<string, string>();
				if (File.Exists(path))
					foreach (string l in File.ReadAllLines(path))
					{
						string[] kv = l.Split(' ');
						if (kv.Length == 2) d[Uri.UnescapeDataString(kv[0])] = Uri.UnescapeDataString(kv[1]);
					}
				return d;
			}
		}
		/// <summary>
		/// Writes the file on each set; Unity writes on quit or Save.
		/// </summary>
		static void Set(string k, string v) { D[k] = v; Save(); }
		static string Get(string k, char type) => D.TryGetValue(k, out string v) && v.Length > 0 && v[0] == type ? v.Substring(1) : null;
		public static void SetInt(string k, int v) => Set(k, "i" + v.ToString(CultureInfo.InvariantCulture));
		public static void SetString(string k, string v) => Set(k, "s" + v);
		public static int GetInt(string k, int def = 0) => Get(k, 'i') is string s ? int.Parse(s, CultureInfo.InvariantCulture) : def;
		public static string GetString(string k, string def = "") => Get(k, 's') ?? def;
		public static bool HasKey(string k) => D.ContainsKey(k);
		public static void DeleteKey(string k) { if (D.Remove(k)) Save(); }
		public static void Save() => File.WriteAllLines(path, D.Select(p => Uri.EscapeDataString(p.Key) + " " + Uri.EscapeDataString(p.Value)));
	}

	public static class Resources
	{
		public static Object Load(string path) => Load(path, typeof(Object));
		/// <summary>
		/// Only checks that a file of that name with any extension lies under Resources beside the
		/// binary, then returns an empty Material or a 1x1 Texture2D named after it; Unity loads
		/// the asset's contents.
		/// </summary>
		public static Object Load(string path, Type t)
		{
			string full = Path.Combine(AppContext.BaseDirectory, "Resources", path), dir = Path.GetDirectoryName(full), f = Path.GetFileName(full);
			if (!Directory.Exists(dir) || Directory.GetFiles(dir, f + ".*").Length == 0) return null;
			Object o = t == typeof(Material) || path.StartsWith("Materials/") ? new Material() : (Object)new Texture2D(1, 1);
			o.name = f;
			return o;
		}
	}

	public class AndroidJavaClass
	{
		string c;
		public AndroidJavaClass(string className) { c = className; }
		public void CallStatic(string method, params object[] args) => Console.WriteLine("[Java] " + c + "." + method + "(" + string.Join(", ", args) + ")");
	}
}
