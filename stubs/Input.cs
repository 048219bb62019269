// Stand-in for the Unity engine: input. The host sets the state (keys and button presses last
// one frame); no key is mapped to a button or axis.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public enum KeyCode { None = 0, Escape = 27, Menu = 319 }

	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public struct Touch
	{
		public int fingerId { get; set; }
		public Vector2 position { get; set; }
		public TouchPhase phase { get; set; }
	}

	public static class Input
	{
		static readonly HashSet<KeyCode> keysDown = new HashSet<KeyCode>();
		static readonly HashSet<string> buttonsHeld = new HashSet<string>();
		static readonly HashSet<string> buttonsDown = new HashSet<string>();
		static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
		static readonly bool[] mouseHeld = new bool[3];
		static Touch[] touchList = new Touch[0];

		public static Vector3 mousePosition { get; private set; }
		/// <summary>
		/// Both are fixed at true here, where Unity reports the actual device.
		/// </summary>
		public static bool mousePresent => true;
		public static bool touchSupported => true;
		public static int touchCount => touchList.Length;

		public static Touch GetTouch(int index) => touchList[index];
		public static bool GetKeyDown(KeyCode key) => keysDown.Contains(key);
		public static bool GetButton(string buttonName) => buttonsHeld.Contains(buttonName);
		public static bool GetButtonDown(string buttonName) => buttonsDown.Contains(buttonName);
		/// <summary>
		/// An axis or button name that was never set reads as 0 or false here, while Unity throws
		/// for a name missing from its input settings.
		/// </summary>
		public static float GetAxis(string axisName) => axes.TryGetValue(axisName, out float value) ? value : 0f;
		public static bool GetMouseButton(int button) => mouseHeld[button];

		// Host-facing setters.
		public static void SetKeyDown(KeyCode key) => keysDown.Add(key);
		public static void SetAxis(string axisName, float value) => axes[axisName] = value;
		public static void SetMousePosition(Vector3 pixels) => mousePosition = pixels;
		public static void SetTouches(params Touch[] touches) => touchList = touches ?? new Touch[0];

		public static void SetButton(string buttonName, bool held)
		{
			if (!held)
				buttonsHeld.Remove(buttonName);
			else if (buttonsHeld.Add(buttonName))
				buttonsDown.Add(buttonName);
		}

		public static void SetMouseButton(int button, bool held)
		{
			mouseHeld[button] = held;
		}

		public static void Clear()
		{
			EndFrame();
			buttonsHeld.Clear();
			axes.Clear();
			Array.Clear(mouseHeld, 0, mouseHeld.Length);
			mousePosition = Vector3.zero;
			touchList = new Touch[0];
		}

		internal static void EndFrame()
		{
			keysDown.Clear();
			buttonsDown.Clear();
		}
	}
}
