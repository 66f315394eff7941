// Stand-in for the Unity engine (UnityEngine): immediate-mode GUI, recorded control by control for the host.
using System.Collections.Generic;

namespace UnityEngine
{
	public class GUIItem
	{
		public string Kind;
		public Rect Rect;
		public string Text;
	}

	public enum TextAnchor { UpperLeft, UpperCenter, UpperRight, MiddleLeft, MiddleCenter, MiddleRight, LowerLeft, LowerCenter, LowerRight }

	public enum FontStyle { Normal, Bold, Italic, BoldAndItalic }

	public class GUIStyleState
	{
		public Texture2D background;
		public Color textColor = Color.black;
	}

	public class GUIStyle
	{
		public string name = "";
		public GUIStyleState normal = new GUIStyleState();
		public GUIStyleState hover = new GUIStyleState();
		public GUIStyleState active = new GUIStyleState();
		public GUIStyleState focused = new GUIStyleState();
		public Font font;
		public int fontSize;
		public FontStyle fontStyle;
		public TextAnchor alignment;
	}

	public class GUISkin : Object { }

	public sealed class GUILayoutOption
	{
		internal float width = -1, height = -1;
	}

	public static class GUI
	{
		public delegate void WindowFunction(int id);

		public static Color color = Color.white;
		public static Matrix4x4 matrix = Matrix4x4.identity;

		static Vector2 windowOffset;

		// The control's rect on the screen: window offset, then GUI.matrix.
		internal static Rect ScreenRect(Rect r)
		{
			Vector3 a = matrix.MultiplyPoint(new Vector3(r.x + windowOffset.x, r.y + windowOffset.y, 0));
			Vector3 b = matrix.MultiplyPoint(new Vector3(r.x + windowOffset.x + r.width, r.y + windowOffset.y + r.height, 0));
			return new Rect(Mathf.Min(a.x, b.x), Mathf.Min(a.y, b.y), Mathf.Abs(b.x - a.x), Mathf.Abs(b.y - a.y));
		}

		internal static Rect Record(string kind, Rect r, string text, Object named, GUIStyle style)
		{
			Rect screen = ScreenRect(r);
			if (string.IsNullOrEmpty(text)) text = named != null ? named.name : style != null ? style.name : "";
			EngineHost.gui.Add(new GUIItem { Kind = kind, Rect = screen, Text = text });
			return screen;
		}

		// True for the first button whose screen rect holds this frame's click; the click is used up.
		internal static bool Clicked(Rect screen)
		{
			if (EngineHost.click == null || !screen.Contains(EngineHost.click.Value)) return false;
			EngineHost.click = null;
			return true;
		}

		internal static void Reset()
		{
			color = Color.white;
			matrix = Matrix4x4.identity;
			windowOffset = Vector2.zero;
		}

		public static void Box(Rect position, string text) { Record("Box", position, text, null, null); }
		public static void Box(Rect position, string text, GUIStyle style) { Record("Box", position, text, null, style); }

		public static bool Button(Rect position, string text) { return Clicked(Record("Button", position, text, null, null)); }
		public static bool Button(Rect position, string text, GUIStyle style) { return Clicked(Record("Button", position, text, null, style)); }

		public static void DrawTexture(Rect position, Texture image) { Record("Texture", position, null, image, null); }

		/// <summary>
		/// The whole text is replaced by the host's typed string when its point falls in the field,
		/// unlike Unity, which edits it key by key after the field has keyboard focus.
		/// </summary>
		public static string TextField(Rect position, string text, GUIStyle style)
		{
			Rect screen = ScreenRect(position);
			if (EngineHost.typed != null && screen.Contains(EngineHost.typedAt))
			{
				text = EngineHost.typed;
				EngineHost.typed = null;
			}
			Record("TextField", position, text, null, style);
			return text;
		}

		public static Rect Window(int id, Rect clientRect, WindowFunction func, string text)
		{
			Record("Window", clientRect, text, null, null);
			Vector2 outer = windowOffset;
			windowOffset = new Vector2(outer.x + clientRect.x, outer.y + clientRect.y);
			try { func(id); }
			finally { windowOffset = outer; }
			return clientRect;
		}
	}

	public static class GUILayout
	{
		// The area the layout stacks controls in: its left edge, the next control's top and the width.
		class Group { public float x, y, width; }

		static readonly List<Group> groups = new List<Group>();

		static Rect Next(GUILayoutOption[] options, float defaultHeight)
		{
			// With no BeginArea, controls stack from the screen's top-left across the full width,
			// at fixed heights (20 for labels and buttons, 100 for scroll views) unless Width or
			// Height is given, unlike Unity, which sizes them from content and style.
			if (groups.Count == 0) groups.Add(new Group { width = Screen.width });
			Group g = groups[groups.Count - 1];
			float w = g.width, h = defaultHeight;
			foreach (GUILayoutOption o in options)
			{
				if (o.width >= 0) w = o.width;
				if (o.height >= 0) h = o.height;
			}
			Rect r = new Rect(g.x, g.y, w, h);
			g.y += h;
			return r;
		}

		internal static void Reset() { groups.Clear(); }

		public static GUILayoutOption Width(float width) { return new GUILayoutOption { width = width }; }
		public static GUILayoutOption Height(float height) { return new GUILayoutOption { height = height }; }

		public static void Label(string text, params GUILayoutOption[] options) { GUI.Record("Label", Next(options, 20), text, null, null); }
		public static bool Button(string text, params GUILayoutOption[] options) { return GUI.Button(Next(options, 20), text); }

		public static void BeginArea(Rect screenRect)
		{
			groups.Add(new Group { x = screenRect.x, y = screenRect.y, width = screenRect.width });
		}

		public static void EndArea() { groups.RemoveAt(groups.Count - 1); }

		/// <summary>
		/// The scroll position always comes back unchanged and nothing is clipped, unlike Unity,
		/// which updates it from scroll input.
		/// </summary>
		public static Vector2 BeginScrollView(Vector2 scrollPosition, params GUILayoutOption[] options)
		{
			Rect r = Next(options, 100);
			groups.Add(new Group { x = r.x, y = r.y - scrollPosition.y, width = r.width });
			return scrollPosition;
		}

		public static void EndScrollView() { groups.RemoveAt(groups.Count - 1); }
	}

	public class GUITexture : Behaviour
	{
		public Texture texture;
		public Rect pixelInset;

		public bool HitTest(Vector3 screenPosition)
		{
			Vector3 p = transform.position;
			Rect r = new Rect(pixelInset.x + p.x * Screen.width, pixelInset.y + p.y * Screen.height, pixelInset.width, pixelInset.height);
			return r.Contains(screenPosition);
		}
	}

	public class Event { }
}
