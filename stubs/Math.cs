// Stand-in for the Unity engine's vectors and rotations, written for this project (not Unity's
// code), in Unity's axes: +z forward, +y up, +x right. System.Numerics does the math.
using System;
using N = System.Numerics;

namespace UnityEngine
{
	/// <summary>
	/// No == or != operator is defined in this stub, while Unity's Vector3 == treats vectors that
	/// differ by a tiny amount as equal.
	/// </summary>
	public struct Vector3
	{
		public float x, y, z;

		public Vector3 (float x, float y, float z)
		{
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public static Vector3 zero {
			get { return new Vector3 (0, 0, 0); }
		}

		public static Vector3 one {
			get { return new Vector3 (1, 1, 1); }
		}

		public static Vector3 forward {
			get { return new Vector3 (0, 0, 1); }
		}

		public static Vector3 left {
			get { return new Vector3 (-1, 0, 0); }
		}

		public float magnitude {
			get { return Num.Length (); }
		}

		public Vector3 normalized {
			get { return magnitude > 1e-5f ? this / magnitude : zero; }
		}

		internal N.Vector3 Num {
			get { return new N.Vector3 (x, y, z); }
		}

		internal static Vector3 From (N.Vector3 v)
		{
			return new Vector3 (v.X, v.Y, v.Z);
		}

		public static float Distance (Vector3 a, Vector3 b)
		{
			return (a - b).magnitude;
		}

		public static Vector3 Scale (Vector3 a, Vector3 b)
		{
			return From (a.Num * b.Num);
		}

		internal static Vector3 Divide (Vector3 a, Vector3 b)
		{
			return From (a.Num / b.Num);
		}

		public static Vector3 operator + (Vector3 a, Vector3 b)
		{
			return From (a.Num + b.Num);
		}

		public static Vector3 operator - (Vector3 a, Vector3 b)
		{
			return From (a.Num - b.Num);
		}

		public static Vector3 operator - (Vector3 a)
		{
			return From (-a.Num);
		}

		public static Vector3 operator * (Vector3 a, float d)
		{
			return From (a.Num * d);
		}

		public static Vector3 operator * (float d, Vector3 a)
		{
			return a * d;
		}

		public static Vector3 operator / (Vector3 a, float d)
		{
			return From (a.Num / d);
		}

		public override string ToString ()
		{
			return FormattableString.Invariant ($"({x:F2}, {y:F2}, {z:F2})");
		}
	}

	public struct Vector2
	{
		public float x, y;

		public Vector2 (float x, float y)
		{
			this.x = x;
			this.y = y;
		}

		public static implicit operator Vector3 (Vector2 v)
		{
			return new Vector3 (v.x, v.y, 0);
		}

		public static implicit operator Vector2 (Vector3 v)
		{
			return new Vector2 (v.x, v.y);
		}
	}

	/// <summary>
	/// Nor does this stub define == for rotations, which Unity's Quaternion counts as equal when
	/// their dot product is within a tiny margin of 1.
	/// </summary>
	public struct Quaternion
	{
		const float Deg = MathF.PI / 180;
		public float x, y, z, w;

		public Quaternion (float x, float y, float z, float w)
		{
			this.x = x;
			this.y = y;
			this.z = z;
			this.w = w;
		}

		public static Quaternion identity {
			get { return new Quaternion (0, 0, 0, 1); }
		}

		N.Quaternion Num {
			get { return new N.Quaternion (x, y, z, w); }
		}

		static Quaternion From (N.Quaternion q)
		{
			return new Quaternion (q.X, q.Y, q.Z, q.W);
		}

		/// <summary>Rotates about z, then x, then y, as Unity does.</summary>
		public static Quaternion Euler (float x, float y, float z)
		{
			return From (N.Quaternion.CreateFromYawPitchRoll (y * Deg, x * Deg, z * Deg));
		}

		public static Quaternion Euler (Vector3 euler)
		{
			return Euler (euler.x, euler.y, euler.z);
		}

		/// <summary>The angles Euler takes back, each within 0..360.</summary>
		public Vector3 eulerAngles {
			get {
				float pitch = MathF.Asin (Math.Clamp (2 * (w * x - y * z), -1, 1));
				float yaw = MathF.Atan2 (2 * (x * z + w * y), 1 - 2 * (x * x + y * y));
				float roll = MathF.Atan2 (2 * (x * y + w * z), 1 - 2 * (x * x + z * z));
				return new Vector3 (Degrees (pitch), Degrees (yaw), Degrees (roll));
			}
		}

		static float Degrees (float radians)
		{
			float d = radians / Deg % 360;
			return d < 0 ? d + 360 : d;
		}

		public static Quaternion LookRotation (Vector3 forward)
		{
			// A zero vector silently gives identity here; Unity returns identity too but logs a
			// message that the viewing vector is zero.
			if (forward.magnitude < 1e-6f)
				return identity;
			N.Vector3 z = N.Vector3.Normalize (forward.Num);
			N.Vector3 x = N.Vector3.Cross (N.Vector3.UnitY, z);
			x = x.LengthSquared () < 1e-10f ? N.Vector3.UnitX : N.Vector3.Normalize (x);
			N.Vector3 y = N.Vector3.Cross (z, x);
			return From (N.Quaternion.CreateFromRotationMatrix (new N.Matrix4x4 (x.X, x.Y, x.Z, 0, y.X, y.Y, y.Z, 0, z.X, z.Y, z.Z, 0, 0, 0, 0, 1)));
		}

		public static float Angle (Quaternion a, Quaternion b)
		{
			float dot = Math.Min (Math.Abs (N.Quaternion.Dot (a.Num, b.Num)), 1);
			return dot > 0.999999f ? 0 : 2 * MathF.Acos (dot) / Deg;
		}

		public static Quaternion Slerp (Quaternion a, Quaternion b, float t)
		{
			return From (N.Quaternion.Slerp (a.Num, b.Num, Math.Clamp (t, 0, 1)));
		}

		internal static Quaternion Inverse (Quaternion q)
		{
			return From (N.Quaternion.Inverse (q.Num));
		}

		public static Quaternion operator * (Quaternion a, Quaternion b)
		{
			return From (a.Num * b.Num);
		}

		public static Vector3 operator * (Quaternion q, Vector3 v)
		{
			return Vector3.From (N.Vector3.Transform (v.Num, q.Num));
		}
	}
}
