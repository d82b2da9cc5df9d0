// Stand-in for Unity's value types and maths (Vector2, Vector3, Quaternion, Rect, Color, Mathf,
// Random); System.Numerics does the quaternion arithmetic.
using N = System.Numerics;

namespace UnityEngine
{
	public struct Vector2
	{
		public float x, y;

		public Vector2(float x, float y)
		{
			this.x = x;
			this.y = y;
		}
	}

	public struct Vector3
	{
		public float x, y, z;

		public Vector3(float x, float y, float z)
		{
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public float magnitude { get { return (float)System.Math.Sqrt(x * x + y * y + z * z); } }

		public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
		public static Vector3 operator -(Vector3 a) { return new Vector3(-a.x, -a.y, -a.z); }
		public static Vector3 operator *(Vector3 a, float d) { return new Vector3(a.x * d, a.y * d, a.z * d); }

		public override string ToString()
		{
			return string.Format(System.Globalization.CultureInfo.InvariantCulture, "({0:0.0}, {1:0.0}, {2:0.0})", x, y, z);
		}
	}

	public struct Quaternion
	{
		public float x, y, z, w;

		Quaternion(N.Quaternion q)
		{
			x = q.X;
			y = q.Y;
			z = q.Z;
			w = q.W;
		}

		N.Quaternion Numerics { get { return new N.Quaternion(x, y, z, w); } }

		public static Quaternion identity { get { return new Quaternion(N.Quaternion.Identity); } }

		/// <summary>Unity's order: z first, then x, then y, which is yaw-pitch-roll.</summary>
		public static Quaternion Euler(float x, float y, float z)
		{
			return new Quaternion(N.Quaternion.CreateFromYawPitchRoll(y * Mathf.Deg2Rad, x * Mathf.Deg2Rad, z * Mathf.Deg2Rad));
		}

		public static Quaternion Inverse(Quaternion q)
		{
			return new Quaternion(N.Quaternion.Inverse(q.Numerics));
		}

		public Vector3 eulerAngles
		{
			get
			{
				float pitch = (float)System.Math.Asin(System.Math.Clamp(2 * (w * x - y * z), -1f, 1f));
				float yaw = (float)System.Math.Atan2(2 * (w * y + x * z), 1 - 2 * (x * x + y * y));
				float roll = (float)System.Math.Atan2(2 * (w * z + x * y), 1 - 2 * (x * x + z * z));
				return new Vector3(Degrees(pitch), Degrees(yaw), Degrees(roll));
			}
		}

		static float Degrees(float radians)
		{
			float d = radians * Mathf.Rad2Deg % 360;
			return d < 0 ? d + 360 : d;
		}

		public static Quaternion operator *(Quaternion a, Quaternion b)
		{
			return new Quaternion(N.Quaternion.Multiply(a.Numerics, b.Numerics));
		}

		public static Vector3 operator *(Quaternion q, Vector3 v)
		{
			N.Vector3 r = N.Vector3.Transform(new N.Vector3(v.x, v.y, v.z), q.Numerics);
			return new Vector3(r.X, r.Y, r.Z);
		}
	}

	public struct Rect
	{
		public float x, y, width, height;

		public Rect(float x, float y, float width, float height)
		{
			this.x = x;
			this.y = y;
			this.width = width;
			this.height = height;
		}

		public bool Contains(Vector2 point)
		{
			return point.x >= x && point.x < x + width && point.y >= y && point.y < y + height;
		}
	}

	public struct Color
	{
		public float r, g, b, a;

		public Color(float r, float g, float b, float a)
		{
			this.r = r;
			this.g = g;
			this.b = b;
			this.a = a;
		}

		public static Color white { get { return new Color(1, 1, 1, 1); } }
	}

	public static class Mathf
	{
		public const float Deg2Rad = (float)System.Math.PI / 180;
		public const float Rad2Deg = 180 / (float)System.Math.PI;

		public static float Round(float f)
		{
			return (float)System.Math.Round(f);
		}
	}

	public static class Random
	{
		static readonly System.Random rng = new System.Random();

		/// <summary>Both ends included.</summary>
		public static float Range(float min, float max)
		{
			// NextDouble stays below 1, so this stub never returns max; Unity's float Random.Range
			// includes both ends and can return max.
			return min + (float)rng.NextDouble() * (max - min);
		}

		/// <summary>The upper end is left out.</summary>
		public static int Range(int min, int max)
		{
			return rng.Next(min, max);
		}
	}
}
