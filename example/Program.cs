/*
 * Top-level statements run one scripted drive through level 5 and print one line per step with the
 * values that step should change; Step and X below are local functions, and X reads the level
 * captured from these statements.
 */
using System;
using UnityEngine;

// Does the engine's part for one level: loads level 5, builds its objects as its scene would and
// plays it frame by frame, with the mouse on the pads and the physics' messages sent by hand.
Application.LoadLevel (5);
Level level = new Level ();
CarController car = level.car;
// One frame runs every Start, so the pad positions printed are the ones the scripts set.
Level.Play (1);
Step ("level 5 starts", "pads at screen x " + X (car.GasPad) + ", " + X (car.BreakPad) + ", " + X (car.GearPad));

level.Hold (car.GasPad, 20);
Step ("gas held 20 frames", "rear torque " + level.Wheel (2).motorTorque.ToString ("0") + ", pitch " + car.carIdle_audio.pitch.ToString ("0.00"));
// Release shows how torque and pitch change in the frame after the gas lets go.
level.Release ();
Step ("gas released", "rear torque " + level.Wheel (2).motorTorque.ToString ("0") + ", pitch " + car.carIdle_audio.pitch.ToString ("0.00"));

// Clicking GearPad switches to reverse before the gas, so the rear torque printed is negative.
level.Click (car.GearPad);
level.Hold (car.GasPad, 5);
Step ("reverse, gas held", "gear " + car.GearPad.GetComponent<SpriteRenderer> ().sprite.name + ", rear torque " + level.Wheel (2).motorTorque.ToString ("0"));
level.Release ();

level.Hold (car.BreakPad, 1);
Step ("brake pressed", "brake torque " + level.Wheel (0).brakeTorque + " on each wheel, rear torque " + level.Wheel (2).motorTorque.ToString ("0"));
level.Release ();

level.Click (car.hornButton);
Step ("horn pressed", "clips played: " + car.audio.oneShots.Count);
level.Click (car.water);
Step ("water pressed", "sprite " + car.water.GetComponent<SpriteRenderer> ().sprite.name + ", waterfall playing " + car.audio.isPlaying);
level.Click (car.cameraS);
Step ("camera pressed", "inner camera on " + car.inerCam.activeSelf);

level.Contact (level.cone, "OnCollisionEnter");
level.Contact (level.cone, "OnCollisionExit");
// Counts the life objects still active after the bump.
Step ("cone bumped", "lives left " + Array.FindAll (level.detection.jalnotraLife, life => life.activeSelf).Length);

level.Enter (level.parking);
// 70 frames of 1/60 s are about 1.17 s at time scale 1.
Level.Play (70);
Step ("Parking, then 1.1 s", "dump shown " + level.detection.dump.activeSelf + ", camera at " + level.dialogs.transform.position);
level.Enter (level.parking2);
Level.Play (1);
Step ("Parking2", "unloadV shown " + level.detection.unloadV.activeSelf + ", camera at " + level.dialogs.transform.position);
level.Enter (level.parking3);
// 61 frames pass just over one second.
Level.Play (61);
Step ("Parking3, then 1 s", "success shown " + level.dialogs.success.activeSelf + ", time scale " + Time.timeScale
	+ ", LevelOpen " + PlayerPrefs.GetInt ("LevelOpen") + ", Cash " + PlayerPrefs.GetInt ("Cash"));

void Step (string what, string changed) {
	Console.WriteLine ("== " + what + ": " + changed);
}

string X (GameObject pad) {
	return level.ScreenPoint (pad).x.ToString ("0");
}
