using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts as a fresh launch of the game: engine and static state reset, its own
/// PlayerPrefs file, the network on, and the console captured. It drives the game through the
/// start's own commands (Program.Run) and the start's scenes.
/// </summary>
public abstract class GameTest : IDisposable
{
	readonly StringWriter log = new StringWriter();
	readonly TextWriter console = Console.Out;
	readonly string prefs = Path.GetTempFileName();

	/// <summary>Every static field of the game and the plug-in stand-ins with the value it has on a new launch.</summary>
	static readonly List<(FieldInfo field, object value)> initial = new List<(FieldInfo, object)>();

	static GameTest()
	{
		Scenes.Register();
		PlayerPrefs.FilePath = Path.GetTempFileName();
		foreach (Type t in typeof(Global).Assembly.GetTypes().Concat(typeof(Unibiller).Assembly.GetTypes().Where(t => t.Namespace == null)))
		{
			if (t.IsGenericTypeDefinition) continue;
			RuntimeHelpers.RunClassConstructor(t.TypeHandle);
			foreach (FieldInfo f in t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
			{
				if (!f.IsLiteral) initial.Add((f, f.GetValue(null)));
			}
		}
	}

	protected GameTest()
	{
		PlayerPrefs.FilePath = prefs;
		Launch();
		Console.SetOut(log);
	}

	public void Dispose()
	{
		Console.SetOut(console);
		File.Delete(prefs);
	}

	/// <summary>Like a new process: engine reset, every static back to its launch value, the network on.</summary>
	protected static void Launch()
	{
		Host.Reset();
		Host.Exceptions.Clear();
		Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
		PlayerPrefs.FilePath = PlayerPrefs.FilePath;
		foreach ((FieldInfo f, object v) in initial)
		{
			if (f.IsInitOnly) (f.GetValue(null) as IDictionary)?.Clear();
			else f.SetValue(null, v is PlayerInfo ? new PlayerInfo() : v);
		}
	}

	/// <summary>Starts the game as the start does and lets the menu roll in.</summary>
	protected void Boot()
	{
		Host.LoadFirst();
		Host.Run(6);
	}

	protected void Run(params string[] commands)
	{
		foreach (string c in commands) Program.Run(c);
	}

	protected string Log => log.ToString();
	protected string Scene => Application.loadedLevelName;
	protected static GameObject Find(string name) => GameObject.Find(name);
	protected static string Text(string name) => Find(name).GetComponent<TextMesh>().text;
	protected static bool Tappable(string name) => Program.Tappable(name) != null;
	/// <summary>Shown: an overlay or splash in front of its camera (positive local z).</summary>
	protected static bool Shown(string name) => Find(name).transform.localPosition.z > 0;
}
