// Stand-in for the Unity engine (Unity is not here and is not rebuilt): the application, time,
// screen, input, saved settings and the log. The host sets the platform, the screen and the input.
using System;
using System.Collections.Generic;

namespace UnityEngine {
	public enum RuntimePlatform { OSXEditor, WindowsEditor, IPhonePlayer, Android }

	public static class Application {
		public static int loadedLevel;
		public static RuntimePlatform platform = RuntimePlatform.WindowsEditor;

		// The host builds the new level's objects once the old ones are gone.
		public static void LoadLevel (int level) {
			loadedLevel = level;
			Time.timeSinceLevelLoad = 0;
			GameObject.scene.Clear ();
			Engine.routines.Clear ();
		}
	}

	public static class Time {
		public static float deltaTime, timeSinceLevelLoad, timeScale = 1;
	}

	public static class Screen {
		public static int width = 800, height = 480;
	}

	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public struct Touch {
		public Vector2 position;
		public TouchPhase phase;
	}

	public static class Input {
		// Set by the host: where the mouse is, whether its button is held, this frame's touches, the tilt.
		public static Vector3 mousePosition, acceleration;
		public static bool mouseHeld;
		public static Touch[] touches = new Touch[0];
		static bool wasHeld, down, up;

		internal static void NextFrame () {
			down = mouseHeld && !wasHeld;
			up = !mouseHeld && wasHeld;
			wasHeld = mouseHeld;
		}

		public static bool GetMouseButton (int button) { return mouseHeld; }
		public static bool GetMouseButtonDown (int button) { return down; }
		public static bool GetMouseButtonUp (int button) { return up; }
		public static int touchCount { get { return touches.Length; } }
		public static Touch GetTouch (int index) { return touches[index]; }
	}

	// Kept in memory for the run.
	public static class PlayerPrefs {
		static Dictionary<string, int> ints = new Dictionary<string, int> ();

		public static int GetInt (string key) {
			return GetInt (key, 0);
		}

		public static int GetInt (string key, int defaultValue) {
			int value;
			return ints.TryGetValue (key, out value) ? value : defaultValue;
		}

		public static void SetInt (string key, int value) {
			ints[key] = value;
		}

		public static void DeleteAll () {
			ints.Clear ();
		}
	}

	public static class Debug {
		public static void Log (object message) {
			Console.WriteLine (message);
		}
	}
}
