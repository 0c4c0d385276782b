// Stand-in for the Unity engine (Unity is not here and is not rebuilt): transforms and the
// vector and rotation types that the scripts use, with real rotations.
using N = System.Numerics;

namespace UnityEngine {
	public class Transform : Component {
		public Vector3 localPosition;
		public Quaternion localRotation = Quaternion.Euler (0, 0, 0);
		Transform parentTransform;

		// As in Unity, a new parent keeps the world pose.
		public Transform parent {
			get { return parentTransform; }
			set {
				Vector3 p = position;
				Quaternion r = rotation;
				parentTransform = value;
				position = p;
				rotation = r;
			}
		}

		public Vector3 position {
			// Position ignores scale, which this stub lacks, unlike Unity, where a child's local
			// position is also scaled by its parent's scale.
			get { return parent == null ? localPosition : parent.position + parent.rotation * localPosition; }
			set { localPosition = parent == null ? value : parent.rotation.Inverse () * (value - parent.position); }
		}

		public Quaternion rotation {
			get { return parent == null ? localRotation : parent.rotation * localRotation; }
			set { localRotation = parent == null ? value : parent.rotation.Inverse () * value; }
		}

		public void Rotate (float x, float y, float z) {
			localRotation = localRotation * Quaternion.Euler (x, y, z);
		}

		public Vector3 TransformDirection (Vector3 direction) {
			return rotation * direction;
		}
	}

	public struct Vector2 {
		public float x, y;

		public Vector2 (float x, float y) {
			this.x = x;
			this.y = y;
		}

		public static implicit operator Vector3 (Vector2 v) {
			return new Vector3 (v.x, v.y, 0);
		}
	}

	public struct Vector3 {
		public float x, y, z;

		public Vector3 (float x, float y, float z) {
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public static Vector3 up { get { return new Vector3 (0, 1, 0); } }

		internal N.Vector3 n { get { return new N.Vector3 (x, y, z); } }

		internal static Vector3 From (N.Vector3 v) {
			return new Vector3 (v.X, v.Y, v.Z);
		}

		public static Vector3 operator + (Vector3 a, Vector3 b) { return From (a.n + b.n); }
		public static Vector3 operator - (Vector3 a, Vector3 b) { return From (a.n - b.n); }
		public static Vector3 operator - (Vector3 a) { return From (-a.n); }

		public override string ToString () {
			return string.Format ("({0:0.00}, {1:0.00}, {2:0.00})", x, y, z);
		}
	}

	public struct Quaternion {
		N.Quaternion q;

		// Unity's order: about z, then x, then y, in degrees.
		public static Quaternion Euler (float x, float y, float z) {
			const float radians = (float)System.Math.PI / 180;
			return new Quaternion { q = N.Quaternion.CreateFromYawPitchRoll (y * radians, x * radians, z * radians) };
		}

		public static Quaternion Euler (Vector3 euler) {
			return Euler (euler.x, euler.y, euler.z);
		}

		internal Quaternion Inverse () {
			return new Quaternion { q = N.Quaternion.Inverse (q) };
		}

		public static Quaternion operator * (Quaternion a, Quaternion b) {
			return new Quaternion { q = a.q * b.q };
		}

		public static Vector3 operator * (Quaternion r, Vector3 v) {
			return Vector3.From (N.Vector3.Transform (v.n, r.q));
		}
	}
}
