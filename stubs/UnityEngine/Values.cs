// Stand-in for UnityEngine (the engine): value types, maths, time, screen and application.
using System;

namespace UnityEngine {
	/// <summary>
	/// Time steps by a fixed 1/30 s and the screen is a fixed 320 by 480, where Unity measures both
	/// from the running device; Application.Quit only sets PlayerLoop.quit for the host loop to
	/// stop, where Unity ends the player.
	/// </summary>
	public struct Vector2 {
		public float x, y;
		public Vector2(float _x, float _y) { x = _x; y = _y; }
		public static implicit operator Vector3(Vector2 _v) => new Vector3(_v.x, _v.y, 0);
	}

	public struct Vector3 {
		public float x, y, z;
		public Vector3(float _x, float _y, float _z) { x = _x; y = _y; z = _z; }
		public static Vector3 forward => new Vector3(0, 0, 1);
		public static Vector3 up => new Vector3(0, 1, 0);
		public static Vector3 right => new Vector3(1, 0, 0);
		public static Vector3 operator +(Vector3 _a, Vector3 _b) => new Vector3(_a.x + _b.x, _a.y + _b.y, _a.z + _b.z);
		public static Vector3 operator -(Vector3 _a, Vector3 _b) => new Vector3(_a.x - _b.x, _a.y - _b.y, _a.z - _b.z);
		public static Vector3 operator *(Vector3 _a, float _k) => new Vector3(_a.x * _k, _a.y * _k, _a.z * _k);
	}

	public struct Color {
		public float r, g, b, a;
		public Color(float _r, float _g, float _b, float _a) { r = _r; g = _g; b = _b; a = _a; }
	}

	public struct Rect {
		public float x, y, width, height;
		public Rect(float _x, float _y, float _width, float _height) { x = _x; y = _y; width = _width; height = _height; }
	}

	public static class Mathf {
		public const float PI = MathF.PI, Deg2Rad = MathF.PI / 180, Rad2Deg = 180 / MathF.PI;
		public static float Sin(float _a) => MathF.Sin(_a);
		public static float Cos(float _a) => MathF.Cos(_a);
		public static float Atan(float _a) => MathF.Atan(_a);
		public static float Atan2(float _y, float _x) => MathF.Atan2(_y, _x);
		public static float Sqrt(float _a) => MathF.Sqrt(_a);
		public static int Max(int _a, int _b) => Math.Max(_a, _b);
	}

	public static class Random {
		static readonly System.Random random = new System.Random();
		public static float Range(float _min, float _max) => _min + (float)random.NextDouble() * (_max - _min);
		public static int Range(int _min, int _max) => _max > _min ? random.Next(_min, _max) : _min;
	}

	public static class Time {
		public static float deltaTime => 1f / 30;
	}

	public static class Screen {
		public static int width => 320;
		public static int height => 480;
		public static int sleepTimeout;
	}

	public static class SleepTimeout {
		public const int NeverSleep = -1;
	}

	public enum Space { World }

	public enum KeyCode { Escape, Menu }

	public enum RuntimePlatform { Android }

	public static class Application {
		public static RuntimePlatform platform => RuntimePlatform.Android;
		public static void Quit() => PlayerLoop.quit = true;
	}

	public static class Debug {
		public static void Log(object _message) => Console.WriteLine(_message);
	}

	public class HideInInspector : Attribute { }
}
