/*
 * Engine stand-in (Unity 4 API): immediate-mode GUI. Every call is recorded for the host's screen
 * printout; a host click inside a button, slider or text field acts on it in that frame.
 */
using System.Collections.Generic;

namespace UnityEngine
{
	public enum FontStyle { Normal = 0, Bold = 1, Italic = 2, BoldAndItalic = 3 }
	public enum TextAnchor { UpperLeft = 0, UpperCenter, UpperRight, MiddleLeft, MiddleCenter, MiddleRight, LowerLeft, LowerCenter, LowerRight }

	public partial class GUIStyleState
	{
		public Color textColor = Color.black;
		public Texture2D background;
	}

	public partial class GUIStyle
	{
		static GUIStyle noneStyle = new GUIStyle { name = "none" };

		public string name = string.Empty;
		public int fontSize;
		public FontStyle fontStyle;
		public TextAnchor alignment;
		public Font font;
		public GUIStyleState normal = new GUIStyleState();

		public static GUIStyle none { get { return noneStyle; } }
	}

	public partial class GUISkin : Object
	{
		public Font font;
	}

	/* One recorded GUI call: kind (Button, Box, Label, TextField, HorizontalSlider), rect, text or texture name. */
	public partial class GuiItem
	{
		public string kind;
		public Rect rect;
		public string text;
		public override string ToString() { return kind + " " + rect + " \"" + text + "\""; }
	}

	public static partial class GUI
	{
		public static GUISkin skin;
		public static int depth;
		public static Color backgroundColor = Color.white;

		static string Name(Texture image) { return image == null ? string.Empty : image.name; }

		static bool Record(string kind, Rect rect, string text)
		{
			Host.Gui.Add(new GuiItem { kind = kind, rect = rect, text = text ?? string.Empty });
			return kind != "Box" && kind != "Label" && Host.TakeClick(rect);
		}

		public static bool Button(Rect position, string text) { return Record("Button", position, text); }
		public static bool Button(Rect position, Texture image) { return Record("Button", position, Name(image)); }
		public static bool Button(Rect position, string text, GUIStyle style) { return Record("Button", position, text); }
		public static bool Button(Rect position, Texture image, GUIStyle style) { return Record("Button", position, Name(image)); }

		public static void Box(Rect position, string text) { Record("Box", position, text); }
		public static void Box(Rect position, Texture image) { Record("Box", position, Name(image)); }
		public static void Box(Rect position, string text, GUIStyle style) { Record("Box", position, text); }
		public static void Box(Rect position, Texture image, GUIStyle style) { Record("Box", position, Name(image)); }

		public static void Label(Rect position, string text) { Record("Label", position, text); }
		public static void Label(Rect position, Texture image) { Record("Label", position, Name(image)); }
		public static void Label(Rect position, string text, GUIStyle style) { Record("Label", position, text); }
		public static void Label(Rect position, Texture image, GUIStyle style) { Record("Label", position, Name(image)); }

		public static string TextField(Rect position, string text) { return TextField(position, text, -1, null); }
		public static string TextField(Rect position, string text, GUIStyle style) { return TextField(position, text, -1, style); }
		public static string TextField(Rect position, string text, int maxLength) { return TextField(position, text, maxLength, null); }
		public static string TextField(Rect position, string text, int maxLength, GUIStyle style)
		{
			if (Record("TextField", position, text)) Host.focusedField = position;
			string typed = Host.TakeTyped(position);
			if (typed == null) return text;
			return maxLength >= 0 && typed.Length > maxLength ? typed.Substring(0, maxLength) : typed;
		}

		/* A click inside the slider sets its value from the x position. */
		public static float HorizontalSlider(Rect position, float value, float leftValue, float rightValue)
		{
			Vector2 point;
			if (Host.TakeClick(position, out point) && position.width != 0)
			{
				value = leftValue + (rightValue - leftValue) * Mathf.Clamp01((point.x - position.x) / position.width);
			}
			Host.Gui.Add(new GuiItem { kind = "HorizontalSlider", rect = position, text = value.ToString("0.##") });
			return value;
		}
	}
}
