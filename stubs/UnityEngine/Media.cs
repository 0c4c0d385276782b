// Stand-in for the Unity engine (Unity is not here and is not rebuilt): sound, sprites, text and
// resources. Nothing is played or drawn; sources keep what they were asked to do.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine {
	public class AudioClip : Object {
	}

	public class Sprite : Object {
	}

	public class Texture2D : Object {
	}

	public enum AudioRolloffMode { Logarithmic, Linear, Custom }

	public class AudioSource : Component {
		public AudioClip clip;
		public bool playOnAwake = true, loop;
		public AudioRolloffMode rolloffMode;
		public float volume = 1, pitch = 1;
		public bool isPlaying { get; private set; }
		// Not Unity's: every clip that PlayOneShot played, so a run can see them.
		public List<AudioClip> oneShots = new List<AudioClip> ();

		public void Play () {
			isPlaying = true;
		}

		public void PlayDelayed (float delay) {
			isPlaying = true;
		}

		public void Stop () {
			isPlaying = false;
		}

		public void PlayOneShot (AudioClip clip) {
			oneShots.Add (clip);
		}
	}

	public class SpriteRenderer : Component {
		public Sprite sprite;
	}

	public class TextMesh : Component {
	}

	public static class Resources {
		// What ships in the Resources folder beside the built library; only textures ship, as .png.
		public static Object Load (string path, Type type) {
			bool ships = type == typeof (Texture2D) && File.Exists (Path.Combine (AppContext.BaseDirectory, "Resources", path + ".png"));
			return ships ? new Texture2D { name = path } : null;
		}
	}
}
