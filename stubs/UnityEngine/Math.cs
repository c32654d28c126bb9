// Stand-in for the Unity engine's math types (not the engine): real vector and rotation math, with
// Euler angles in degrees applied in Unity's order (z, then x, then y).
using System;

namespace UnityEngine {
	public struct Vector3 {
		public float x, y, z;

		public Vector3(float x, float y, float z) {
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public static Vector3 forward => new Vector3(0, 0, 1);
		public float magnitude => (float)Math.Sqrt(Dot(this, this));
		/// <summary>
		/// A nonzero vector shorter than 0.00001 is still scaled to length 1 here, while Unity
		/// returns zero for it.
		/// </summary>
		public Vector3 normalized => magnitude > 0 ? this * (1 / magnitude) : this;
		public static float Dot(Vector3 a, Vector3 b) => a.x * b.x + a.y * b.y + a.z * b.z;
		public static float Distance(Vector3 a, Vector3 b) => (a - b).magnitude;
		public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
		public static Vector3 operator -(Vector3 a, Vector3 b) => a + b * -1;
		public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
		public override string ToString() => $"({x:F1}, {y:F1}, {z:F1})";
	}

	public struct Quaternion {
		public float x, y, z, w;

		public Quaternion(float x, float y, float z, float w) {
			this.x = x;
			this.y = y;
			this.z = z;
			this.w = w;
		}

		public static Quaternion identity => new Quaternion(0, 0, 0, 1);
		static float Degrees(double radians) => (float)(radians * 180 / Math.PI);
		static float Wrap(double radians) => (Degrees(radians) % 360 + 360) % 360;

		static Quaternion Axis(float degrees, float x, float y, float z) {
			double half = degrees * Math.PI / 360;
			float s = (float)Math.Sin(half);
			return new Quaternion(x * s, y * s, z * s, (float)Math.Cos(half));
		}

		public static Quaternion Euler(Vector3 e) => Axis(e.y, 0, 1, 0) * Axis(e.x, 1, 0, 0) * Axis(e.z, 0, 0, 1);

		public static Quaternion LookRotation(Vector3 f) =>
			Euler(new Vector3(Degrees(Math.Atan2(-f.y, Math.Sqrt(f.x * f.x + f.z * f.z))), Degrees(Math.Atan2(f.x, f.z)), 0));

		public Vector3 eulerAngles => new Vector3(Wrap(Math.Asin(Math.Clamp(2 * (w * x - y * z), -1, 1))),
			Wrap(Math.Atan2(2 * (w * y + x * z), 1 - 2 * (x * x + y * y))), Wrap(Math.Atan2(2 * (w * z + x * y), 1 - 2 * (x * x + z * z))));

		public static Quaternion Slerp(Quaternion a, Quaternion b, float t) {
			t = Math.Clamp(t, 0, 1);
			float d = a.x * b.x + a.y * b.y + a.z * b.z + a.w * b.w;
			if (d < 0) {
				d = -d;
				b = new Quaternion(-b.x, -b.y, -b.z, -b.w);
			}
			double angle = Math.Acos(Math.Min(d, 1)), sin = Math.Sin(angle);
			float u = sin < 1e-5 ? 1 - t : (float)(Math.Sin((1 - t) * angle) / sin), v = sin < 1e-5 ? t : (float)(Math.Sin(t * angle) / sin);
			return new Quaternion(u * a.x + v * b.x, u * a.y + v * b.y, u * a.z + v * b.z, u * a.w + v * b.w);
		}

		public static Quaternion operator *(Quaternion a, Quaternion b) => new Quaternion(
			a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
			a.w * b.y - a.x * b.z + a.y * b.w + a.z * b.x,
			a.w * b.z + a.x * b.y - a.y * b.x + a.z * b.w,
			a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);

		public static Vector3 operator *(Quaternion q, Vector3 v) {
			Quaternion r = q * new Quaternion(v.x, v.y, v.z, 0) * new Quaternion(-q.x, -q.y, -q.z, q.w);
			return new Vector3(r.x, r.y, r.z);
		}
	}

	public struct Rect {
		public float x, y, width, height;

		public Rect(float x, float y, float width, float height) {
			this.x = x;
			this.y = y;
			this.width = width;
			this.height = height;
		}

		public bool Contains(float px, float py) => px >= x && px < x + width && py >= y && py < y + height;
		public override string ToString() => $"({x:0.#}, {y:0.#}, {width:0.#}, {height:0.#})";
	}

	public struct Color {
		/// <summary>
		/// These three are all the same default value in this stub, unlike Unity, where they are
		/// distinct colours.
		/// </summary>
		public static Color green, red, blue;
	}

	public static class Random {
		static System.Random random = new System.Random();
		public static int Range(int min, int max) => random.Next(min, max);
		public static float Range(float min, float max) => min + (max - min) * random.Next(int.MaxValue) / (int.MaxValue - 1f);
	}

	public static class Time {
		public static float time => Engine.time;
		/// <summary>
		/// Every frame lasts 0.02 s here. In Unity deltaTime is the measured length of the last
		/// frame.
		/// </summary>
		public static float deltaTime => 0.02f;
	}
}
