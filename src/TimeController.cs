using UnityEngine;

public class TimeController : MonoBehaviour {
	public static bool isGamePaused = false;
	public static bool isTimeOver = false;

	// The flags are static, so a level loaded from a dialog would start paused without this.
	void Start () {
		isGamePaused = false;
		isTimeOver = false;
	}
}
