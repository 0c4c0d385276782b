/*
 * xUnit facts that call GameDialogs' methods straight on a level from Load and check the panels,
 * the pads, the pause flag, the MoPubAds stub's fields, Time.timeScale and the saved LevelOpen and
 * Cash.
 */
using System;
using UnityEngine;
using Xunit;

/// <summary>The dialogs on the main camera.</summary>
public class DialogTests : LevelTests {
	/// <summary>
	/// The three pads that a dialog hides or shows.
	/// </summary>
	static void AssertPadsShown (Level level, bool shown) {
		Assert.Equal (shown, level.car.GasPad.activeSelf);
		Assert.Equal (shown, level.car.BreakPad.activeSelf);
		Assert.Equal (shown, level.car.GearPad.activeSelf);
	}

	[Fact]
	public void LevelStartHidesTheBannerLoadsTheAdAndRestoresTime () {
		// These values are set before Load so the asserts show that starting the level undid them.
		Time.timeScale = 0;
		MoPubAds.bannerShown = true;
		MoPubAds.loadedAd = null;
		Level level = Load ();
		Assert.False (MoPubAds.bannerShown);
		Assert.Equal (MoPubAds._interstitialOnGpEndId, MoPubAds.loadedAd);
		Assert.Equal (1, Time.timeScale);
		Assert.Equal ("pause", level.dialogs.btn_Paused.name);
	}

	[Fact]
	public void SuccessRaisesButNeverLowersProgress () {
		Level level = Load ();
		GameDialogs dialogs = level.dialogs;
		dialogs.Dia_Success ();
		Assert.True (dialogs.success.activeSelf && dialogs.allBG.activeSelf);
		AssertPadsShown (level, false);
		Assert.True (TimeController.isGamePaused);
		Assert.Equal (MoPubAds._interstitialOnGpEndId, MoPubAds.shownAd);
		Assert.False (dialogs.btn_Paused.activeSelf);
		// From level 5, a first success here stores LevelOpen 4 and Cash 3000.
		Assert.Equal (4, PlayerPrefs.GetInt ("LevelOpen"));
		Assert.Equal (3000, PlayerPrefs.GetInt ("Cash"));
		// With larger values already stored, a second success leaves them as they are.
		PlayerPrefs.SetInt ("LevelOpen", 9);
		PlayerPrefs.SetInt ("Cash", 9000);
		dialogs.Dia_Success ();
		Assert.Equal (9, PlayerPrefs.GetInt ("LevelOpen"));
		Assert.Equal (9000, PlayerPrefs.GetInt ("Cash"));
	}

	[Fact]
	public void FailedGameOverAndTimesUpShowTheirPanels () {
		Func<GameDialogs, GameObject>[] dialogs = {
			d => { d.Dia_Failed (); return d.failed; },
			d => { d.Dia_GameOver (); return d.gameover; },
			d => { d.Dia_TimesUp (); return d.timesup; }
		};
		foreach (Func<GameDialogs, GameObject> show in dialogs) {
			// shownAd is cleared each round so the assertion sees this dialog's own ad request.
			MoPubAds.shownAd = null;
			Level level = Load ();
			Assert.True (show (level.dialogs).activeSelf);
			Assert.True (level.dialogs.allBG.activeSelf);
			AssertPadsShown (level, false);
			Assert.True (TimeController.isGamePaused);
			Assert.Equal (MoPubAds._interstitialOnGpEndId, MoPubAds.shownAd);
		}
	}

	[Fact]
	public void PauseAndResume () {
		Level level = Load ();
		GameDialogs dialogs = level.dialogs;
		dialogs.Dia_Paused (true);
		Assert.True (dialogs.paused.activeSelf && dialogs.allBG.activeSelf);
		AssertPadsShown (level, false);
		Assert.True (MoPubAds.bannerShown);
		// The pause flag and time scale are set by hand so Btn_Resume is seen to restore both.
		TimeController.isGamePaused = true;
		Time.timeScale = 0;
		dialogs.Btn_Resume ();
		Assert.False (dialogs.paused.activeSelf || dialogs.allBG.activeSelf);
		AssertPadsShown (level, true);
		Assert.False (MoPubAds.bannerShown);
		Assert.False (TimeController.isGamePaused);
		Assert.Equal (1, Time.timeScale);
	}

	[Fact]
	public void LevelButtonsLoadLevelsThatStartUnpaused () {
		Load ().dialogs.Btn_Main ();
		Assert.Equal (0, Application.loadedLevel);
		Level level = Load ();
		level.dialogs.Btn_Restart ();
		Assert.Equal (MoPubAds._interstitialOnGpEndId, MoPubAds.shownAd);
		Assert.Equal (5, Application.loadedLevel);
		// The stub's LoadLevel empties the scene, so gamecontrol is gone, while the old dialogs
		// object is still held and its loading panel can be read.
		Assert.Null (GameObject.Find ("gamecontrol"));
		Assert.True (level.dialogs.loading.activeSelf);

		level = Load ();
		level.dialogs.Dia_Success ();
		level.dialogs.Btn_Next ();
		Assert.Equal (6, Application.loadedLevel);
		// Level 6 is built without Load and given one frame; a gas torque of 120 shows the new
		// level does not start paused.
		level = new Level ();
		Level.Play (1);
		level.Hold (level.car.GasPad, 1);
		Assert.Equal (120, level.Wheel (2).motorTorque, 3);
	}
}
