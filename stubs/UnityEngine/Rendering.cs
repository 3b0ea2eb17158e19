// Stand-in for the Unity engine: state-only Renderer, Material, Texture2D, TextMesh, Camera, LineRenderer, Animation, AudioSource, ParticleSystem.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Renderer : Component
	{
		public bool enabled = true;
		Material m;
		public Material material { get => m ?? (m = new Material()); set => m = value; }
	}

	public class MeshRenderer : Renderer { }

	public class LineRenderer : Renderer
	{
		public bool useWorldSpace = true;
		public Vector3[] positions = new Vector3[0];
		public void SetVertexCount(int n) => Array.Resize(ref positions, n);
		public void SetPosition(int i, Vector3 p) => positions[i] = p;
		/// <summary>
		/// Both widths are ignored here, while Unity sets the line's start and end widths.
		/// </summary>
		public void SetWidth(float a, float b) { }
	}

	public class Texture : Object { }

	public class Texture2D : Texture
	{
		public Texture2D(int w, int h) { name = ""; }
	}

	public class Material : Object
	{
		public Color color = Color.white;
		public Texture mainTexture;
		public Vector2 mainTextureScale = Vector2.one;
		Dictionary<string, Color> colors = new Dictionary<string, Color>();
		public Material() { name = ""; }
		public void SetColor(string n, Color c) { if (n == "_Color") color = c; else colors[n] = c; }
		public Color GetColor(string n) => n == "_Color" ? color : colors.TryGetValue(n, out Color c) ? c : Color.black;
	}

	public class TextMesh : Component
	{
		public string text = "";
	}

	public class Camera : Behaviour
	{
		public float fieldOfView = 60, orthographicSize = 5, nearClipPlane = 0.3f, farClipPlane = 1000;
		public bool orthographic;
		public bool isOrthoGraphic { get => orthographic; set => orthographic = value; }
		public float aspect => (float)Screen.width / Screen.height;
		public static Camera main
		{
			get
			{
				foreach (GameObject g in Host.objects)
					if (!g.dead && g.tag == "MainCamera" && g.activeInHierarchy && g.camera is Camera c && c.enabled) return c;
				return null;
			}
		}
		Vector2 Half(float z) => orthographic ? new Vector2(orthographicSize * aspect, orthographicSize)
			: new Vector2(aspect, 1) * (z * Mathf.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad));
		public Ray ScreenPointToRay(Vector3 s)
		{
			float nx = s.x / Screen.width * 2 - 1, ny = s.y / Screen.height * 2 - 1;
			Vector2 h = Half(1);
			Vector3 d = new Vector3(nx * h.x, ny * h.y, 1);
			Quaternion r = transform.rotation;
			if (orthographic) return new Ray(transform.position + r * new Vector3(d.x, d.y, nearClipPlane), r * Vector3.forward);
			return new Ray(transform.position + r * (d * nearClipPlane), r * d);
		}
		public Vector3 WorldToScreenPoint(Vector3 w)
		{
			Vector3 l = Quaternion.Inverse(transform.rotation) * (w - transform.position);
			Vector2 h = Half(l.z);
			return new Vector3((l.x / h.x + 1) / 2 * Screen.width, (l.y / h.y + 1) / 2 * Screen.height, l.z);
		}
	}

	public class AudioSource : Behaviour
	{
		public int playCount;
		/// <summary>
		/// Only counts calls; no sound is played.
		/// </summary>
		public void Play() { playCount++; }
	}

	public class AnimationClip : Object { public float length = 1; }

	public class AnimationState
	{
		public float speed = 1;
		public AnimationClip clip;
	}

	public class Animation : Behaviour
	{
		public List<string> played = new List<string>();
		Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();
		public AnimationState this[string n]
		{
			// Any name gets a state and clip made on first use, and Play always returns true,
			// while Unity gives null and false for a clip it does not have.
			get
			{
				if (!states.TryGetValue(n, out AnimationState s)) states[n] = s = new AnimationState { clip = new AnimationClip { name = n } };
				return s;
			}
		}
		public AnimationClip GetClip(string n) => this[n].clip;
		public bool Play(string n) { played.Add(n); return true; }
		public AnimationState PlayQueued(string n) { played.Add(n); return this[n]; }
		public void CrossFade(string n, float t) => Play(n);
		public void Stop() { }
	}

	public class ParticleSystem : Component
	{
		public bool isPlaying;
		public void Play() => isPlaying = true;
	}
}
