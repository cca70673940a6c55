// Stand-in for the Unity engine's value types: only the members that the game's scripts use.
using System;

namespace UnityEngine
{
	public struct Vector2
	{
		public float x, y;

		public Vector2(float x, float y) { this.x = x; this.y = y; }

		public static Vector2 up { get { return new Vector2(0, 1); } }

		public static Vector2 operator -(Vector2 v) { return new Vector2(-v.x, -v.y); }

		public static implicit operator Vector2(Vector3 v) { return new Vector2(v.x, v.y); }

		public override string ToString() { return string.Format("({0:0.00}, {1:0.00})", x, y); }
	}

	public struct Vector3
	{
		public float x, y, z;

		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }

		public static implicit operator Vector3(Vector2 v) { return new Vector3(v.x, v.y, 0); }

		public override string ToString() { return string.Format("({0:0.00}, {1:0.00}, {2:0.00})", x, y, z); }
	}

	/// <summary>Keeps the Euler angles it was made from; nothing here rotates by it.</summary>
	public struct Quaternion
	{
		public Vector3 eulerAngles;

		public static Quaternion identity { get { return new Quaternion(); } }

		public static Quaternion Euler(float x, float y, float z) { return new Quaternion { eulerAngles = new Vector3(x, y, z) }; }
	}

	public struct Matrix4x4
	{
		public Vector3 position, scale;
		public Quaternion rotation;

		/// <summary>
		/// TRS here only stores the three parts it is given, where Unity builds a full 4x4
		/// transform matrix from them.
		/// </summary>
		public static Matrix4x4 TRS(Vector3 pos, Quaternion q, Vector3 s) { return new Matrix4x4 { position = pos, rotation = q, scale = s }; }
	}

	public struct Rect
	{
		public float x, y, width, height;

		public Rect(float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }
	}

	public struct Color
	{
		public float r, g, b, a;

		public Color(float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }
	}

	public struct Bounds
	{
		public Vector3 center, size;

		public Bounds(Vector3 center, Vector3 size) { this.center = center; this.size = size; }

		public Vector3 extents { get { return new Vector3(size.x / 2, size.y / 2, size.z / 2); } }
		/// <summary>
		/// min and max give z as 0 in this stub, where Unity uses center.z minus or plus extents.z.
		/// </summary>
		public Vector3 min { get { return new Vector3(center.x - size.x / 2, center.y - size.y / 2, 0); } }
		public Vector3 max { get { return new Vector3(center.x + size.x / 2, center.y + size.y / 2, 0); } }
	}

	public struct LayerMask
	{
		public int value;

		public static implicit operator int(LayerMask mask) { return mask.value; }
		public static implicit operator LayerMask(int value) { return new LayerMask { value = value }; }
	}

	public enum TouchPhase { Began }

	public struct Touch
	{
		public TouchPhase phase;
		public Vector2 position;
	}

	public enum TextAnchor { LowerCenter }

	public enum TextureFormat { RGB24 }

	[AttributeUsage(AttributeTargets.Class)]
	public class RequireComponent : Attribute
	{
		public RequireComponent(Type type) { }
	}

	public static class Mathf
	{
		public static int FloorToInt(float f) { return (int)Math.Floor(f); }

		public static float Clamp01(float value) { return value < 0 ? 0 : value > 1 ? 1 : value; }
	}

	public static class Random
	{
		static System.Random generator = new System.Random();

		public static int seed { set { generator = new System.Random(value); } }

		/// <summary>The maximum is excluded.</summary>
		public static int Range(int min, int max) { return generator.Next(min, max); }
	}
}
