// Stand-in for the Unity engine (Unity is not here and is not rebuilt): colliders as boxes that
// rays hit, and the bodies, wheels and cameras that the scripts set and read. Nothing moves by
// itself: the host sets what the physics would (a wheel's rpm, a contact, a trigger).
using System;

namespace UnityEngine {
	// A box of the given size, centred on its transform, along the world axes.
	public class Collider : Component {
		public Vector3 size = new Vector3 (1, 1, 1);
	}

	public class WheelCollider : Component {
		public float steerAngle, motorTorque, brakeTorque, rpm;
	}

	public enum RigidbodyInterpolation { None, Interpolate, Extrapolate }

	public class Rigidbody : Component {
		public float mass = 1;
		public bool isKinematic;
		public Vector3 centerOfMass;
		public RigidbodyInterpolation interpolation;
	}

	public class Collision {
		public Collider collider;
	}

	public struct WheelHit {
	}

	public struct Ray {
		public Vector3 origin, direction;

		public Ray (Vector3 origin, Vector3 direction) {
			this.origin = origin;
			this.direction = direction;
		}
	}

	public struct RaycastHit {
		public Collider collider;
	}

	public static class Physics {
		public static bool Raycast (Ray ray, out RaycastHit hit) {
			return Raycast (ray.origin, ray.direction, out hit, float.PositiveInfinity);
		}

		// The nearest active box that the ray crosses within its length; a box it starts inside is not hit.
		public static bool Raycast (Vector3 origin, Vector3 direction, out RaycastHit hit, float distance) {
			hit = new RaycastHit ();
			var d = System.Numerics.Vector3.Normalize (direction.n);
			foreach (GameObject o in GameObject.scene) {
				Collider box = o.GetComponent<Collider> ();
				if (box == null || !o.activeInHierarchy)
					continue;
				var low = (box.transform.position.n - box.size.n / 2 - origin.n) / d;
				var high = (box.transform.position.n + box.size.n / 2 - origin.n) / d;
				var near = System.Numerics.Vector3.Min (low, high);
				var far = System.Numerics.Vector3.Max (low, high);
				float enter = Math.Max (near.X, Math.Max (near.Y, near.Z));
				if (enter > 0 && enter <= Math.Min (far.X, Math.Min (far.Y, far.Z)) && enter <= distance) {
					distance = enter;
					hit.collider = box;
				}
			}
			return hit.collider != null;
		}
	}

	// Orthographic, looking along +z, with Unity's default size: the screen's height is 10 units.
	public class Camera : Component {
		static float unit { get { return 10f / Screen.height; } }

		public Vector3 WorldToScreenPoint (Vector3 p) {
			Vector3 c = transform.position;
			return new Vector3 ((p.x - c.x) / unit + Screen.width / 2f, (p.y - c.y) / unit + Screen.height / 2f, p.z - c.z);
		}

		public Vector3 ScreenToWorldPoint (Vector3 s) {
			Vector3 c = transform.position;
			return new Vector3 (c.x + (s.x - Screen.width / 2f) * unit, c.y + (s.y - Screen.height / 2f) * unit, c.z + s.z);
		}

		public Ray ScreenPointToRay (Vector3 s) {
			s.z = 0;
			return new Ray (ScreenToWorldPoint (s), new Vector3 (0, 0, 1));
		}
	}
}
