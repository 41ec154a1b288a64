// A plain stand-in for Unity 4's math types: only the members the game calls. Rotations are
// System.Numerics quaternions; Euler angles apply z, then x, then y, as Unity's do.
using System;
using N = System.Numerics;

namespace UnityEngine
{
	public struct Vector2
	{
		public float x, y;

		public Vector2(float x, float y) { this.x = x; this.y = y; }

		public static Vector2 operator -(Vector2 a, Vector2 b) { return new Vector2(a.x - b.x, a.y - b.y); }
	}

	public struct Vector3
	{
		public float x, y, z;

		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }

		public static Vector3 zero { get { return new Vector3(0, 0, 0); } }
		public static Vector3 up { get { return new Vector3(0, 1, 0); } }
		public static Vector3 down { get { return new Vector3(0, -1, 0); } }
		public static Vector3 forward { get { return new Vector3(0, 0, 1); } }

		public float sqrMagnitude { get { return x * x + y * y + z * z; } }
		public float magnitude { get { return (float)Math.Sqrt(sqrMagnitude); } }
		public Vector3 normalized
		{
			get
			{
				float m = magnitude;
				return m > 1e-5f ? this / m : zero;
			}
		}

		public void Normalize() { this = normalized; }

		public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
		public static Vector3 operator *(Vector3 a, float d) { return new Vector3(a.x * d, a.y * d, a.z * d); }
		public static Vector3 operator /(Vector3 a, float d) { return new Vector3(a.x / d, a.y / d, a.z / d); }

		public override bool Equals(object other)
		{
			return other is Vector3 && this == (Vector3)other;
		}

		public override int GetHashCode() { return x.GetHashCode() ^ y.GetHashCode() << 2 ^ z.GetHashCode() >> 2; }

		// Unity compares vectors to within 1e-5 in length.
		public static bool operator ==(Vector3 a, Vector3 b) { return (a - b).sqrMagnitude < 1e-10f; }
		public static bool operator !=(Vector3 a, Vector3 b) { return !(a == b); }

		/// <summary>
		/// Two decimals here, whereas Unity's Vector3.ToString prints one (F1), so positions read
		/// finer than Unity would show them.
		/// </summary>
		public override string ToString() { return string.Format("({0:0.00}, {1:0.00}, {2:0.00})", x, y, z); }

		internal N.Vector3 ToNumerics() { return new N.Vector3(x, y, z); }
		internal static Vector3 From(N.Vector3 v) { return new Vector3(v.X, v.Y, v.Z); }
	}

	public struct Quaternion
	{
		public float x, y, z, w;

		public Quaternion(float x, float y, float z, float w) { this.x = x; this.y = y; this.z = z; this.w = w; }

		public static Quaternion identity { get { return new Quaternion(0, 0, 0, 1); } }

		public static Quaternion Euler(float x, float y, float z)
		{
			return From(N.Quaternion.CreateFromYawPitchRoll(y * Mathf.Deg2Rad, x * Mathf.Deg2Rad, z * Mathf.Deg2Rad));
		}

		public static Quaternion Euler(Vector3 euler) { return Euler(euler.x, euler.y, euler.z); }

		public static Quaternion AngleAxis(float angle, Vector3 axis)
		{
			return From(N.Quaternion.CreateFromAxisAngle(N.Vector3.Normalize(axis.ToNumerics()), angle * Mathf.Deg2Rad));
		}

		// The rotation whose forward is the given direction and whose up leans to the world's up.
		internal static Quaternion LookRotation(Vector3 forward)
		{
			N.Vector3 f = N.Vector3.Normalize(forward.ToNumerics());
			N.Vector3 r = N.Vector3.Cross(N.Vector3.UnitY, f);
			if(r.LengthSquared() < 1e-10f)
			{
				r = N.Vector3.UnitX;
			}
			r = N.Vector3.Normalize(r);
			N.Vector3 u = N.Vector3.Cross(f, r);
			var m = new N.Matrix4x4(r.X, r.Y, r.Z, 0, u.X, u.Y, u.Z, 0, f.X, f.Y, f.Z, 0, 0, 0, 0, 1);
			return From(N.Quaternion.CreateFromRotationMatrix(m));
		}

		public static Quaternion Inverse(Quaternion q) { return From(N.Quaternion.Inverse(q.ToNumerics())); }

		// Each angle in [0, 360), read back in Unity's order: z, then x, then y.
		public Vector3 eulerAngles
		{
			get
			{
				Vector3 f = this * Vector3.forward;
				Vector3 r = this * new Vector3(1, 0, 0);
				Vector3 u = this * Vector3.up;
				float ex = (float)Math.Asin(Math.Clamp(-f.y, -1f, 1f));
				float ey, ez;
				if(Math.Abs(f.y) > 0.9999f)
				{
					ey = (float)Math.Atan2(-r.z, r.x);
					ez = 0;
				}
				else
				{
					ey = (float)Math.Atan2(f.x, f.z);
					ez = (float)Math.Atan2(r.y, u.y);
				}
				return new Vector3(Wrap(ex * Mathf.Rad2Deg), Wrap(ey * Mathf.Rad2Deg), Wrap(ez * Mathf.Rad2Deg));
			}
		}

		static float Wrap(float angle)
		{
			angle %= 360f;
			if(angle < 0)
			{
				angle += 360f;
			}
			return angle >= 359.9999f ? 0f : angle + 0f;
		}

		public static Quaternion operator *(Quaternion a, Quaternion b) { return From(a.ToNumerics() * b.ToNumerics()); }
		public static Vector3 operator *(Quaternion q, Vector3 v) { return Vector3.From(N.Vector3.Transform(v.ToNumerics(), q.ToNumerics())); }

		internal N.Quaternion ToNumerics() { return new N.Quaternion(x, y, z, w); }
		internal static Quaternion From(N.Quaternion q) { return new Quaternion(q.X, q.Y, q.Z, q.W); }
	}

	public struct Color
	{
		public float r, g, b, a;

		public Color(float r, float g, float b, float a = 1f) { this.r = r; this.g = g; this.b = b; this.a = a; }

		public static Color white { get { return new Color(1, 1, 1); } }
		public static Color cyan { get { return new Color(0, 1, 1); } }

		/// <summary>
		/// Two decimals here, whereas Unity's Color.ToString prints three (F3).
		/// </summary>
		public override string ToString() { return string.Format("RGBA({0:0.00}, {1:0.00}, {2:0.00}, {3:0.00})", r, g, b, a); }
	}

	public struct Rect
	{
		public float x, y, width, height;

		public Rect(float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }
	}

	public static class Mathf
	{
		public const float Deg2Rad = (float)(Math.PI / 180.0);
		public const float Rad2Deg = (float)(180.0 / Math.PI);

		public static float Min(float a, float b) { return a < b ? a : b; }
		public static int Min(int a, int b) { return a < b ? a : b; }
		public static float Max(float a, float b) { return a > b ? a : b; }
		public static int Max(int a, int b) { return a > b ? a : b; }
		public static float Abs(float f) { return Math.Abs(f); }

		// Unlike Math.Sign, 0 counts as positive.
		public static float Sign(float f) { return f >= 0f ? 1f : -1f; }
	}

	public static class Random
	{
		static readonly System.Random random = new System.Random();

		// The maximum is excluded for whole numbers.
		public static int Range(int min, int max) { return max <= min ? min : random.Next(min, max); }

		// Both ends can come out for floats.
		public static float Range(float min, float max) { return min + random.Next(0, 1000001) / 1000000f * (max - min); }
	}
}
