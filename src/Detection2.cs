/*
 * Runs a delivery sequence for the vehicle it sits on, driven by named triggers. "Parking" makes
 * the transporter truck non-kinematic and, after 1.1 s, swaps the dumper for dump. "Parking2"
 * shows the unload objects and freezes this body, and "Parking3" or "Parking4" ends in success.
 * The main camera gets SetTar or SetTar3 messages at those stages, and GameDialogs on it shows the
 * result. Hitting anything not tagged ground, wood, wood2 or parkref removes one jalnotraLife
 * icon, and losing the last one fails the level.
 */
using UnityEngine;
using System.Collections;

public class Detection2 : MonoBehaviour {

	RaycastHit hit;

	public GameObject parking;
	public GameObject parking3;
	public GameObject parkingRef;
	
	bool parked = false;
	bool parked2 = false;
	bool parked11 = false, parked22 = false;
	
	Camera cam;
	
	public GameObject[] jalnotraLife;

	public static bool c2 = false;

	public AudioClip completeSound;
	public Transform pi, water, waterfall, park, park2 , parkTwo1, parkTwo2;

	int levels, life = 150;

	bool charbost;
	public GameObject finalCrane, backslides,front,hand,woodsb;
	float direction, direction2;
	public Transform target, parkk, parkk2;
	GameObject wood;

	public GameObject unloadV, dump;
	
	public int lifeCount;

	bool isCollided;
	
	public AudioClip failSound;

	// Use this for initialization
	void Start () {
		parked11 = false;
		wood = GameObject.FindWithTag ("wood");
		charbost = false;
		GameObject.FindWithTag ("pause").SetActive (true);
		levels = Application.loadedLevel;
		cam = GameObject.FindWithTag ("MainCamera").camera;

		b = false;

	}
	bool b;

	// Update is called once per frame
	void Update () {
		Vector3 dir = transform.TransformDirection(Vector3.up);
		if (Physics.Raycast(transform.position,-dir,out hit,20))
		{
		}
	}

	void OnTriggerEnter(Collider col)
	{
		if (col.collider.name == "Parking")
		{
			col.collider.gameObject.SetActive(false);
			GameObject.FindWithTag("transportertruck").GetComponent<Rigidbody>().isKinematic = false;
			GameObject.FindWithTag("backslide").SetActive(false);
			// Keeps its own height and copies x, z and rotation from parkingRef before the delayed
			// swap.
			transform.position = new Vector3(parkingRef.transform.position.x,transform.position.y,parkingRef.transform.position.z);
			transform.rotation = parkingRef.transform.rotation;
			StartCoroutine("shiftControl");
		}
		
		if (col.collider.name == "Parking2")
		{
				Debug.Log ("shift ");
				dump.SetActive(false);
				backslides.SetActive(true);
				unloadV.SetActive(true);
				parking3.SetActive(true);
				// Once unparented, unloadV no longer follows this vehicle's transform.
				unloadV.transform.parent = null;
				rigidbody.isKinematic = true;

				GameObject.FindWithTag("MainCamera").SendMessageUpwards("SetTar3");
		}

		if (col.collider.name == "Parking3" || col.collider.name == "Parking4")
		{
				Debug.Log ("final destination");
				StartCoroutine("anim");
		}

	}
	
	IEnumerator shiftControl() {

        // WaitForSeconds runs on scaled time, so these delays stall while Time.timeScale is 0.
        yield return new WaitForSeconds(1.1f);
            GameObject.FindWithTag("dumper").SetActive(false);
			dump.SetActive(true);
		GameObject.FindWithTag("MainCamera").SendMessageUpwards("SetTar");
	}

	IEnumerator anim() {
		yield return new WaitForSeconds(1.0f);
		rigidbody.isKinematic = true;
		cam.GetComponent<GameDialogs>().Dia_Success();
		GameObject.Find("gamecontrol").SetActive(false);
		// A timeScale of 0 stops physics and scaled waits; GameDialogs.Start puts it back to 1
		// when a scene loads.
		Time.timeScale = 0;

	}


	void OnCollisionEnter(Collision col)
	{

		// isCollided latches after one counted hit, so a single contact costs one life until
		// OnCollisionExit releases it.
		if (col.collider.tag != "ground" && col.collider.tag != "wood" && col.collider.tag != "wood2" && col.collider.tag != "parkref" && !isCollided)
		{
			life--;
			Debug.Log ("Bus Takra with Cone " + life );
			transform.audio.Play();
			// lifeCount must be at least 1 here, since lifeCount - 1 indexes jalnotraLife; the
			// last hit hides the final icon and fails the level.
			jalnotraLife[lifeCount -1].SetActive(false);
			if (lifeCount>1)
			{
				lifeCount--;
			}
			else
			{
				GameObject.FindWithTag ("MainCamera").GetComponent<GameDialogs>().Dia_Failed();
				Time.timeScale = 0;
				Debug.Log ("Bhai g dobara start karo");
				rigidbody.isKinematic = true;
				audio.PlayOneShot(failSound);
			}
			isCollided = true;
		}
		if (col.collider.name == "cone")
		{
			Debug.Log ("Bus Takra with Cone");
		}
	}

	void OnCollisionExit(Collision col)
	{

		// Leaving the ground does not reset the latch, but leaving any other collider does.
		if (col.collider.tag != "ground")
		{
			isCollided = false;
		}

	}
}
