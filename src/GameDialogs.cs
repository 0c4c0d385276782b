/*
 * Shows end-of-level and pause panels over a shared background, hides the gear, brake and gas
 * pads, and asks the ad class for an interstitial when a level ends or restarts. Success, fail,
 * game-over and time-up each set TimeController.isGamePaused, which stops the car controller's
 * Update; Btn_Resume is the shown path that clears it. Success also stores level progress and a
 * cash floor in PlayerPrefs.
 */
using UnityEngine;

public class GameDialogs : MonoBehaviour {
	

	public GameObject success;
	public GameObject failed;
	public GameObject timesup;
	public GameObject gameover;
	public GameObject paused;

	public GameObject allBG;

	public GameObject gearpad;
	public GameObject breakpad;
	public GameObject racepad;
	public GameObject siren;

	public TextMesh timesuccess;
	public TextMesh timefail;

	public GameObject btn_Paused;

	public GameObject loading;

	private int[] timeToCompleteLevels = new int[13]{0,0,0,10,160,140,120,100,120,130,145,150,165	};
	public static bool ads = false;
	/// <summary>
	/// Loads the end-of-level interstitial up front so ShowAdd can display it later.
	/// </summary>
	void Awake(){
		MoPubAds.hideBanner();
		MoPubAds.loadAd(MoPubAds._interstitialOnGpEndId);
	}
	
	void Start () {
		// Time.timeScale survives level loads, and the success and fail paths set it to 0, so each
		// scene starts by restoring it.
		Time.timeScale = 1;
		btn_Paused = GameObject.Find("excavatorcontrollers/pause");
	}
	// Update is called once per frame
	void Update () {
	}



	public void ShowAdd(){
		btn_Paused.SetActive(false);
		MoPubAds.showAd(MoPubAds._interstitialOnGpEndId);
	}

	public void Dia_Success ()
	{
		TimeController.isGamePaused = true;
		success.SetActive (true);
		allBG.SetActive(true);
		DisableVehControls (false);
		ShowAdd ();
		// Progress follows the scene index: scene 5 stores LevelOpen 4 unless a higher value is
		// already saved, and cash is raised to (5 − 2) × 1000 = 3000 but never lowered.
		if(PlayerPrefs.GetInt("LevelOpen") < Application.loadedLevel-1){
			PlayerPrefs.SetInt("LevelOpen",Application.loadedLevel-1);
		}

		int cash = PlayerPrefs.GetInt("Cash");
		int levelCash = (Application.loadedLevel - 2) * 1000;
		if (cash < levelCash){
			PlayerPrefs.SetInt("Cash",levelCash);
		}
	}
	
	public void Dia_Failed ()
	{
		TimeController.isGamePaused = true;
		failed.SetActive (true);
		allBG.SetActive(true);
		DisableVehControls (false);
		ShowAdd ();
	}
	public void Dia_Paused (bool show)
	{
		paused.SetActive (show);
		allBG.SetActive (show);
		DisableVehControls (!show);
		if(show){
			MoPubAds.showBanner();
		} else {
			MoPubAds.hideBanner();
		}
	}
	public void Dia_GameOver ()
	{
		TimeController.isGamePaused = true;
		gameover.SetActive (true);
		allBG.SetActive(true);
		DisableVehControls (false);
		ShowAdd ();
	}
	
	public void Dia_TimesUp ()
	{
		TimeController.isGamePaused = true;
		timesup.SetActive (true);
		allBG.SetActive(true);
		DisableVehControls (false);
		ShowAdd ();
	}
	
	/// <summary>
	/// true shows the three pads and false hides them; Dia_Paused passes the inverse of show.
	/// </summary>
	public void DisableVehControls (bool active)
	{
		gearpad.SetActive (active);
		breakpad.SetActive (active);
		racepad.SetActive (active);

	}

	public void Btn_Main ()
	{
		Application.LoadLevel (0);

	}

	public void Btn_Restart ()
	{
		ShowAdd ();
		Application.LoadLevel (Application.loadedLevel);
		loading.SetActive(true);
	}

	public void Btn_Next ()
	{
		Application.LoadLevel (Application.loadedLevel + 1);
	}

	

	public void Btn_Resume ()
	{
		Dia_Paused (false);
		
		TimeController.isGamePaused = false;
		Time.timeScale = 1;
	}
}
