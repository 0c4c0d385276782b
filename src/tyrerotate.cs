using UnityEngine;

public class tyrerotate : MonoBehaviour {
	public static bool rotations = false;

	// Update is called once per frame
	void Update () {
		if (rotations)
		{
			transform.Rotate (360 * Time.deltaTime, 0, 0);
		}
	}
}
