// Stand-in for the Unity engine (UnityEngine) maths: Vector2, Vector3, Quaternion, Mathf, Color, Rect and a fixed-seed Random.
using System;
using System.Globalization;

namespace UnityEngine
{
	public struct Vector2
	{
		public float x, y;
		public Vector2 (float x, float y) { this.x = x; this.y = y; }
		public static Vector2 zero => new Vector2 (0, 0);
		public float sqrMagnitude => x * x + y * y;
		public float magnitude => (float)Math.Sqrt (sqrMagnitude);
		public Vector2 normalized { get { float m = magnitude; return m > 1e-5f ? this / m : zero; } }
		public static Vector2 operator + (Vector2 a, Vector2 b) => new Vector2 (a.x + b.x, a.y + b.y);
		public static Vector2 operator - (Vector2 a, Vector2 b) => new Vector2 (a.x - b.x, a.y - b.y);
		public static Vector2 operator - (Vector2 a) => new Vector2 (-a.x, -a.y);
		public static Vector2 operator * (Vector2 a, float d) => new Vector2 (a.x * d, a.y * d);
		public static Vector2 operator * (float d, Vector2 a) => a * d;
		public static Vector2 operator / (Vector2 a, float d) => new Vector2 (a.x / d, a.y / d);
		public static bool operator == (Vector2 a, Vector2 b) => (a - b).sqrMagnitude < 9.99999944E-11f;
		public static bool operator != (Vector2 a, Vector2 b) => !(a == b);
		public override bool Equals (object o) => o is Vector2 v && x == v.x && y == v.y;
		public override int GetHashCode () => HashCode.Combine (x, y);
		public static implicit operator Vector3 (Vector2 v) => new Vector3 (v.x, v.y, 0);
		public static implicit operator Vector2 (Vector3 v) => new Vector2 (v.x, v.y);
		public static Vector2 Lerp (Vector2 a, Vector2 b, float t) { t = Mathf.Clamp01 (t); return a + (b - a) * t; }
		public static float Distance (Vector2 a, Vector2 b) => (a - b).magnitude;
		public override string ToString () => string.Format (CultureInfo.InvariantCulture, "({0:F1}, {1:F1})", x, y);
	}

	public struct Vector3
	{
		public float x, y, z;
		public Vector3 (float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		public Vector3 (float x, float y) : this (x, y, 0) { }
		public static Vector3 zero => new Vector3 (0, 0, 0);
		public static Vector3 one => new Vector3 (1, 1, 1);
		public static Vector3 up => new Vector3 (0, 1, 0);
		public static Vector3 down => new Vector3 (0, -1, 0);
		public static Vector3 right => new Vector3 (1, 0, 0);
		public static Vector3 forward => new Vector3 (0, 0, 1);
		public float sqrMagnitude => x * x + y * y + z * z;
		public float magnitude => (float)Math.Sqrt (sqrMagnitude);
		public Vector3 normalized { get { float m = magnitude; return m > 1e-5f ? this / m : zero; } }
		public void Normalize () { this = normalized; }
		public static Vector3 operator + (Vector3 a, Vector3 b) => new Vector3 (a.x + b.x, a.y + b.y, a.z + b.z);
		public static Vector3 operator - (Vector3 a, Vector3 b) => new Vector3 (a.x - b.x, a.y - b.y, a.z - b.z);
		public static Vector3 operator - (Vector3 a) => new Vector3 (-a.x, -a.y, -a.z);
		public static Vector3 operator * (Vector3 a, float d) => new Vector3 (a.x * d, a.y * d, a.z * d);
		public static Vector3 operator * (float d, Vector3 a) => a * d;
		public static Vector3 operator / (Vector3 a, float d) => new Vector3 (a.x / d, a.y / d, a.z / d);
		public static bool operator == (Vector3 a, Vector3 b) => (a - b).sqrMagnitude < 9.99999944E-11f;
		public static bool operator != (Vector3 a, Vector3 b) => !(a == b);
		public override bool Equals (object o) => o is Vector3 v && x == v.x && y == v.y && z == v.z;
		public override int GetHashCode () => HashCode.Combine (x, y, z);
		public static Vector3 Lerp (Vector3 a, Vector3 b, float t) { t = Mathf.Clamp01 (t); return a + (b - a) * t; }
		public static float Distance (Vector3 a, Vector3 b) => (a - b).magnitude;
		public static Vector3 Cross (Vector3 a, Vector3 b) => new Vector3 (a.y * b.z - a.z * b.y, a.z * b.x - a.x * b.z, a.x * b.y - a.y * b.x);
		public override string ToString () => string.Format (CultureInfo.InvariantCulture, "({0:F1}, {1:F1}, {2:F1})", x, y, z);
	}

	public struct Quaternion
	{
		public float x, y, z, w;
		public Quaternion (float x, float y, float z, float w) { this.x = x; this.y = y; this.z = z; this.w = w; }
		public static Quaternion identity => new Quaternion (0, 0, 0, 1);

		// Unity's order: z, then x, then y (q = qy * qx * qz)
		public static Quaternion Euler (float x, float y, float z)
		{
			float h = Mathf.Deg2Rad * 0.5f;
			Quaternion qx = new Quaternion ((float)Math.Sin (x * h), 0, 0, (float)Math.Cos (x * h));
			Quaternion qy = new Quaternion (0, (float)Math.Sin (y * h), 0, (float)Math.Cos (y * h));
			Quaternion qz = new Quaternion (0, 0, (float)Math.Sin (z * h), (float)Math.Cos (z * h));
			return qy * qx * qz;
		}
		public static Quaternion Euler (Vector3 e) => Euler (e.x, e.y, e.z);

		public static Quaternion operator * (Quaternion a, Quaternion b) => new Quaternion (
			a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
			a.w * b.y + a.y * b.w + a.z * b.x - a.x * b.z,
			a.w * b.z + a.z * b.w + a.x * b.y - a.y * b.x,
			a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);

		public static Vector3 operator * (Quaternion q, Vector3 v)
		{
			Vector3 u = new Vector3 (q.x, q.y, q.z);
			Vector3 t = 2 * Vector3.Cross (u, v);
			return v + q.w * t + Vector3.Cross (u, t);
		}

		public static float Dot (Quaternion a, Quaternion b) => a.x * b.x + a.y * b.y + a.z * b.z + a.w * b.w;

		Quaternion Normalized ()
		{
			float m = (float)Math.Sqrt (Dot (this, this));
			return m < 1e-6f ? identity : new Quaternion (x / m, y / m, z / m, w / m);
		}

		public static Quaternion Lerp (Quaternion a, Quaternion b, float t)
		{
			t = Mathf.Clamp01 (t);
			if (Dot (a, b) < 0) b = new Quaternion (-b.x, -b.y, -b.z, -b.w);
			return new Quaternion (a.x + (b.x - a.x) * t, a.y + (b.y - a.y) * t, a.z + (b.z - a.z) * t, a.w + (b.w - a.w) * t).Normalized ();
		}

		public static Quaternion Slerp (Quaternion a, Quaternion b, float t)
		{
			t = Mathf.Clamp01 (t);
			float d = Dot (a, b);
			if (d < 0) { b = new Quaternion (-b.x, -b.y, -b.z, -b.w); d = -d; }
			if (d > 0.9995f) return Lerp (a, b, t);
			double th = Math.Acos (d), s = Math.Sin (th);
			float wa = (float)(Math.Sin ((1 - t) * th) / s), wb = (float)(Math.Sin (t * th) / s);
			return new Quaternion (a.x * wa + b.x * wb, a.y * wa + b.y * wb, a.z * wa + b.z * wb, a.w * wa + b.w * wb).Normalized ();
		}

		public static Quaternion LookRotation (Vector3 forward) => LookRotation (forward, Vector3.up);
		public static Quaternion LookRotation (Vector3 forward, Vector3 up)
		{
			Vector3 f = forward.normalized;
			// A zero forward gives identity here with no message; Unity also returns identity but
			// logs that the look rotation viewing vector is zero.
			if (f == Vector3.zero) return identity;
			Vector3 r = Vector3.Cross (up, f);
			r = r.sqrMagnitude < 1e-10f ? Vector3.right : r.normalized;
			Vector3 u = Vector3.Cross (f, r);
			float m00 = r.x, m10 = r.y, m20 = r.z, m01 = u.x, m11 = u.y, m21 = u.z, m02 = f.x, m12 = f.y, m22 = f.z;
			float tr = m00 + m11 + m22, s;
			if (tr > 0) {
				s = (float)Math.Sqrt (tr + 1) * 2;
				return new Quaternion ((m21 - m12) / s, (m02 - m20) / s, (m10 - m01) / s, 0.25f * s);
			}
			if (m00 > m11 && m00 > m22) {
				s = (float)Math.Sqrt (1 + m00 - m11 - m22) * 2;
				return new Quaternion (0.25f * s, (m01 + m10) / s, (m02 + m20) / s, (m21 - m12) / s);
			}
			if (m11 > m22) {
				s = (float)Math.Sqrt (1 + m11 - m00 - m22) * 2;
				return new Quaternion ((m01 + m10) / s, 0.25f * s, (m12 + m21) / s, (m02 - m20) / s);
			}
			s = (float)Math.Sqrt (1 + m22 - m00 - m11) * 2;
			return new Quaternion ((m02 + m20) / s, (m12 + m21) / s, 0.25f * s, (m10 - m01) / s);
		}

		public override string ToString () => string.Format (CultureInfo.InvariantCulture, "({0:F1}, {1:F1}, {2:F1}, {3:F1})", x, y, z, w);
	}

	public static class Mathf
	{
		public const float PI = (float)Math.PI;
		public const float Deg2Rad = PI / 180f;
		public const float Rad2Deg = 180f / PI;
		public static float Lerp (float a, float b, float t) => a + (b - a) * Clamp01 (t);
		public static float Clamp (float v, float min, float max) => v < min ? min : v > max ? max : v;
		public static float Clamp01 (float v) => Clamp (v, 0, 1);
		public static float Round (float f) => (float)Math.Round (f);
		public static int CeilToInt (float f) => (int)Math.Ceiling (f);
	}

	public struct Color
	{
		public float r, g, b, a;
		public Color (float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }
		public Color (float r, float g, float b) : this (r, g, b, 1) { }
		public static Color white => new Color (1, 1, 1, 1);
		public static Color Lerp (Color x, Color y, float t)
		{
			t = Mathf.Clamp01 (t);
			return new Color (x.r + (y.r - x.r) * t, x.g + (y.g - x.g) * t, x.b + (y.b - x.b) * t, x.a + (y.a - x.a) * t);
		}
		public override string ToString () => string.Format (CultureInfo.InvariantCulture, "RGBA({0:F3}, {1:F3}, {2:F3}, {3:F3})", r, g, b, a);
	}

	public struct Rect
	{
		public float x, y, width, height;
		public Rect (float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }
	}

	// Fixed seed at process start, so a run repeats.
	public static class Random
	{
		/// <summary>
		/// Unity seeds its generator anew at each launch, so its sequences differ between runs
		/// where this stub's repeat.
		/// </summary>
		static readonly System.Random rng = new System.Random (1234);
		public static float value => rng.Next (0x1000001) / (float)0x1000000;
		public static int Range (int min, int max) => max <= min ? min : rng.Next (min, max);
		public static float Range (float min, float max) => min + value * (max - min);
	}
}
