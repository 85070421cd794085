// Plain stand-in for the Unity engine: vectors, rotations, colours, key codes and attributes.
using System;

namespace UnityEngine {
	public record struct Vector2 (float x, float y) {
		public static Vector2 zero => new Vector2 (0, 0);

		public static float Distance (Vector2 a, Vector2 b) => MathF.Sqrt ((a.x - b.x) * (a.x - b.x) + (a.y - b.y) * (a.y - b.y));
		public static implicit operator Vector2 (Vector3 v) => new Vector2 (v.x, v.y);
	}

	/// <summary>
	/// Equality is the record's exact comparison, unlike Unity's Vector3 ==, which accepts tiny
	/// differences.
	/// </summary>
	public record struct Vector3 (float x, float y, float z) {
		public static Vector3 one => new Vector3 (1, 1, 1);

		public static Vector3 operator + (Vector3 a, Vector3 b) => new Vector3 (a.x + b.x, a.y + b.y, a.z + b.z);
		public static Vector3 operator - (Vector3 a, Vector3 b) => new Vector3 (a.x - b.x, a.y - b.y, a.z - b.z);
		public static Vector3 operator - (Vector3 v) => new Vector3 (-v.x, -v.y, -v.z);
		public static Vector3 operator * (Vector3 v, float d) => new Vector3 (v.x * d, v.y * d, v.z * d);
		public static Vector3 operator / (Vector3 v, float d) => new Vector3 (v.x / d, v.y / d, v.z / d);
	}

	public record struct Quaternion (float x, float y, float z, float w) {
		public static Quaternion identity => new Quaternion (0, 0, 0, 1);

		// Turns v by this rotation: v + w t + u x t, with u the vector part and t = 2 u x v.
		public static Vector3 operator * (Quaternion q, Vector3 v) {
			var u = new Vector3 (q.x, q.y, q.z);
			var t = Cross (u, v) * 2;
			return v + t * q.w + Cross (u, t);
		}

		static Vector3 Cross (Vector3 a, Vector3 b) => new Vector3 (a.y * b.z - a.z * b.y, a.z * b.x - a.x * b.z, a.x * b.y - a.y * b.x);
	}

	public record struct Color (float r, float g, float b, float a) {
		public static Color yellow => new Color (1, 1, 0, 1);
		public static Color grey => new Color (0.5f, 0.5f, 0.5f, 1);
		public static Color white => new Color (1, 1, 1, 1);

		public static Color operator * (Color a, Color b) => new Color (a.r * b.r, a.g * b.g, a.b * b.b, a.a * b.a);
	}

	/// <summary>
	/// Letters start at 0 here, unlike Unity, where KeyCode.A is 97.
	/// </summary>
	public enum KeyCode { A, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z }

	public struct Ray {}

	public struct RaycastHit {}

	public struct RaycastHit2D {}

	public class SerializeField : Attribute {}

	public class HideInInspector : Attribute {}
}
