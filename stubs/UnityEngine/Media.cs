// Stand-in for the Unity engine: cameras, and what needs a device or a renderer (animation,
// audio, particles, renderers, textures, text, GUI), which keeps its state only. Unity itself is
// not rebuilt here.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Camera : Behaviour
	{
		public float fieldOfView = 60;
		public bool orthographic;
		public float orthographicSize = 5;

		// The enabled camera tagged MainCamera.
		public static Camera main
		{
			get
			{
				foreach (Camera c in FindObjectsOfType(typeof(Camera)))
					if (c.enabled && c.tag == "MainCamera") return c;
				return null;
			}
		}

		// Screen pixels per world unit at the given depth.
		float PixelsPerUnit(float depth)
		{
			return Screen.height / 2f / (orthographic ? orthographicSize : depth * Mathf.Tan(fieldOfView * Mathf.Deg2Rad / 2));
		}

		public Vector3 WorldToScreenPoint(Vector3 position)
		{
			Vector3 local = Quaternion.Inverse(transform.rotation) * (position - transform.position);
			float k = PixelsPerUnit(local.z);
			return new Vector3(Screen.width / 2f + local.x * k, Screen.height / 2f + local.y * k, local.z);
		}

		public Ray ScreenPointToRay(Vector3 position)
		{
			float k = PixelsPerUnit(1);
			Vector3 offset = new Vector3((position.x - Screen.width / 2f) / k, (position.y - Screen.height / 2f) / k, 0);
			if (orthographic) return new Ray(transform.TransformPoint(offset), transform.forward);
			return new Ray(transform.position, transform.rotation * (offset + Vector3.forward));
		}
	}

	public class AnimationClip : Object { }

	public class AnimationState
	{
		public string name;
		public AnimationClip clip;
		public float speed = 1;
	}

	public class Animation : Behaviour, IEnumerable
	{
		Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();
		string playing;
		public AnimationClip clip;

		public void AddClip(AnimationClip clip, string name)
		{
			states[name] = new AnimationState { name = name, clip = clip };
			if (this.clip == null) this.clip = clip;
		}

		public bool Play(string name)
		{
			if (!states.ContainsKey(name)) return false;
			playing = name;
			return true;
		}

		public void Stop() { playing = null; }
		/// <summary>
		/// In this stub IsPlaying stays true until Stop or another Play, because no time passes for
		/// the clip. In Unity it turns false once a clip that does not loop ends.
		/// </summary>
		public bool IsPlaying(string name) { return playing == name; }
		public AnimationState this[string name] { get { AnimationState s; return states.TryGetValue(name, out s) ? s : null; } }
		public AnimationClip GetClip(string name) { return this[name] == null ? null : this[name].clip; }
		public IEnumerator GetEnumerator() { return states.Values.GetEnumerator(); }
	}

	public class Animator : Behaviour { }

	public class AudioClip : Object
	{
		public float length;
	}

	public enum AudioRolloffMode { Logarithmic, Linear }

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public bool playOnAwake = true, loop;
		public float volume = 1;
		public AudioRolloffMode rolloffMode;
		public bool isPlaying { get; private set; }
		public void Play() { isPlaying = true; }
		/// <summary>
		/// The clip argument is ignored in this stub, unlike Unity, which plays that clip without
		/// replacing the source's clip.
		/// </summary>
		public void PlayOneShot(AudioClip clip) { isPlaying = true; }
		public void Stop() { isPlaying = false; }

		// A new object plays the clip there and is removed when it ends.
		public static void PlayClipAtPoint(AudioClip clip, Vector3 position)
		{
			var go = new GameObject("One shot audio");
			go.transform.position = position;
			AudioSource source = go.AddComponent<AudioSource>();
			source.clip = clip;
			source.Play();
			Destroy(go, clip.length);
		}
	}

	public class ParticleSystem : Component
	{
		public float playbackSpeed = 1;
		public bool isPlaying { get; private set; }
		public void Play() { isPlaying = true; }
	}

	public class Texture : Object
	{
		public int width, height;
	}

	public class Texture2D : Texture
	{
		public Texture2D(int width, int height) { this.width = width; this.height = height; }
	}

	public class Material : Object
	{
		public Texture mainTexture;
		public Color color = Color.white;
	}

	public class Renderer : Component
	{
		public Material material = new Material();
	}

	public class MeshRenderer : Renderer { }

	public class Sprite : Object
	{
		public Rect rect, textureRect;
		/// <summary>
		/// The texture and pivot are ignored here, unlike Unity, whose sprite keeps the texture and
		/// uses the pivot.
		/// </summary>
		public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot) { return new Sprite { rect = rect, textureRect = rect }; }
	}

	public class SpriteRenderer : Renderer
	{
		public Sprite sprite;
	}

	public class TextMesh : Component
	{
		public string text;
	}

	public class GUITexture : Behaviour
	{
		public Texture texture;
		public Rect pixelInset;
	}

	// The frame's draws are kept for the host to read.
	public static class GUI
	{
		public static List<KeyValuePair<Rect, Texture>> draws = new List<KeyValuePair<Rect, Texture>>();
		public static void DrawTexture(Rect position, Texture image) { draws.Add(new KeyValuePair<Rect, Texture>(position, image)); }
	}
}
