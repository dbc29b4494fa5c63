/*
 * Engine stand-in (Unity 4 API): cameras, renderers, materials, textures, GUI textures, animation,
 * sound and text assets, kept plain; what the user would see or hear is recorded as a host event.
 */
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public partial class Camera : Behaviour
	{
		public float fieldOfView = 60f;
		public float depth;

		/* Enabled cameras on active objects, in the order they render (by depth). */
		public static Camera[] allCameras
		{
			get
			{
				List<Camera> list = new List<Camera>();
				foreach (GameObject go in Host.AllObjects)
				{
					Camera c = go.GetComponent<Camera>();
					if (c != null && c.isActiveAndEnabled) list.Add(c);
				}
				list.Sort((a, b) => a.depth.CompareTo(b.depth));
				return list.ToArray();
			}
		}

		float Focal { get { return (Screen.height / 2f) / Mathf.Tan(fieldOfView * Mathf.Deg2Rad / 2f); } }

		/* Screen point (bottom-left origin) of a world point; z is the distance in front of the camera. */
		public Vector3 WorldToScreenPoint(Vector3 position)
		{
			Vector3 local = Quaternion.Inverse(transform.rotation) * (position - transform.position);
			// A point behind the camera gives x and y of 0 in this stub, whereas Unity still
			// projects it and only marks it with a negative z.
			if (local.z <= 0.0001f) return new Vector3(0, 0, local.z);
			return new Vector3(Screen.width / 2f + local.x / local.z * Focal, Screen.height / 2f + local.y / local.z * Focal, local.z);
		}

		public Ray ScreenPointToRay(Vector3 position)
		{
			Vector3 direction = new Vector3(position.x - Screen.width / 2f, position.y - Screen.height / 2f, Focal);
			// The ray starts at the camera's position in this stub, whereas Unity starts it on the
			// near clip plane.
			return new Ray(transform.position, transform.rotation * direction);
		}

		/* True when the point is in front of the camera and inside the screen. */
		public bool Sees(Vector3 position)
		{
			Vector3 p = WorldToScreenPoint(position);
			return p.z > 0.0001f && p.x >= 0 && p.x <= Screen.width && p.y >= 0 && p.y <= Screen.height;
		}
	}

	public partial class Renderer : Component
	{
		bool enabledValue = true;
		internal bool visible;
		Material[] materialsValue = new Material[0];

		public bool enabled { get { return enabledValue; } set { enabledValue = value; } }

		public Material material
		{
			// Returns the same material object that was set, or a new one named after the renderer
			// when none is set, whereas Unity gives this renderer its own copy on first access.
			get { if (materialsValue.Length == 0) materialsValue = new Material[] { new Material(name) }; return materialsValue[0]; }
			set { if (materialsValue.Length == 0) materialsValue = new Material[1]; materialsValue[0] = value; }
		}
		public Material[] sharedMaterials { get { return materialsValue; } set { materialsValue = value; } }
		/// <summary>
		/// Same array as sharedMaterials here, whereas Unity hands out per-renderer copies.
		/// </summary>
		public Material[] materials { get { return materialsValue; } set { materialsValue = value; } }
	}

	public partial class MeshRenderer : Renderer { }

	public partial class Material : Object
	{
		Dictionary<string, Color> colors = new Dictionary<string, Color>();
		Dictionary<string, Texture> textures = new Dictionary<string, Texture>();

		public Material(string name) { this.name = name; }

		public Color color { get { return GetColor("_Color"); } set { SetColor("_Color", value); } }

		public void SetColor(string propertyName, Color color) { colors[propertyName] = color; }
		public Color GetColor(string propertyName) { Color c; return colors.TryGetValue(propertyName, out c) ? c : Color.white; }
		public void SetTexture(string propertyName, Texture texture) { textures[propertyName] = texture; }
		public Texture GetTexture(string propertyName) { Texture t; return textures.TryGetValue(propertyName, out t) ? t : null; }
	}

	public partial class Texture : Object
	{
		public int width = 64, height = 64;
	}

	public partial class Texture2D : Texture
	{
		public Texture2D(int width, int height) { this.width = width; this.height = height; }
	}

	public partial class Font : Object { }

	public partial class TextAsset : Object
	{
		public string text = string.Empty;
	}

	public partial class GUITexture : Behaviour
	{
		public Texture texture;
		public Rect pixelInset;
		public Color color = new Color(0.5f, 0.5f, 0.5f, 0.5f);

		/* Screen rect (bottom-left origin) from the viewport position, scale and pixel inset. */
		public Rect GetScreenRect()
		{
			Vector3 p = transform.position, s = transform.localScale;
			return new Rect(p.x * Screen.width - s.x * Screen.width / 2f + pixelInset.x, p.y * Screen.height - s.y * Screen.height / 2f + pixelInset.y,
				s.x * Screen.width + pixelInset.width, s.y * Screen.height + pixelInset.height);
		}

		public bool HitTest(Vector3 screenPosition) { return GetScreenRect().Contains(screenPosition); }
	}

	public partial class Projector : Behaviour { }

	public partial class AnimationClip : Object
	{
		public float length = 1f;
	}

	public partial class AnimationState
	{
		public string name;
		public AnimationClip clip;
		public float time;
	}

	public partial class Animation : Behaviour
	{
		Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();
		public string playing;

		public void AddClip(AnimationClip clip, string newName) { states[newName] = new AnimationState { name = newName, clip = clip }; }

		public AnimationState this[string name] { get { AnimationState s; return states.TryGetValue(name, out s) ? s : null; } }

		/// <summary>
		/// Plays the first clip the dictionary yields, whereas Unity plays the default clip.
		/// </summary>
		public bool Play() { foreach (string n in states.Keys) return Play(n); return false; }
		public bool Play(string animation)
		{
			if (!states.ContainsKey(animation)) return false;
			playing = animation;
			states[animation].time = 0;
			return true;
		}
		public void Rewind(string name) { if (states.ContainsKey(name)) states[name].time = 0; }
	}

	public partial class AudioClip : Object { }

	public partial class AudioSource : Behaviour
	{
		public AudioClip clip;
		public bool loop;
		public float volume = 1f;
		public bool isPlaying;

		public void Play()
		{
			isPlaying = true;
			if (!AudioListener.pause) Host.AddEvent("sound " + name);
		}
		public void Stop() { isPlaying = false; }
	}

	public static partial class AudioListener
	{
		public static bool pause;
	}

	public partial class Rigidbody : Component { }

	public partial class Collider : Component { }
}
