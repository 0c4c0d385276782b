using UnityEngine;

public class CameraFollow : MonoBehaviour {
	public Transform target;
	public Transform tar, tar3;

	Vector3 offset;

	void Start () {
		offset = transform.position - target.position;
	}

	void Update () {
		transform.position = target.position + offset;
	}

	// Sent by Detection2 when the dump, then unloadV, takes over.
	void SetTar () {
		target = tar;
	}

	void SetTar3 () {
		target = tar3;
	}
}
