// Stand-in for the Unity engine: vectors, rotations and the math helpers, in Unity's conventions
// (y up, z forward, angles in degrees).
using System;
using N = System.Numerics;

namespace UnityEngine {

	public struct Vector3 {
		public float x, y, z;

		public Vector3 (float x, float y, float z) {
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public static Vector3 forward {
			get { return new Vector3 (0, 0, 1); }
		}

		public float magnitude {
			get { return (float)Math.Sqrt (Dot (this, this)); }
		}

		public Vector3 normalized {
			get { return magnitude > 1e-5f ? this / magnitude : new Vector3 (); }
		}

		public static float Distance (Vector3 a, Vector3 b) {
			return (a - b).magnitude;
		}

		public static float Dot (Vector3 a, Vector3 b) {
			return a.x * b.x + a.y * b.y + a.z * b.z;
		}

		public static Vector3 operator + (Vector3 a, Vector3 b) {
			return new Vector3 (a.x + b.x, a.y + b.y, a.z + b.z);
		}

		public static Vector3 operator - (Vector3 a, Vector3 b) {
			return new Vector3 (a.x - b.x, a.y - b.y, a.z - b.z);
		}

		public static Vector3 operator * (Vector3 a, float d) {
			return new Vector3 (a.x * d, a.y * d, a.z * d);
		}

		public static Vector3 operator / (Vector3 a, float d) {
			return new Vector3 (a.x / d, a.y / d, a.z / d);
		}

		public override string ToString () {
			return "(" + x.ToString ("F1") + ", " + y.ToString ("F1") + ", " + z.ToString ("F1") + ")";
		}
	}

	/// <summary>
	/// System.Numerics does the arithmetic: Unity's Euler(x, y, z) is its yaw y, pitch x, roll z.
	/// </summary>
	public struct Quaternion {
		const float Deg2Rad = (float)Math.PI / 180;
		N.Quaternion q;

		Quaternion (N.Quaternion q) {
			this.q = q;
		}

		public static Quaternion identity {
			get { return new Quaternion (N.Quaternion.Identity); }
		}

		public static Quaternion Euler (float x, float y, float z) {
			return new Quaternion (N.Quaternion.CreateFromYawPitchRoll (y * Deg2Rad, x * Deg2Rad, z * Deg2Rad));
		}

		/// <summary>
		/// Faces along forward with no roll; a positive x angle pitches down.
		/// </summary>
		public static Quaternion LookRotation (Vector3 forward) {
			Vector3 f = forward.normalized;
			return new Quaternion (N.Quaternion.CreateFromYawPitchRoll ((float)Math.Atan2 (f.x, f.z), (float)-Math.Asin (Math.Clamp (f.y, -1, 1)), 0));
		}

		public static Quaternion Lerp (Quaternion a, Quaternion b, float t) {
			return new Quaternion (N.Quaternion.Lerp (a.q, b.q, Mathf.Clamp01 (t)));
		}

		public static Quaternion Slerp (Quaternion a, Quaternion b, float t) {
			return new Quaternion (N.Quaternion.Slerp (a.q, b.q, Mathf.Clamp01 (t)));
		}

		/// <summary>
		/// Read off the turned axes: pitch and yaw from forward, roll from right and up.
		/// </summary>
		public Vector3 eulerAngles {
			get {
				Vector3 f = this * Vector3.forward, r = this * new Vector3 (1, 0, 0), u = this * new Vector3 (0, 1, 0);
				return new Vector3 (Angle (Math.Asin (Math.Clamp (-f.y, -1, 1))), Angle (Math.Atan2 (f.x, f.z)), Angle (Math.Atan2 (r.y, u.y)));
			}
		}

		static float Angle (double radians) {
			float degrees = (float)radians / Deg2Rad;
			return degrees < 0 ? degrees + 360 : degrees;
		}

		public static Quaternion operator * (Quaternion a, Quaternion b) {
			return new Quaternion (a.q * b.q);
		}

		public static Vector3 operator * (Quaternion rotation, Vector3 point) {
			N.Vector3 v = N.Vector3.Transform (new N.Vector3 (point.x, point.y, point.z), rotation.q);
			return new Vector3 (v.X, v.Y, v.Z);
		}
	}

	public static class Mathf {
		public const float Infinity = float.PositiveInfinity;

		public static float Clamp01 (float value) {
			return Math.Clamp (value, 0, 1);
		}
	}
}
