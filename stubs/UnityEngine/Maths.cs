// Stand-in for the Unity engine: the value types and Mathf functions the scripts call.
using System;
using System.Globalization;

namespace UnityEngine
{
	public struct Vector2
	{
		public float x, y;
		public Vector2(float x, float y) { this.x = x; this.y = y; }
		public override string ToString() { return string.Format(CultureInfo.InvariantCulture, "({0:F1}, {1:F1})", x, y); }
	}

	public struct Vector3
	{
		public float x, y, z;
		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		public Vector3(float x, float y) : this(x, y, 0f) { }

		public static Vector3 zero { get { return new Vector3(0, 0, 0); } }
		public static Vector3 one { get { return new Vector3(1, 1, 1); } }

		public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
		public static Vector3 operator *(Vector3 a, float d) { return new Vector3(a.x * d, a.y * d, a.z * d); }
		public static Vector3 Scale(Vector3 a, Vector3 b) { return new Vector3(a.x * b.x, a.y * b.y, a.z * b.z); }
		public override string ToString() { return string.Format(CultureInfo.InvariantCulture, "({0:F2}, {1:F2}, {2:F2})", x, y, z); }
	}

	public struct Quaternion
	{
		public float x, y, z, w;
		public Quaternion(float x, float y, float z, float w) { this.x = x; this.y = y; this.z = z; this.w = w; }

		public static Quaternion identity { get { return new Quaternion(0, 0, 0, 1); } }

		static Quaternion Axe(float degres, float ax, float ay, float az)
		{
			double r = degres * Math.PI / 360.0;
			float s = (float)Math.Sin(r);
			return new Quaternion(ax * s, ay * s, az * s, (float)Math.Cos(r));
		}

		// Unity applique z, puis x, puis y
		public static Quaternion Euler(float x, float y, float z) { return Axe(y, 0, 1, 0) * Axe(x, 1, 0, 0) * Axe(z, 0, 0, 1); }
		public static Quaternion Euler(Vector3 e) { return Euler(e.x, e.y, e.z); }

		public static Quaternion Inverse(Quaternion q) { return new Quaternion(-q.x, -q.y, -q.z, q.w); }

		public static Quaternion operator *(Quaternion a, Quaternion b)
		{
			return new Quaternion(
				a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
				a.w * b.y + a.y * b.w + a.z * b.x - a.x * b.z,
				a.w * b.z + a.z * b.w + a.x * b.y - a.y * b.x,
				a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);
		}

		public static Vector3 operator *(Quaternion q, Vector3 v)
		{
			Quaternion p = q * new Quaternion(v.x, v.y, v.z, 0) * Inverse(q);
			return new Vector3(p.x, p.y, p.z);
		}
	}

	public struct Color
	{
		public float r, g, b, a;
		public Color(float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }
		public Color(float r, float g, float b) : this(r, g, b, 1f) { }

		public static Color white { get { return new Color(1, 1, 1, 1); } }
		/// <summary>
		/// Exact float comparison here, where Unity counts two colours equal when their components
		/// differ by no more than a tiny tolerance.
		/// </summary>
		public static bool operator ==(Color c, Color d) { return c.r == d.r && c.g == d.g && c.b == d.b && c.a == d.a; }
		public static bool operator !=(Color c, Color d) { return !(c == d); }
		public override bool Equals(object o) { return o is Color c && c == this; }
		public override int GetHashCode() { return (r, g, b, a).GetHashCode(); }
		public override string ToString() { return string.Format(CultureInfo.InvariantCulture, "RGBA({0:F3}, {1:F3}, {2:F3}, {3:F3})", r, g, b, a); }
	}

	public struct Rect
	{
		public float x, y, width, height;
		public Rect(float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }
	}

	public static class Mathf
	{
		public static float Floor(float f) { return (float)Math.Floor(f); }
		public static int FloorToInt(float f) { return (int)Math.Floor(f); }
		public static float Ceil(float f) { return (float)Math.Ceiling(f); }
		public static int RoundToInt(float f) { return (int)Math.Round(f); }
		public static int Max(int a, int b) { return a > b ? a : b; }
		public static float Max(float a, float b) { return a > b ? a : b; }
	}
}
