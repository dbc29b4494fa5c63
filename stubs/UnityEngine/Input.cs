/*
 * Engine stand-in (Unity 4 API): input as the host feeds it, the screen, time and the small static
 * services (application, debug log, quality, vibration).
 */
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
	public enum KeyCode { None = 0, Backspace = 8, Tab = 9, Return = 13, Escape = 27, Space = 32, KeypadPlus = 270, KeypadMinus = 269, UpArrow = 273, DownArrow = 274, RightArrow = 275, LeftArrow = 276, PageUp = 280, PageDown = 281 }

	public enum TouchPhase { Began = 0, Moved = 1, Stationary = 2, Ended = 3, Canceled = 4 }

	public partial struct Touch
	{
		public int fingerId;
		public Vector2 position;
		public Vector2 deltaPosition;
		public TouchPhase phase;
	}

	public static partial class Input
	{
		internal static Vector3 mouse;
		internal static bool mouseHeld, mouseHeldBefore;
		internal static HashSet<KeyCode> keys = new HashSet<KeyCode>(), keysBefore = new HashSet<KeyCode>();
		internal static List<Touch> touchList = new List<Touch>();

		public static Vector3 mousePosition { get { return mouse; } }
		/// <summary>
		/// Only button 0 is tracked here, so buttons 1 and 2 always read false, unlike Unity, which
		/// reports the right and middle buttons.
		/// </summary>
		public static bool GetMouseButton(int button) { return button == 0 && mouseHeld; }
		public static bool GetMouseButtonDown(int button) { return button == 0 && mouseHeld && !mouseHeldBefore; }
		public static bool GetMouseButtonUp(int button) { return button == 0 && !mouseHeld && mouseHeldBefore; }
		public static bool GetKey(KeyCode key) { return keys.Contains(key); }
		public static bool GetKeyDown(KeyCode key) { return keys.Contains(key) && !keysBefore.Contains(key); }
		public static int touchCount { get { return touchList.Count; } }
		public static Touch[] touches { get { return touchList.ToArray(); } }
		public static Touch GetTouch(int index) { return touchList[index]; }
	}

	public static partial class SleepTimeout
	{
		public const int NeverSleep = -1;
		public const int SystemSetting = -2;
	}

	public static partial class Screen
	{
		/// <summary>
		/// Fixed at 800 by 480 here, while Unity reports the real resolution of the screen or
		/// window.
		/// </summary>
		public static int width { get { return 800; } }
		public static int height { get { return 480; } }
		public static int sleepTimeout = SleepTimeout.SystemSetting;
	}

	/* deltaTime is a fixed 0.02 s times timeScale. */
	public static partial class Time
	{
		public static float timeScale = 1f;
		public static float time;
		public static int frameCount;
		/// <summary>
		/// A fixed step scaled by timeScale, not the measured length of the last frame as in Unity.
		/// </summary>
		public static float deltaTime { get { return 0.02f * timeScale; } }
		public static float fixedDeltaTime { get { return 0.02f; } }
	}

	public partial class AsyncOperation
	{
		public bool isDone;
		public float progress { get { return isDone ? 1f : 0f; } }
	}

	public static partial class Application
	{
		public static string loadedLevelName { get { return Host.levelName; } }
		public static string persistentDataPath { get { return Host.PersistentDataPath; } }
		public static string dataPath { get { return Host.DataPath; } }
		public static string temporaryCachePath { get { return Host.TemporaryCachePath; } }

		public static void LoadLevel(string name) { Host.pendingLevel = name; }
		public static AsyncOperation LoadLevelAsync(string name)
		{
			Host.pendingLevel = name;
			Host.pendingOperation = new AsyncOperation();
			return Host.pendingOperation;
		}
		public static void OpenURL(string url) { Host.AddEvent("url " + url); }
	}

	/* Log lines go to Player.log in the data folder, not to the screen. */
	public static partial class Debug
	{
		public static void Log(object message)
		{
			if (string.IsNullOrEmpty(Host.PersistentDataPath)) return;
			Directory.CreateDirectory(Host.PersistentDataPath);
			File.AppendAllText(Path.Combine(Host.PersistentDataPath, "Player.log"), message + Environment.NewLine);
		}
	}

	public static partial class QualitySettings
	{
		public static void SetQualityLevel(int index, bool applyExpensiveChanges)
		{
			Host.AddEvent("quality " + index);
		}
	}

	public static partial class Handheld
	{
		public static void Vibrate() { Host.AddEvent("vibrate"); }
	}
}
