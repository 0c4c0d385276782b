/*
 * Builds level 5's objects in the stub scene and wires them into the fields of CarController,
 * Detection2, GameDialogs, Detection and CameraFollow, keeping references in public fields for
 * callers. AddComponent runs each script's Awake at once, while Start waits for the first Play
 * frame, so every field set in the constructor is already in place when Start reads it. The input
 * helpers put the mouse on a pad's screen point as the HUD camera sees it and step frames. Enter
 * and Contact hand the vehicle the trigger and collision messages that the stub physics does not
 * send.
 */
using UnityEngine;

/// <summary>
/// Level 5 as its scene holds it: the objects, names, tags, components and fields that the scripts
/// use and look up. Build it after Application.LoadLevel; Play then runs it as the engine would.
/// </summary>
public class Level {
	public CarController car;
	public Detection2 detection;
	public GameDialogs dialogs;
	public Detection parker;
	public GameObject parking, parking2, parking3, cone, ground, transporter, backslide, dumper, gamecontrol, riser, spinner;

	public Level () {
		GameObject main = Make ("Main Camera", new Vector3 (0, 5, -10), null, "MainCamera");
		main.AddComponent<Camera> ();
		// The dialogs share the main camera's object, so dialogs.transform is the position
		// CameraFollow moves, which Program prints as the camera's.
		dialogs = main.AddComponent<GameDialogs> ();
		CameraFollow follow = main.AddComponent<CameraFollow> ();
		main.AddComponent<TimeController> ();
		// Each panel starts inactive, so Engine.Frame neither starts nor updates its scripts and
		// GameObject.Find skips it until it is shown.
		dialogs.success = Hidden ("success");
		dialogs.failed = Hidden ("failed");
		dialogs.timesup = Hidden ("timesup");
		dialogs.gameover = Hidden ("gameover");
		dialogs.paused = Hidden ("paused");
		dialogs.allBG = Hidden ("allBG");
		dialogs.loading = Hidden ("loading");

		// The pads sit in front of their own camera, far from the world, so only they meet its rays.
		GameObject hud = Make ("HUD Camera", new Vector3 (100, 0, -10));
		// pause is a child of excavatorcontrollers with tag pause, so both the path
		// excavatorcontrollers/pause and FindWithTag("pause") reach it while its parent is active.
		Make ("pause", Vector3.up, Make ("excavatorcontrollers", Vector3.up).transform, "pause");
		gamecontrol = Make ("gamecontrol", Vector3.up);

		GameObject vehicle = Make ("vehicle", new Vector3 (0, 0.5f, 0), null, "Player");
		vehicle.AddComponent<Rigidbody> ().mass = 1500;
		vehicle.AddComponent<AudioSource> ();
		vehicle.AddComponent<Collider> ().size = new Vector3 (2, 1, 4);
		car = vehicle.AddComponent<CarController> ();
		car.hcamera = hud.AddComponent<Camera> ();
		// The gas and brake objects are shared with the dialogs, so a dialog that hides them hides
		// the very pads the car reads. With the HUD camera at x 100 and 48 pixels per unit on a
		// 480-pixel screen, GasPad starts at screen x (102 - 100) * 48 + 400 = 496; DrivingTests
		// expect 730 after Load, so these are starting spots only.
		car.GasPad = dialogs.racepad = Pad ("GasPad", 102, -3, false);
		car.BreakPad = dialogs.breakpad = Pad ("BreakPad", 100, -3, false);
		car.GearPad = dialogs.gearpad = Pad ("GearPad", 102, -1, true);
		car.hornButton = Pad ("horn", 96, 2, false);
		car.cameraS = Pad ("camera", 97.5f, 2, false);
		car.water = Pad ("water", 99, 2, true);
		car.joystick = Pad ("joystick", 96, -3, true);
		car.gearForward = Asset<Sprite> ("gearForward");
		car.gearReverse = Asset<Sprite> ("gearReverse");
		car.joyForward = Asset<Sprite> ("joyForward");
		car.joyReverse = Asset<Sprite> ("joyReverse");
		car.s1 = Asset<Sprite> ("waterOn");
		car.s2 = Asset<Sprite> ("waterOff");
		car.hornSound = Asset<AudioClip> ("horn");
		car.waterfallSound = Asset<AudioClip> ("waterfall");
		car.sound_carIdle = Asset<AudioClip> ("idle");
		car.sound_raceUp = Asset<AudioClip> ("raceUp");
		// Parenting after creation keeps the camera at the world origin, now held as a local
		// offset from the vehicle.
		car.inerCam = Hidden ("innerCamera");
		car.inerCam.transform.parent = vehicle.transform;
		car.inerCam.AddComponent<Camera> ();
		car.isGameHasMoreTires = true;
		// The tests treat wheels 0 and 1 as the steered pair that also gets torque in four-wheel
		// drive, and 2 and 3 as the driven rear pair.
		car.wheels = new Transform[6];
		car.tyre = new Transform[6];
		for (int i = 0; i < 6; i++) {
			// Each wheel gets a WheelCollider, whose rpm only the host sets; the tyre beside it is
			// the transform that is turned to show it.
			car.wheels[i] = Make ("wheel" + i, vehicle.transform.position, vehicle.transform).transform;
			car.wheels[i].gameObject.AddComponent<WheelCollider> ();
			car.tyre[i] = Make ("tyre" + i, vehicle.transform.position, vehicle.transform).transform;
		}
		car.frdisks = new Transform[] { Make ("disk0", vehicle.transform.position, vehicle.transform).transform, Make ("disk1", vehicle.transform.position, vehicle.transform).transform };

		detection = vehicle.AddComponent<Detection2> ();
		detection.jalnotraLife = new GameObject[] { Make ("life1", Vector3.up, hud.transform), Make ("life2", Vector3.up, hud.transform), Make ("life3", Vector3.up, hud.transform) };
		detection.lifeCount = 3;
		detection.failSound = Asset<AudioClip> ("fail");
		detection.parkingRef = Make ("parkingRef", new Vector3 (4, 0, 10));
		detection.dump = Hidden ("dump");
		// The dump is placed on the dumper, at (-6, 0.5, 12).
		detection.dump.transform.position = new Vector3 (-6, 0.5f, 12);
		detection.unloadV = Hidden ("unloadV");
		detection.unloadV.transform.parent = vehicle.transform;
		// localPosition must follow the parent assignment: the parent setter rewrites
		// localPosition to keep the world pose, so an offset set earlier would be lost. Here
		// unloadV ends 3 units behind the vehicle.
		detection.unloadV.transform.localPosition = new Vector3 (0, 0, -3);
		detection.backslides = Hidden ("backslides");
		detection.parking3 = Hidden ("parking3");
		follow.target = vehicle.transform;
		// tar and tar3 are what SetTar and SetTar3 make the camera's target once Detection2 hands
		// over.
		follow.tar = detection.dump.transform;
		follow.tar3 = detection.unloadV.transform;

		transporter = Make ("transporter", new Vector3 (6, 1, 10), null, "transportertruck");
		transporter.AddComponent<Rigidbody> ().isKinematic = true;
		// The truck tyre turns only while tyrerotate.rotations is true.
		spinner = Make ("truckTyre", new Vector3 (6, 0.5f, 9), transporter.transform);
		spinner.AddComponent<tyrerotate> ();
		backslide = Make ("backslide", new Vector3 (6, 1, 12), null, "backslide");
		dumper = Make ("dumper", new Vector3 (-6, 0.5f, 12), null, "dumper");
		parking = Box ("Parking", new Vector3 (4, 0.5f, 10), new Vector3 (3, 1, 5));
		parking2 = Box ("Parking2", new Vector3 (-6, 0.5f, 16), new Vector3 (3, 1, 5));
		parking3 = Box ("Parking3", new Vector3 (-6, 0.5f, 24), new Vector3 (3, 1, 5));
		cone = Box ("cone", new Vector3 (0, 0.5f, 5), new Vector3 (0.5f, 1, 0.5f));
		// The ground is 60 by 60 with its top face at y 0.
		ground = Box ("ground", new Vector3 (0, -0.5f, 0), new Vector3 (60, 1, 60), "ground");

		// A second vehicle stands above its own parking box.
		GameObject other = Box ("car2", new Vector3 (20, 1, 0), new Vector3 (2, 1, 4));
		other.AddComponent<Rigidbody> ();
		parker = other.AddComponent<Detection> ();
		parker.parking = Hidden ("parked");
		parker.parkingRef = Make ("parkingRef2", new Vector3 (20.5f, 0, 0.5f));
		parker.parkingRef.transform.rotation = Quaternion.Euler (0, 90, 0);
		// This box shares the name Parking with the first Parking box; GameObject.Find walks the
		// scene in creation order, so a lookup of Parking returns the first one.
		Box ("Parking", new Vector3 (20, 0.1f, 0), new Vector3 (3, 0.2f, 5));

		riser = Make ("riser", new Vector3 (-10, 0, 0));
		riser.AddComponent<DelItSelf> ();
	}

	/// <summary>
	/// Parent is set before position, so the given position is in world space whatever the parent's
	/// pose.
	/// </summary>
	static GameObject Make (string name, Vector3 position, Transform parent = null, string tag = "Untagged") {
		GameObject o = new GameObject (name);
		o.tag = tag;
		o.transform.parent = parent;
		o.transform.position = position;
		return o;
	}

	/// <summary>
	/// A hidden object gets no tag, parent or collider and sits at the origin until a caller moves
	/// it.
	/// </summary>
	static GameObject Hidden (string name) {
		GameObject o = new GameObject (name);
		o.SetActive (false);
		return o;
	}

	static GameObject Box (string name, Vector3 position, Vector3 size, string tag = "Untagged") {
		GameObject o = Make (name, position, null, tag);
		o.AddComponent<Collider> ().size = size;
		return o;
	}

	// A button in front of the HUD camera; the ones whose picture changes carry a SpriteRenderer.
	static GameObject Pad (string name, float x, float y, bool drawn) {
		// The pad is a 1 by 1 box 0.2 deep at z 0; a ray from the HUD camera starts at z -10 and
		// runs along +z, entering the pad at distance 9.9.
		GameObject o = Box (name, new Vector3 (x, y, 0), new Vector3 (1, 1, 0.2f));
		if (drawn)
			o.AddComponent<SpriteRenderer> ();
		return o;
	}

	static T Asset<T> (string name) where T : Object, new () {
		// The name lets callers tell assets apart, as Program prints the gear sprite's name.
		return new T { name = name };
	}

	/// <summary>
	/// Each frame lasts 1/60 s before Time.timeScale scales it, so 60 frames make one second at
	/// scale 1.
	/// </summary>
	public static void Play (int frames) {
		for (int i = 0; i < frames; i++)
			Engine.Frame (1 / 60f);
	}

	// Where a pad stands on the screen, as the HUD camera shows it.
	public Vector3 ScreenPoint (GameObject pad) {
		return car.hcamera.WorldToScreenPoint (pad.transform.position);
	}

	public WheelCollider Wheel (int n) {
		return car.wheels[n].GetComponent<WheelCollider> ();
	}

	// Holds the mouse button on a pad for some frames; Release lets it go where it is.
	public void Hold (GameObject pad, int frames) {
		// The first frame's Input.NextFrame sees the button newly held, so GetMouseButtonDown is
		// true only on that frame.
		Input.mousePosition = ScreenPoint (pad);
		Input.mouseHeld = true;
		Play (frames);
	}

	/// <summary>
	/// One frame lets GetMouseButtonUp fire where the mouse last was.
	/// </summary>
	public void Release () {
		Input.mouseHeld = false;
		Play (1);
	}

	public void Click (GameObject pad) {
		Hold (pad, 1);
		Release ();
	}

	// What the physics engine would send the vehicle: entering a trigger, a contact's start or end.
	public void Enter (GameObject trigger) {
		// SendMessage reaches every component on the vehicle; a trigger without a Collider would
		// pass null.
		car.gameObject.SendMessage ("OnTriggerEnter", trigger.GetComponent<Collider> ());
	}

	public void Contact (GameObject other, string message) {
		// Only the collider is filled in on the Collision.
		car.gameObject.SendMessage (message, new Collision { collider = other.GetComponent<Collider> () });
	}
}
