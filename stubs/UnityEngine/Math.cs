// Stand-in for the Unity engine: vectors, rotations and Mathf, on System.Numerics. It is not Unity;
// it keeps Unity's conventions (left-handed axes, Euler angles applied z, then x, then y).
using System;
using SN = System.Numerics;

namespace UnityEngine
{
	public struct Vector3
	{
		public float x, y, z;

		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		internal Vector3(SN.Vector3 v) : this(v.X, v.Y, v.Z) { }
		internal SN.Vector3 N { get { return new SN.Vector3(x, y, z); } }

		public static Vector3 zero { get { return new Vector3(0, 0, 0); } }
		public static Vector3 up { get { return new Vector3(0, 1, 0); } }
		public static Vector3 forward { get { return new Vector3(0, 0, 1); } }

		public float magnitude { get { return N.Length(); } }
		/// <summary>
		/// This is internal in this stub, so scripts cannot read it, unlike Unity's public
		/// Vector3.normalized.
		/// </summary>
		internal Vector3 normalized { get { return magnitude < 1e-6f ? zero : this / magnitude; } }

		public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.N + b.N); }
		public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.N - b.N); }
		public static Vector3 operator *(Vector3 a, float d) { return new Vector3(a.N * d); }
		public static Vector3 operator *(float d, Vector3 a) { return a * d; }
		public static Vector3 operator /(Vector3 a, float d) { return new Vector3(a.N / d); }

		/// <summary>Equal when closer than 1e-5, as in Unity.</summary>
		public static bool operator ==(Vector3 a, Vector3 b) { return (a - b).magnitude < 1e-5f; }
		public static bool operator !=(Vector3 a, Vector3 b) { return !(a == b); }
		public override bool Equals(object other) { return other is Vector3 v && this == v; }
		public override int GetHashCode() { return N.GetHashCode(); }

		public static float Distance(Vector3 a, Vector3 b) { return (a - b).magnitude; }

		public static Vector3 Lerp(Vector3 a, Vector3 b, float t) { return a + (b - a) * Mathf.Clamp01(t); }

		/// <summary>Turns the direction along the arc and moves the length along the line.</summary>
		public static Vector3 Slerp(Vector3 a, Vector3 b, float t)
		{
			t = Mathf.Clamp01(t);
			float la = a.magnitude, lb = b.magnitude;
			if (la < 1e-6f || lb < 1e-6f)
				return Lerp(a, b, t);
			SN.Vector3 na = a.N / la, nb = b.N / lb;
			float angle = (float)Math.Acos(Math.Clamp(SN.Vector3.Dot(na, nb), -1f, 1f));
			if (Math.Sin(angle) < 1e-5)
				return Lerp(a, b, t);
			SN.Vector3 dir = (na * (float)Math.Sin((1 - t) * angle) + nb * (float)Math.Sin(t * angle)) / (float)Math.Sin(angle);
			return new Vector3(dir * (la + (lb - la) * t));
		}
	}

	public struct Vector2
	{
		public float x, y;

		public Vector2(float x, float y) { this.x = x; this.y = y; }
	}

	public struct Rect
	{
		public float width, height;

		/// <summary>
		/// This Rect holds only a size. Unity's Rect also has a position, and its four-number
		/// constructor takes x and y before width and height.
		/// </summary>
		public Rect(float width, float height) { this.width = width; this.height = height; }
	}

	public struct Quaternion
	{
		public float x, y, z, w;

		internal Quaternion(SN.Quaternion q) { x = q.X; y = q.Y; z = q.Z; w = q.W; }
		SN.Quaternion N { get { return new SN.Quaternion(x, y, z, w); } }

		public static Quaternion identity { get { return new Quaternion(SN.Quaternion.Identity); } }

		public static Quaternion Euler(float x, float y, float z)
		{
			return new Quaternion(SN.Quaternion.CreateFromYawPitchRoll(y * Mathf.Deg2Rad, x * Mathf.Deg2Rad, z * Mathf.Deg2Rad));
		}

		internal static Quaternion AngleAxis(float angle, Vector3 axis)
		{
			return new Quaternion(SN.Quaternion.CreateFromAxisAngle(axis.normalized.N, angle * Mathf.Deg2Rad));
		}

		internal static Quaternion Inverse(Quaternion q) { return new Quaternion(SN.Quaternion.Inverse(q.N)); }

		public static Quaternion FromToRotation(Vector3 fromDirection, Vector3 toDirection)
		{
			SN.Vector3 a = fromDirection.normalized.N, b = toDirection.normalized.N;
			float dot = SN.Vector3.Dot(a, b);
			if (dot < -0.99999f)
			{
				SN.Vector3 axis = SN.Vector3.Cross(SN.Vector3.UnitX, a);
				return AngleAxis(180, new Vector3(axis.Length() < 1e-3f ? SN.Vector3.Cross(SN.Vector3.UnitY, a) : axis));
			}
			SN.Vector3 c = SN.Vector3.Cross(a, b);
			return new Quaternion(SN.Quaternion.Normalize(new SN.Quaternion(c, 1 + dot)));
		}

		/// <summary>The rotation whose forward is the given direction and whose up lies toward upwards.</summary>
		public static Quaternion LookRotation(Vector3 forward, Vector3 upwards)
		{
			SN.Vector3 f = forward.normalized.N;
			SN.Vector3 r = SN.Vector3.Cross(upwards.N, f);
			if (r.Length() < 1e-6f)
				return FromToRotation(Vector3.forward, forward);
			r = SN.Vector3.Normalize(r);
			SN.Vector3 u = SN.Vector3.Cross(f, r);
			return new Quaternion(SN.Quaternion.CreateFromRotationMatrix(new SN.Matrix4x4(
				r.X, r.Y, r.Z, 0, u.X, u.Y, u.Z, 0, f.X, f.Y, f.Z, 0, 0, 0, 0, 1)));
		}

		public static Quaternion Slerp(Quaternion a, Quaternion b, float t)
		{
			return new Quaternion(SN.Quaternion.Slerp(a.N, b.N, Mathf.Clamp01(t)));
		}

		public static Quaternion operator *(Quaternion a, Quaternion b) { return new Quaternion(a.N * b.N); }
		public static Vector3 operator *(Quaternion q, Vector3 v) { return new Vector3(SN.Vector3.Transform(v.N, q.N)); }

		/// <summary>Angles from 0 to 360, read back in the order that Euler applies them.</summary>
		public Vector3 eulerAngles
		{
			get
			{
				float m12 = 2 * (y * z - w * x);
				float ax = (float)Math.Asin(Math.Clamp(-m12, -1f, 1f)), ay, az;
				if (Math.Abs(m12) < 0.9999f)
				{
					ay = (float)Math.Atan2(2 * (x * z + w * y), 1 - 2 * (x * x + y * y));
					az = (float)Math.Atan2(2 * (x * y + w * z), 1 - 2 * (x * x + z * z));
				}
				else
				{
					ay = (float)Math.Atan2(-2 * (x * z - w * y), 1 - 2 * (y * y + z * z));
					az = 0;
				}
				return new Vector3(Wrap(ax * Mathf.Rad2Deg), Wrap(ay * Mathf.Rad2Deg), Wrap(az * Mathf.Rad2Deg));
			}
		}

		static float Wrap(float angle) { angle %= 360; return angle < 0 ? angle + 360 : angle; }
	}

	public static class Mathf
	{
		internal const float Deg2Rad = (float)(Math.PI / 180);
		public const float Rad2Deg = (float)(180 / Math.PI);

		public static float Abs(float f) { return Math.Abs(f); }
		public static float Atan2(float y, float x) { return (float)Math.Atan2(y, x); }
		public static float Clamp(float value, float min, float max) { return Math.Clamp(value, min, max); }
		internal static float Clamp01(float value) { return Math.Clamp(value, 0f, 1f); }
		public static float Lerp(float a, float b, float t) { return a + (b - a) * Clamp01(t); }
		/// <summary>
		/// Only the int overload exists in this stub, while Unity's Mathf.Max also takes floats.
		/// </summary>
		public static int Max(int a, int b) { return Math.Max(a, b); }

		/// <summary>The shortest signed turn from current to target, from -180 to 180.</summary>
		public static float DeltaAngle(float current, float target)
		{
			float delta = ((target - current) % 360 + 360) % 360;
			return delta > 180 ? delta - 360 : delta;
		}

		public static float LerpAngle(float a, float b, float t) { return a + DeltaAngle(a, b) * Clamp01(t); }

		public static float MoveTowards(float current, float target, float maxDelta)
		{
			return Math.Abs(target - current) <= maxDelta ? target : current + Math.Sign(target - current) * maxDelta;
		}
	}
}
