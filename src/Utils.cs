using UnityEngine;

public class Utils {
	// The layout is drawn for a screen 800 pixels wide.
	public static float getX (float x) {
		return x * Screen.width / 800f;
	}
}
