// Stand-in for the Unity engine (UnityEngine): cameras, renderers, textures, fonts, audio and animation, kept as plain values.
namespace UnityEngine
{
	public class Camera : Behaviour
	{
		// The active object tagged "MainCamera" that has a Camera.
		public static Camera main
		{
			get
			{
				foreach (GameObject go in EngineHost.objects)
				{
					if (go.tag != "MainCamera" || !go.activeInHierarchy) continue;
					Camera c = go.GetComponent<Camera>();
					if (c != null) return c;
				}
				return null;
			}
		}
	}

	public class Texture : Object
	{
		public int width { get; set; }
		public int height { get; set; }
	}

	public class Texture2D : Texture
	{
		public Texture2D(int width, int height) { this.width = width; this.height = height; }
		public void SetPixel(int x, int y, Color color) { }
		public void Apply() { }
	}

	public class Sprite : Object
	{
		public Bounds bounds { get; set; }
	}

	public struct Bounds
	{
		public Vector3 min { get; set; }
		public Vector3 max { get; set; }
	}

	public class SpriteRenderer : Component
	{
		public Sprite sprite { get; set; }
	}

	public class Font : Object { }

	public class AudioClip : Object
	{
		public float length { get; set; }
	}

	// Enabling a source plays it (playOnAwake), disabling stops it. While it plays, time runs with the
	// clock from where it was set; at the clip's end the source stops and time is back at 0.
	public class AudioSource : Behaviour
	{
		float from, at;
		bool playing;

		public AudioClip clip { get; set; }
		public float volume { get; set; } = 1;
		public float time
		{
			get { return isPlaying ? from + Time.time - at : from; }
			set { from = value; at = Time.time; }
		}
		public bool isPlaying
		{
			get
			{
				if (playing && clip != null && from + Time.time - at >= clip.length) Stop();
				return playing;
			}
		}

		public void Play() { playing = true; at = Time.time; }
		public void Stop() { playing = false; from = 0; }
	}

	public enum PlayMode { StopSameLayer = 0, StopAll = 4 }

	public class Animation : Behaviour
	{
		string playing;

		public bool Play(string animation, PlayMode mode)
		{
			playing = animation;
			return true;
		}

		public bool IsPlaying(string name) { return name == playing; }
	}
}
