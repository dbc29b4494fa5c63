/*
 * The start: does the engine's part for the game scripts. It registers the level builders, loads
 * mainMenu and reads commands, one a line, from standard input (see README.md).
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Reflection;
using UnityEngine;

namespace Example
{
	public static class Program
	{
		public static int Main(string[] args)
		{
			string data = "run", server = null, screen = null;
			int seed = 1;
			for (int i = 0; i + 1 < args.Length; i += 2)
			{
				if (args[i] == "--data") data = args[i + 1];
				else if (args[i] == "--server") server = args[i + 1];
				else if (args[i] == "--seed") seed = int.Parse(args[i + 1]);
				else if (args[i] == "--screen") screen = args[i + 1];
			}
			Start.Boot(data, server, seed, screen);
			string line;
			while ((line = Console.ReadLine()) != null)
			{
				// Errors are counted before the command runs, so the loop below prints only the
				// script errors that this one command added.
				int errors = Host.Errors.Count;
				// Malformed commands end up here and are echoed as "? line", the same as unknown
				// commands. A missing word gives IndexOutOfRangeException from w[n], a bad number
				// gives FormatException, and an unknown key name gives ArgumentException. Any
				// other exception ends the program.
				try { Console.Write(Start.Run(line)); }
				catch (Exception e) when (e is FormatException || e is IndexOutOfRangeException || e is ArgumentException) { Console.WriteLine("? " + line); }
				for (int i = errors; i < Host.Errors.Count; i++) Console.Error.WriteLine("script error: " + Host.Errors[i]);
			}
			return 0;
		}
	}

	public static partial class Start
	{
		/* Fresh engine and game state, the data folder, the stadium server, the random seed, the menu's
		 * first screen (null: the scene's default), then mainMenu. */
		public static void Boot(string dataFolder, string serverUrl, int seed, string screen = null)
		{
			// This is set before mainMenu loads so that buildMainMenu can pick the menu's first
			// screen from it.
			Levels.screen = screen;
			Host.Reset();
			resetGameState();
			Directory.CreateDirectory(dataFolder);
			Host.PersistentDataPath = Host.DataPath = Host.TemporaryCachePath = Path.GetFullPath(dataFolder);
			AssetStorage.serverUrl = serverUrl ?? "file://" + Path.Combine(RepositoryFolder(), "stubs", "AssetServer");
			UnityEngine.Random.seed = seed;
			Levels.RegisterAll();
			Host.LoadLevel("mainMenu");
		}

		/// <summary>
		/// This snapshot is taken on the first Boot and kept for the rest of the process. Every
		/// later Boot restores from it.
		/// </summary>
		static Dictionary<FieldInfo, object> initialState;

		/* gameControler's statics as they were at the first boot (a type initializer runs only once). */
		static void resetGameState()
		{
			// Only public static fields are captured. Private statics of gameControler keep their
			// values across boots.
			FieldInfo[] fields = typeof(gameControler).GetFields(BindingFlags.Public | BindingFlags.Static);
			if (initialState == null)
			{
				initialState = new Dictionary<FieldInfo, object>();
				foreach (FieldInfo f in fields) initialState[f] = copy(f.GetValue(null));
			}
			// The snapshot is copied when it is taken and again when it is restored. Without this,
			// a run's changes to a shared array, such as goalScoreCheck's score[scorer - 1]++,
			// would leak into the snapshot and then into the next boot.
			foreach (FieldInfo f in fields) f.SetValue(null, copy(initialState[f]));
		}

		static object copy(object value)
		{
			// Array.Clone is shallow: the new array shares reference-type elements with the old
			// one.
			if (value is Array) return ((Array)value).Clone();
			// This expects the dictionary type to have a constructor that takes a dictionary, as
			// Dictionary<TKey,TValue> does. Any other value, such as a list, is returned as it is
			// and stays shared.
			if (value is IDictionary) return Activator.CreateInstance(value.GetType(), value);
			return value;
		}

		static string RepositoryFolder()
		{
			string folder = AppContext.BaseDirectory;
			while (folder != null && !Directory.Exists(Path.Combine(folder, "stubs", "AssetServer"))) folder = Path.GetDirectoryName(folder);
			return folder ?? Directory.GetCurrentDirectory();
		}

		/* Runs one command line and returns what it prints. */
		public static string Run(string line)
		{
			// Empty entries are removed, so repeated spaces between words do no harm.
			string[] w = line.Trim().Split(new char[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
			if (w.Length == 0) return string.Empty;
			switch (w[0])
			{
				case "wait": Host.Frames(Int(w[1])); break;
				case "click": Click(Num(w[1]), Num(w[2])); break;
				case "press":
					Rect? button = FindButton(string.Join(" ", w, 1, w.Length - 1));
					if (!button.HasValue) return "no button " + line.Substring(6) + "\n";
					Click(button.Value.center.x, button.Value.center.y);
					break;
				// The raw text after "type " is used, not the split words, so inner spaces are
				// kept. A bare "type" types an empty string.
				case "type": Host.TypeText(line.Trim().Length > 5 ? line.Trim().Substring(5) : string.Empty); Host.Frames(2); break;
				case "drag":
					Host.MouseDown(Num(w[1]), Num(w[2]));
					Host.Frame();
					// The command is drag X1 Y1 X2 Y2 STEPS. For example, drag 0 0 100 50 4 moves
					// the mouse to (25, 12.5), (50, 25), (75, 37.5) and (100, 50), one frame each.
					// With STEPS 0 or less there is no move, and the mouse is released where it
					// was pressed.
					int steps = Int(w[5]);
					for (int i = 1; i <= steps; i++)
					{
						Host.MouseMove(Num(w[1]) + (Num(w[3]) - Num(w[1])) * i / steps, Num(w[2]) + (Num(w[4]) - Num(w[2])) * i / steps);
						Host.Frame();
					}
					Host.MouseUp();
					Host.Frame();
					break;
				case "touch": Touch(line); break;
				case "key": Host.KeyDown(Key(w[1])); Host.Frame(); Host.KeyUp(Key(w[1])); Host.Frame(); break;
				// Unlike key, no frame runs after the key is released.
				case "hold": Host.KeyDown(Key(w[1])); Host.Frames(Int(w[2])); Host.KeyUp(Key(w[1])); break;
				case "show": return Screen();
				default: return "? " + line + "\n";
			}
			return string.Empty;
		}

		/// <summary>
		/// The invariant culture makes "1.5" parse the same way in any locale.
		/// </summary>
		static float Num(string s) { return float.Parse(s, CultureInfo.InvariantCulture); }
		static int Int(string s) { return int.Parse(s, CultureInfo.InvariantCulture); }
		static KeyCode Key(string s) { return (KeyCode)Enum.Parse(typeof(KeyCode), s, true); }

		/// <summary>
		/// Down and up each get their own frame, so scripts see the press and the release in
		/// separate frames.
		/// </summary>
		static void Click(float x, float y)
		{
			Host.MouseDown(x, y);
			Host.Frame();
			Host.MouseUp();
			Host.Frame();
		}

		/* NAME, or NAME K for the K-th button of that name drawn in the last frame. */
		static Rect? FindButton(string words)
		{
			string name = words;
			int k = 1, last = words.LastIndexOf(' ');
			// A trailing number is read as K only when it parses; otherwise the whole text is the
			// name. The else branch is needed because a failed TryParse leaves k at 0. So "OK 2"
			// finds the second button named "OK". A button named "Level 2" needs "Level 2 1". A K
			// of 0 or less never reaches zero and finds nothing.
			if (last > 0 && int.TryParse(words.Substring(last + 1), out k)) name = words.Substring(0, last);
			else k = 1;
			foreach (GuiItem item in Host.Gui) if (item.kind == "Button" && item.text == name && --k == 0) return item.rect;
			return null;
		}

		/* touch X Y DX DY N [; touch X Y DX DY N]: fingers held N frames (GUI coordinates, DY down). */
		static void Touch(string line)
		{
			// The first word of each finger's segment is ignored. Every finger is held for the
			// largest N given, even a finger whose own N is smaller.
			string[] fingers = line.Split(';');
			int frames = 0;
			float[][] f = new float[fingers.Length][];
			for (int i = 0; i < fingers.Length; i++)
			{
				string[] w = fingers[i].Trim().Split(new char[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
				f[i] = new float[] { Num(w[1]), Num(w[2]), Num(w[3]), Num(w[4]) };
				frames = Math.Max(frames, Int(w[5]));
			}
			for (int n = 0; n < frames; n++)
			{
				Host.Touches.Clear();
				for (int i = 0; i < f.Length; i++)
				{
					UnityEngine.Touch t = new UnityEngine.Touch();
					t.fingerId = i;
					t.phase = n == 0 ? TouchPhase.Began : TouchPhase.Moved;
					// GUI y points down and touch y points up, hence the flip. For example, touch
					// 100 50 10 0 3 on a screen 600 high gives positions (100,550), (110,550) and
					// (120,550).
					t.position = new Vector2(f[i][0] + f[i][2] * n, UnityEngine.Screen.height - (f[i][1] + f[i][3] * n));
					t.deltaPosition = n == 0 ? Vector2.zero : new Vector2(f[i][2], -f[i][3]);
					Host.Touches.Add(t);
				}
				Host.Frame();
			}
			// No Ended phase is sent: the fingers simply disappear in one last frame.
			Host.Touches.Clear();
			Host.Frame();
		}

		/* The level, the GUI of the last frame, enabled GUI textures, tagged objects in view, new events. */
		public static string Screen()
		{
			StringWriter o = new StringWriter();
			o.WriteLine("== level " + Application.loadedLevelName + ", frame " + Time.frameCount);
			foreach (GuiItem item in Host.Gui) o.WriteLine(item);
			Camera[] cameras = Camera.allCameras;
			// The last entry of allCameras is the view whose tagged objects are listed.
			Camera view = cameras.Length > 0 ? cameras[cameras.Length - 1] : null;
			foreach (GameObject go in Host.AllObjects)
			{
				if (!go.activeInHierarchy) continue;
				GUITexture g = go.guiTexture;
				if (g != null && g.enabled)
				{
					Rect r = g.GetScreenRect();
					// The screen rect is flipped into GUI coordinates. The label is the texture's
					// name, or the object's name when there is no texture.
					o.WriteLine("GUITexture " + new Rect(r.x, UnityEngine.Screen.height - r.y - r.height, r.width, r.height) + " \"" + (g.texture == null ? go.name : g.texture.name) + "\"");
				}
				if (view != null && go.tag != "Untagged" && view.Sees(go.transform.position))
				{
					Vector3 p = view.WorldToScreenPoint(go.transform.position);
					o.WriteLine("object " + go.tag + " " + go.name + " at (" + Math.Round(p.x) + ", " + Math.Round(UnityEngine.Screen.height - p.y) + ")");
				}
			}
			if (view != null) o.WriteLine("camera " + view.name);
			o.WriteLine("events: " + string.Join("; ", Host.Events));
			// Events are cleared after each report, so every show lists only the events since the
			// last one.
			Host.Events.Clear();
			return o.ToString();
		}
	}
}
