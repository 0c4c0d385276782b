/*
 * xUnit facts that drive CarController through its pads with the mouse or, on Android, with
 * touches, then read wheel torques and steer angles, pad sprites and tilts, audio state and the
 * centre of mass. The PlayerPrefs keys fourwheeldrive and steering switch the drive and steering
 * modes.
 */
using System;
using System.Reflection;
using UnityEngine;
using Xunit;

/// <summary>Driving from the pads.</summary>
public class DrivingTests : LevelTests {
	static Sprite SpriteOf (GameObject o) {
		return o.GetComponent<SpriteRenderer> ().sprite;
	}

	/// <summary>
	/// The touch stays in Input.touches after the frames run, so later frames still see it until it
	/// is replaced or cleared.
	/// </summary>
	static void Touch (Level level, GameObject pad, TouchPhase phase, int frames = 1) {
		Vector3 at = level.ScreenPoint (pad);
		Input.touches = new[] { new Touch { position = new Vector2 (at.x, at.y), phase = phase } };
		Level.Play (frames);
	}

	[Fact]
	public void PadsMoveToTheRightEdgeAndTheHandleLoads () {
		Level level = Load ();
		// Before the first frame GasPad stood at (102 - 100) * 48 + 400 = 496 on an 800 by 480
		// screen, so these values show the pads moved right once the scripts started.
		Assert.Equal (730, level.ScreenPoint (level.car.GasPad).x, 2);
		Assert.Equal (620, level.ScreenPoint (level.car.BreakPad).x, 2);
		Assert.Equal (700, level.ScreenPoint (level.car.GearPad).x, 2);
		// Resources.Load in the stub returns a texture only if a matching .png sits in the
		// Resources folder beside the build, so this needs that file.
		Assert.NotNull (typeof (CarController).GetField ("handleTexture", BindingFlags.NonPublic | BindingFlags.Instance).GetValue (level.car));
	}

	[Fact]
	public void GasDrivesTheRearWheelsRevsAndTurnsTyres () {
		Level level = Load ();
		// The truck tyre's rotation before any gas, to show that the gas set it turning.
		Quaternion still = level.spinner.transform.localRotation;
		level.Hold (level.car.GasPad, 20);
		Assert.Equal (120, level.Wheel (2).motorTorque, 3);
		Assert.Equal (120, level.Wheel (3).motorTorque, 3);
		Assert.Equal (0, level.Wheel (0).motorTorque);
		// A held pad is tilted 30 degrees about x.
		Assert.Equal (Quaternion.Euler (30, 0, 0), level.car.GasPad.transform.localRotation);
		Assert.Equal (1.2f, level.car.carIdle_audio.pitch, 3);
		Assert.NotEqual (still, level.spinner.transform.localRotation);
		// After 60 frames of gas in all, the pitch is near 1.4; one frame after release it has
		// only begun to fall, and 30 frames later it is back near 1.
		level.Hold (level.car.GasPad, 40);
		Assert.InRange (level.car.carIdle_audio.pitch, 1.4f, 1.411f);
		level.Release ();
		Assert.Equal (0, level.Wheel (2).motorTorque);
		Assert.InRange (level.car.carIdle_audio.pitch, 1.38f, 1.391f);
		Level.Play (30);
		Assert.InRange (level.car.carIdle_audio.pitch, 0.98f, 1f);

		// With fourwheeldrive set to 1, the front wheels get the same 120 as the rear.
		PlayerPrefs.SetInt ("fourwheeldrive", 1);
		level = Load ();
		level.Hold (level.car.GasPad, 1);
		Assert.Equal (120, level.Wheel (0).motorTorque, 3);
		Assert.Equal (120, level.Wheel (1).motorTorque, 3);
	}

	[Fact]
	public void BrakeHoldsAllFourWheelsWhilePressed () {
		PlayerPrefs.SetInt ("fourwheeldrive", 1);
		Level level = Load ();
		level.Hold (level.car.GasPad, 5);
		// The mouse moves off every pad before release, and the rear torque stays 120: letting go
		// away from the gas pad does not clear it.
		Input.mousePosition = new Vector3 (0, 0, 0);
		level.Release ();
		Assert.Equal (120, level.Wheel (2).motorTorque, 3);
		// While the brake is held, each of the four wheels gets 1500 of brake torque and no motor
		// torque, the centre of mass moves to its braking value and the truck tyre stops turning.
		level.Hold (level.car.BreakPad, 1);
		for (int n = 0; n < 4; n++) {
			Assert.Equal (1500, level.Wheel (n).brakeTorque);
			Assert.Equal (0, level.Wheel (n).motorTorque);
		}
		Assert.Equal (level.car.Center_of_Mass_Break, level.car.rigidbody.centerOfMass);
		Assert.Equal (Quaternion.Euler (30, 0, 0), level.car.BreakPad.transform.localRotation);
		Assert.False (tyrerotate.rotations);
		level.Release ();
		// Releasing the brake clears the brake torque and restores the normal centre of mass.
		Assert.Equal (0, level.Wheel (0).brakeTorque);
		Assert.Equal (level.car.Center_of_Mass, level.car.rigidbody.centerOfMass);
	}

	[Fact]
	public void GearSwapsBetweenForwardAndReverse () {
		Level level = Load ();
		level.Click (level.car.GearPad);
		Assert.Same (level.car.gearReverse, SpriteOf (level.car.GearPad));
		level.Hold (level.car.GasPad, 1);
		// In reverse the gas gives the rear wheels -120.
		Assert.Equal (-120, level.Wheel (2).motorTorque, 3);
		level.Release ();
		level.Click (level.car.GearPad);
		Assert.Same (level.car.gearForward, SpriteOf (level.car.GearPad));
		level.Click (level.car.GearPad);
		// Default puts the gear back to forward even from reverse.
		level.car.Default ();
		Assert.Same (level.car.gearForward, SpriteOf (level.car.GearPad));
	}

	[Fact]
	public void ButtonsSoundTheHornAndToggleCameraAndWater () {
		Level level = Load ();
		CarController car = level.car;
		level.Click (car.hornButton);
		Assert.Equal (new[] { car.hornSound }, car.audio.oneShots);
		level.Click (car.cameraS);
		Assert.True (car.inerCam.activeSelf);
		level.Click (car.cameraS);
		Assert.False (car.inerCam.activeSelf);
		level.Click (car.water);
		Assert.Same (car.s1, SpriteOf (car.water));
		Assert.Same (car.waterfallSound, car.audio.clip);
		Assert.True (car.audio.loop && car.audio.isPlaying);
		level.Click (car.water);
		Assert.Same (car.s2, SpriteOf (car.water));
		Assert.False (car.audio.isPlaying);
	}

	[Fact]
	public void APressThatHitsNoPadChangesNothing () {
		Level level = Load ();
		// The screen centre maps through the HUD camera to world (100, 0), where no pad stands.
		Input.mousePosition = new Vector3 (400, 240, 0);
		Input.mouseHeld = true;
		Level.Play (2);
		level.Release ();
		Assert.Equal (0, level.Wheel (2).motorTorque);
		Assert.Equal (0, level.Wheel (0).brakeTorque);
		Assert.Null (SpriteOf (level.car.GearPad));
		Assert.Null (SpriteOf (level.car.water));
		Assert.False (level.car.inerCam.activeSelf);
		Assert.Empty (level.car.audio.oneShots);
	}

	[Fact]
	public void TouchesDriveOnPhones () {
		// Android makes the car read Input.touches rather than the mouse.
		Application.platform = RuntimePlatform.Android;
		Level level = Load ();
		CarController car = level.car;
		Touch (level, car.GasPad, TouchPhase.Began);
		Assert.Equal (120, level.Wheel (2).motorTorque, 3);
		// Stationary keeps the gas held; Ended drops the torque to 0.
		Touch (level, car.GasPad, TouchPhase.Stationary, 44);
		Touch (level, car.GasPad, TouchPhase.Ended);
		Assert.Equal (0, level.Wheel (2).motorTorque);
		Touch (level, car.BreakPad, TouchPhase.Began);
		Assert.Equal (1500, level.Wheel (0).brakeTorque);
		// With no touches at all the brake lets go too, without an Ended phase.
		Input.touches = new Touch[0];
		Level.Play (1);
		Assert.Equal (0, level.Wheel (0).brakeTorque);

		Touch (level, car.hornButton, TouchPhase.Began);
		// A Stationary touch after Began plays no second horn.
		Touch (level, car.hornButton, TouchPhase.Stationary);
		Assert.Equal (new[] { car.hornSound }, car.audio.oneShots);
		Touch (level, car.GearPad, TouchPhase.Began);
		Assert.Same (car.gearReverse, SpriteOf (car.GearPad));
		// Each Began on the joystick swaps its sprite between reverse and forward.
		Touch (level, car.joystick, TouchPhase.Began);
		Assert.Same (car.joyReverse, SpriteOf (car.joystick));
		Touch (level, car.joystick, TouchPhase.Began);
		Assert.Same (car.joyForward, SpriteOf (car.joystick));
		Touch (level, car.cameraS, TouchPhase.Began);
		Assert.True (car.inerCam.activeSelf);
		Touch (level, car.water, TouchPhase.Began);
		Assert.Same (car.s1, SpriteOf (car.water));
		Assert.True (car.audio.isPlaying);
	}

	[Fact]
	public void SteeringTurnsFrontWheelsAndDisksAndTyresFollowRpm () {
		Level level = Load ();
		CarController car = level.car;
		// Steer and rpm are set by hand, since the stub physics moves nothing.
		car.steer = 20;
		level.Wheel (0).rpm = 100;
		level.Wheel (5).rpm = 100;
		Level.Play (1);
		Assert.Equal (20, level.Wheel (0).steerAngle);
		Assert.Equal (20, level.Wheel (1).steerAngle);
		Assert.Equal (Quaternion.Euler (0, 20, 0), car.frdisks[0].localRotation);
		Assert.Equal (Quaternion.Euler (0, 20, 0), car.frdisks[1].localRotation);
		// A tyre turns rpm * 6 degrees per second, that is rpm * 360 / 60: 100 rpm over a 1/60 s
		// frame is 10 degrees.
		Assert.Equal (Quaternion.Euler (100 * 6 * Time.deltaTime, 0, 0), car.tyre[0].localRotation);
		Assert.Equal (Quaternion.Euler (100 * 6 * Time.deltaTime, 0, 0), car.tyre[5].localRotation);

		PlayerPrefs.SetInt ("steering", 1);
		// With steering set to 1 the tilt steers: an x of 0.5 gives the disks 10 degrees.
		Input.acceleration = new Vector3 (0.5f, 0, 0);
		Level.Play (1);
		Assert.Equal (Quaternion.Euler (0, 10, 0), car.frdisks[0].localRotation);
	}

	[Fact]
	public void PauseHoldsStillAndSoundsStop () {
		PlayerPrefs.SetInt ("fourwheeldrive", 1);
		Level level = Load ();
		level.Hold (level.car.GasPad, 3);
		// Pause(true) overrides the held gas: all four wheels get 1350 of brake torque and no
		// motor torque.
		level.car.Pause (true);
		level.Hold (level.car.GasPad, 3);
		for (int n = 0; n < 4; n++) {
			Assert.Equal (1350, level.Wheel (n).brakeTorque);
			Assert.Equal (0, level.Wheel (n).motorTorque);
		}
		level.car.SoundStop ();
		Assert.False (level.car.carIdle_audio.isPlaying);
		level.car.carIdle_audio.Play ();
		// stopAllSounds stops the idle sound just as SoundStop does.
		level.car.stopAllSounds ();
		Assert.False (level.car.carIdle_audio.isPlaying);
	}

	[Fact]
	public void ControlsAreIgnoredWhenStoppedOrPaused () {
		// Each entry stops play one way: isGameStarted(false), the pause flag or the time-over
		// flag.
		Action<CarController>[] stops = {
			car => car.isGameStarted (false),
			car => TimeController.isGamePaused = true,
			car => TimeController.isTimeOver = true
		};
		foreach (Action<CarController> stop in stops) {
			Level level = Load ();
			stop (level.car);
			level.Hold (level.car.GasPad, 2);
			Assert.Equal (0, level.Wheel (2).motorTorque);
			// Input is static and LoadLevel leaves it alone, so the release here keeps the next
			// round from starting with the button held.
			level.Release ();
		}
	}
}
