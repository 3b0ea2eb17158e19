using System;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using UnityEngine;

/// <summary>
/// The start: does the engine's part on a phone. Registers the scenes in build order, loads the
/// first one and passes on one typed command a line (see README) until end of input or quit.
/// </summary>
public static class Program
{
	static readonly CultureInfo Inv = CultureInfo.InvariantCulture;
	const BindingFlags Flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;

	public static void Main()
	{
		Scenes.Register();
		Host.LoadFirst();
		string line;
		while (!Host.QuitRequested && (line = Console.ReadLine()) != null)
		{
			if (!Run(line)) break;
		}
	}

	/// <summary>Carries out one command; false when it asks to quit.</summary>
	public static bool Run(string line)
	{
		string[] w = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
		if (w.Length == 0) return true;
		string rest = line.Trim().Substring(w[0].Length).Trim();
		switch (w[0])
		{
		case "wait": Host.Run(float.Parse(w[1], Inv)); break;
		case "click":
			GameObject go = Tappable(rest);
			if (go == null) Console.WriteLine("no tappable object named " + rest);
			else Tap(go);
			break;
		case "swipe": Swipe(float.Parse(w[1], Inv), float.Parse(w[2], Inv), float.Parse(w[3], Inv)); break;
		case "drag":
			Vector3? at = ScreenPoint(w[1]);
			if (at == null) Console.WriteLine("no active object named " + w[1] + " on screen");
			else Drag(at.Value, float.Parse(w[2], Inv), float.Parse(w[3], Inv), float.Parse(w[4], Inv));
			break;
		case "key":
			if (rest == "escape") { Input.SetKeyDown(KeyCode.Escape); Host.Frame(); }
			else Console.WriteLine("unknown key " + rest);
			break;
		case "gui":
			GUI.Press(rest);
			Host.Frame();
			if (!GUI.drawn.Contains(rest)) Console.WriteLine("no button labelled " + rest);
			break;
		case "network":
			Application.internetReachability = w.Length > 1 && w[1] == "off" ? NetworkReachability.NotReachable : NetworkReachability.ReachableViaLocalAreaNetwork;
			break;
		case "rate":
			RatingAndroid.Answer(rest);
			Host.Frame();
			break;
		case "show": Show(); break;
		case "quit": return false;
		default: Console.WriteLine("unknown command " + w[0]); break;
		}
		return !Host.QuitRequested;
	}

	/// <summary>A finger from the screen's lower middle moved by dx,dy pixels over the given seconds.</summary>
	public static void Swipe(float dx, float dy, float seconds)
	{
		Drag(new Vector2(Screen.width / 2f, Screen.height * 0.2f), dx, dy, seconds);
	}

	/// <summary>A finger from a screen point moved by dx,dy pixels over the given seconds, given as touches.</summary>
	static void Drag(Vector2 from, float dx, float dy, float seconds)
	{
		int frames = Math.Max(1, (int)Math.Round(seconds * 60));
		Vector2 last = from;
		for (int i = 0; i <= frames; i++)
		{
			Vector2 p = from + new Vector2(dx, dy) * ((float)i / frames);
			TouchPhase phase = i == 0 ? TouchPhase.Began : i == frames ? TouchPhase.Ended : TouchPhase.Moved;
			Input.SetTouches(new Touch { fingerId = 0, position = p, deltaPosition = p - last, phase = phase });
			last = p;
			Host.Frame();
		}
	}

	/// <summary>The active object of that name that a tap on its centre would reach, else null.</summary>
	public static GameObject Tappable(string name)
	{
		foreach (GameObject go in TappableObjects())
		{
			if (go.name == name) return go;
		}
		return null;
	}

	public static List<GameObject> TappableObjects()
	{
		List<GameObject> list = new List<GameObject>();
		foreach (Collider c in UnityEngine.Object.FindObjectsOfType(typeof(Collider)) as Collider[])
		{
			if (c.enabled && !list.Contains(c.gameObject) && Array.Exists(c.gameObject.GetComponents<MonoBehaviour>(), m => m.GetType().GetMethod("OnMouseDown", Flags) != null) && Reaches(c))
			{
				list.Add(c.gameObject);
			}
		}
		return list;
	}

	/// <summary>True when a ray from some enabled camera through the collider's centre hits it first.</summary>
	static bool Reaches(Collider c)
	{
		foreach (Camera cam in UnityEngine.Object.FindObjectsOfType(typeof(Camera)) as Camera[])
		{
			Vector3 sp = cam.WorldToScreenPoint(c.bounds.center);
			RaycastHit hit;
			if (OnScreen(cam, sp) && Physics.Raycast(cam.ScreenPointToRay(sp), out hit, cam.farClipPlane, -1) && hit.collider == c) return true;
		}
		return false;
	}

	/// <summary>The screen point of the named active object's centre through the camera that shows it, else null.</summary>
	static Vector3? ScreenPoint(string name)
	{
		GameObject go = GameObject.Find(name);
		if (go == null) return null;
		foreach (Camera cam in UnityEngine.Object.FindObjectsOfType(typeof(Camera)) as Camera[])
		{
			Vector3 sp = cam.WorldToScreenPoint(go.transform.position);
			if (OnScreen(cam, sp)) return sp;
		}
		return null;
	}

	public static void Tap(GameObject go)
	{
		go.SendMessage("OnMouseDown", null, SendMessageOptions.DontRequireReceiver);
		if (go) go.SendMessage("OnMouseUp", null, SendMessageOptions.DontRequireReceiver);
		Host.Frame();
	}

	static void Show()
	{
		Console.WriteLine("scene: " + Application.loadedLevelName);
		foreach (TextMesh tm in UnityEngine.Object.FindObjectsOfType(typeof(TextMesh)) as TextMesh[])
		{
			Console.WriteLine("  " + tm.name + ": " + tm.text.Replace("\n", " ") + (Seen(tm) ? "" : "  (hidden)"));
		}
		List<string> names = new List<string>();
		foreach (GameObject go in TappableObjects()) names.Add(go.name);
		Console.WriteLine("tappable: " + string.Join(", ", names));
	}

	/// <summary>A text counts as seen when its renderer is on and it lies in front of an enabled camera.</summary>
	static bool Seen(TextMesh tm)
	{
		if (tm.renderer && !tm.renderer.enabled) return false;
		foreach (Camera cam in UnityEngine.Object.FindObjectsOfType(typeof(Camera)) as Camera[])
		{
			if (OnScreen(cam, cam.WorldToScreenPoint(tm.transform.position))) return true;
		}
		return false;
	}

	/// <summary>A screen point of an enabled camera that lies in front of it and inside the screen.</summary>
	static bool OnScreen(Camera cam, Vector3 sp)
	{
		return cam.enabled && sp.z > 0 && sp.x >= 0 && sp.y >= 0 && sp.x <= Screen.width && sp.y <= Screen.height;
	}
}
