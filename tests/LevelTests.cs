using UnityEngine;
using Xunit;

// The engine's state is static, so the tests take turns.
[assembly: CollectionBehavior (DisableTestParallelization = true)]

/// <summary>Each test plays the example's level 5 as the engine would, from a clean start.</summary>
public abstract class LevelTests {
	protected LevelTests () {
		PlayerPrefs.DeleteAll ();
		Application.platform = RuntimePlatform.WindowsEditor;
		Input.touches = new Touch[0];
		Input.mouseHeld = false;
		Input.mousePosition = new Vector3 (0, 0, 0);
		MoPubAds.shownAd = null;
	}

	protected static Level Load () {
		Application.LoadLevel (5);
		Level level = new Level ();
		Level.Play (1);
		return level;
	}
}
