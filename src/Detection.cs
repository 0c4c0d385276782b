/*
 * Each frame casts a ray up to 20 units along the body's local down; the first time it meets a
 * collider named "Parking", the body becomes kinematic, is snapped to parkingRef in x, z and
 * rotation, and parking is shown.
 */
using UnityEngine;

public class Detection : MonoBehaviour {
	public GameObject parking;
	public GameObject parkingRef;
	
	bool isParked = false;
	
	RaycastHit hit;
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		Vector3 dir = transform.TransformDirection(Vector3.up);
		if (Physics.Raycast(transform.position,-dir,out hit,20))
		{
			if (hit.collider.name == "Parking" && !isParked)
			{
				this.rigidbody.isKinematic = true;
				transform.position = new Vector3(parkingRef.transform.position.x,transform.position.y,parkingRef.transform.position.z);
				transform.rotation = parkingRef.transform.rotation;
				isParked = true;
				parking.SetActive(true);
			}
		}
	}
	
}
