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

	public class AudioSource : Behaviour
	{
		public AudioClip clip { get; set; }
		public float volume { get; set; } = 1;
		public float time { get; set; }
		public bool isPlaying { get; private set; }

		public void Play() { isPlaying = true; }
		public void Stop() { isPlaying = false; }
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
