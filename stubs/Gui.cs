// Stand-in for the Unity engine: immediate-mode GUI. GUI.Box records its text; the host reads
// what the last full frame drew.
using System.Collections.Generic;

namespace UnityEngine
{
	public class GUIContent
	{
		public GUIContent(string text) { this.text = text; }

		public string text { get; set; }
	}

	public class GUIStyle
	{
		public int fontSize { get; set; }

		// Measured plainly: half the font size per character, 1.2 font sizes high (font size 0 is 12).
		public Vector2 CalcSize(GUIContent content)
		{
			float size = fontSize == 0 ? 12f : fontSize;
			return new Vector2(0.5f * size * (content.text ?? "").Length, 1.2f * size);
		}

		public Vector2 CalcScreenSize(Vector2 contentSize) => contentSize;
	}

	public static class GUI
	{
		static List<string> drawing = new List<string>();
		static List<string> drawn = new List<string>();

		// Host-facing: the texts GUI.Box drew during the last completed frame.
		public static IReadOnlyList<string> Drawn => drawn;

		public static void Box(Rect position, string text, GUIStyle style) => drawing.Add(text);

		internal static void EndFrame()
		{
			drawn = drawing;
			drawing = new List<string>();
		}

		internal static void Clear()
		{
			drawing = new List<string>();
			drawn = new List<string>();
		}
	}
}
