// Stands in for the Unity engine: vectors, rotations, Mathf, Random and sphere physics.
using System;
using N = System.Numerics;

namespace UnityEngine.UI {}

namespace UnityEngine {
	public struct Vector2 {
		public float x, y;
		public Vector2(float x, float y) { this.x = x; this.y = y; }
		public static Vector2 zero => new Vector2(0, 0);
	}

	public struct Vector3 {
		public float x, y, z;
		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		internal Vector3(N.Vector3 v) : this(v.X, v.Y, v.Z) {}
		internal N.Vector3 n => new N.Vector3(x, y, z);
		public static Vector3 zero => new Vector3(0, 0, 0);
		public static Vector3 forward => new Vector3(0, 0, 1);
		public float magnitude => n.Length();
		public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.n + b.n);
		public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.n - b.n);
		public static Vector3 operator -(Vector3 a) => new Vector3(-a.n);
		public static Vector3 operator *(Vector3 a, float f) => new Vector3(a.n * f);
		public override string ToString() => FormattableString.Invariant($"({x:F1}, {y:F1}, {z:F1})");
	}

	// Euler turns about z, then x, then y.
	public struct Quaternion {
		internal const float Rad = MathF.PI / 180;
		N.Quaternion q;
		Quaternion(N.Quaternion q) { this.q = q; }
		public static Quaternion Euler(float x, float y, float z) => new Quaternion(N.Quaternion.CreateFromYawPitchRoll(y * Rad, x * Rad, z * Rad));
		public static Quaternion Lerp(Quaternion a, Quaternion b, float t) => new Quaternion(N.Quaternion.Lerp(a.q, b.q, t));
		internal static Quaternion Inverse(Quaternion a) => new Quaternion(N.Quaternion.Inverse(a.q));
		public static Vector3 operator *(Quaternion r, Vector3 v) => new Vector3(N.Vector3.Transform(v.n, r.q));
		public static Quaternion operator *(Quaternion a, Quaternion b) => new Quaternion(a.q * b.q);
		public Vector3 eulerAngles { get {
			Vector3 f = this * Vector3.forward, u = this * new Vector3(0, 1, 0), r = this * new Vector3(1, 0, 0);
			return new Vector3(Deg(MathF.Asin(Math.Clamp(-f.y, -1, 1))), Deg(MathF.Atan2(f.x, f.z)), Deg(MathF.Atan2(r.y, u.y)));
		} }
		internal static float Deg(float radians) => (radians / Rad % 360 + 360) % 360;
	}

	public static class Mathf {
		public static float Round(float f) => MathF.Round(f);

		// Eases towards target the shorter way round, a share of deltaTime / smoothTime a call.
		public static float SmoothDampAngle(float current, float target, ref float currentVelocity, float smoothTime) {
			// Unlike Unity, which reads currentVelocity as a speed carried from the last call,
			// this ignores the value passed and stores the step taken. With deltaTime 0.02 and
			// smoothTime 0.2, a gap of 90 closes by 9; current 350 and target 10 give a gap of 20,
			// not -340.
			currentVelocity = (((target - current) % 360 + 540) % 360 - 180) * Math.Min(1, Time.deltaTime / smoothTime);
			return current + currentVelocity;
		}
	}

	public static class Random {
		static readonly System.Random rng = new System.Random();
		public static float Range(float min, float max) => min + (max - min) * rng.Next(0x1000001) / 0x1000000;
		public static int Range(int min, int max) => rng.Next(min, max);
	}

	public struct LayerMask {
		public int value;
		public static implicit operator LayerMask(int value) => new LayerMask { value = value };
	}

	public struct Ray {
		public Vector3 origin, direction;
		public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction; }
	}

	public struct RaycastHit {
		public Vector3 point;
		public float distance;
		public Collider collider;
	}

	public static class Physics {
		public static bool Raycast(Ray ray, out RaycastHit hitInfo) => Raycast(ray.origin, ray.direction, out hitInfo, float.PositiveInfinity, -1);

		// A sphere that the ray starts inside is skipped.
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance, int layerMask) {
			hitInfo = new RaycastHit();
			N.Vector3 o = origin.n, d = N.Vector3.Normalize(direction.n);
			foreach (Collider c in Engine.Live<Collider>()) {
				if ((layerMask >> c.gameObject.layer & 1) == 0) continue;
				N.Vector3 m = o - c.transform.position.n;
				float b = N.Vector3.Dot(m, d), k = m.LengthSquared() - c.radius * c.radius, t = -b - MathF.Sqrt(b * b - k);
				if (k > 0 && t >= 0 && t <= maxDistance && (hitInfo.collider == null || t < hitInfo.distance))
					hitInfo = new RaycastHit { point = new Vector3(o + d * t), distance = t, collider = c };
			}
			return hitInfo.collider != null;
		}
	}
}
