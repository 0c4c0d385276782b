/*
 * Each test loads level 5 through the shared base, sets up objects or simulates contacts with
 * Level.Enter and Level.Contact, advances with Level.Play, then checks which objects are active,
 * where they sit and the time scale. CameraOffset is read before a hand-over, so Near can later
 * confirm the dialogs keep that same offset from the new target.
 */
using System;
using UnityEngine;
using Xunit;

/// <summary>Parking stages and hits.</summary>
public class ParkingTests : LevelTests {
	/// <summary>
	/// Compares the printed forms, so vectors match to the precision ToString shows, tolerating
	/// tiny float differences.
	/// </summary>
	static void Near (Vector3 expected, Vector3 actual) {
		Assert.Equal (expected.ToString (), actual.ToString ());
	}

	/// <summary>
	/// Dialog position relative to the car; adding it to another object's position gives where the
	/// dialogs should end up when following that object.
	/// </summary>
	static Vector3 CameraOffset (Level level) {
		return level.dialogs.transform.position - level.car.transform.position;
	}

	[Fact]
	public void DelItSelfRises () {
		Level level = Load ();
		float y = level.riser.transform.localPosition.y;
		Level.Play (3);
		// Compared to 4 decimal places: a start of y = 1 must read 1.3 after three more steps.
		Assert.Equal (y + 0.3f, level.riser.transform.localPosition.y, 4);
	}

	[Fact]
	public void DetectionParksOnceOverParking () {
		Level level = Load ();
		Detection parker = level.parker;
		Assert.True (parker.rigidbody.isKinematic);
		Assert.Equal (new Vector3 (20.5f, 1, 0.5f), parker.transform.position);
		Assert.Equal (parker.parkingRef.transform.rotation, parker.transform.rotation);
		Assert.True (parker.parking.activeSelf);
		// Moving the parker after the first step and playing again leaves it where it was put, so
		// it is not snapped back a second time.
		parker.transform.position = new Vector3 (19.5f, 1, -1);
		Level.Play (1);
		Assert.Equal (new Vector3 (19.5f, 1, -1), parker.transform.position);
	}

	[Fact]
	public void ParkingHandsOverToTheDump () {
		Level level = Load ();
		Detection2 detection = level.detection;
		Vector3 offset = CameraOffset (level);
		level.Enter (level.parking);
		Assert.False (level.parking.activeSelf);
		Assert.False (level.transporter.GetComponent<Rigidbody> ().isKinematic);
		Assert.False (level.backslide.activeSelf);
		Vector3 at = detection.parkingRef.transform.position;
		Assert.Equal (new Vector3 (at.x, 0.5f, at.z), detection.transform.position);
		// The dumper shows within 60 steps and is gone, with the dump shown, 10 steps later.
		Level.Play (60);
		Assert.True (level.dumper.activeSelf);
		Level.Play (10);
		Assert.False (level.dumper.activeSelf);
		Assert.True (detection.dump.activeSelf);
		Near (detection.dump.transform.position + offset, level.dialogs.transform.position);
	}

	[Fact]
	public void Parking2StartsUnloading () {
		Level level = Load ();
		Detection2 detection = level.detection;
		Vector3 offset = CameraOffset (level);
		detection.dump.SetActive (true);
		level.Enter (level.parking2);
		Assert.False (detection.dump.activeSelf);
		Assert.True (detection.backslides.activeSelf && detection.unloadV.activeSelf && detection.parking3.activeSelf);
		Assert.Null (detection.unloadV.transform.parent);
		Assert.True (detection.rigidbody.isKinematic);
		Level.Play (1);
		Near (detection.unloadV.transform.position + offset, level.dialogs.transform.position);
	}

	[Fact]
	public void Parking3EndsTheLevelASecondLater () {
		Level level = Load ();
		level.Enter (level.parking3);
		// Success is still hidden after 55 steps and shown by 65.
		Level.Play (55);
		Assert.False (level.dialogs.success.activeSelf);
		Level.Play (10);
		Assert.True (level.dialogs.success.activeSelf);
		Assert.False (level.gamecontrol.activeSelf);
		Assert.Equal (0, Time.timeScale);
	}

	[Fact]
	public void HitsCostLivesOncePerContactUntilTheLevelFails () {
		Level level = Load ();
		Detection2 detection = level.detection;
		// Touching the ground costs no life and plays no sound.
		level.Contact (level.ground, "OnCollisionEnter");
		Assert.True (Array.TrueForAll (detection.jalnotraLife, life => life.activeSelf));
		Assert.False (detection.audio.isPlaying);
		level.Contact (level.cone, "OnCollisionEnter");
		// A second enter without an exit costs nothing, so only the last life goes.
		level.Contact (level.cone, "OnCollisionEnter");
		Assert.False (detection.jalnotraLife[2].activeSelf);
		Assert.True (detection.jalnotraLife[1].activeSelf);
		Assert.True (detection.audio.isPlaying);
		// Each exit then enter counts as a new hit, taking lives 1 and 0; the third hit fails the
		// level.
		for (int hit = 0; hit < 2; hit++) {
			Assert.False (level.dialogs.failed.activeSelf);
			level.Contact (level.cone, "OnCollisionExit");
			level.Contact (level.cone, "OnCollisionEnter");
		}
		Assert.False (detection.jalnotraLife[0].activeSelf);
		Assert.True (level.dialogs.failed.activeSelf);
		Assert.Equal (0, Time.timeScale);
		Assert.True (detection.rigidbody.isKinematic);
		// The fail sound is the only one-shot played.
		Assert.Equal (new[] { detection.failSound }, detection.audio.oneShots);
	}
}
