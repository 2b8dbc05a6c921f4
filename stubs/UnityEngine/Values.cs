// Stand-in for the Unity engine, not Unity: its value types, input, time and output.
using System;
using System.Collections.Generic;

namespace UnityEngine {
	public struct Vector2 {
		public float x, y;
		public static Vector2 zero = new Vector2 (0, 0), up = new Vector2 (0, 1), right = new Vector2 (1, 0);

		public Vector2 (float x, float y) {
			this.x = x;
			this.y = y;
		}

		public float magnitude { get { return (float)Math.Sqrt (x * x + y * y); } }

		public static Vector2 operator + (Vector2 a, Vector2 b) { return new Vector2 (a.x + b.x, a.y + b.y); }
		public static Vector2 operator * (Vector2 a, float d) { return new Vector2 (a.x * d, a.y * d); }
		public static bool operator == (Vector2 a, Vector2 b) { return a.x == b.x && a.y == b.y; }
		public static bool operator != (Vector2 a, Vector2 b) { return !(a == b); }
		public static implicit operator Vector2 (Vector3 v) { return new Vector2 (v.x, v.y); }
		public static implicit operator Vector3 (Vector2 v) { return new Vector3 (v.x, v.y); }
		public override bool Equals (object o) { return o is Vector2 v && this == v; }
		public override int GetHashCode () { return HashCode.Combine (x, y); }
	}

	public struct Vector3 {
		public float x, y, z;

		public Vector3 (float x, float y, float z = 0) {
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public static Vector3 operator + (Vector3 a, Vector3 b) { return new Vector3 (a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator - (Vector3 a, Vector3 b) { return new Vector3 (a.x - b.x, a.y - b.y, a.z - b.z); }
		public static Vector3 operator * (Vector3 a, float d) { return new Vector3 (a.x * d, a.y * d, a.z * d); }
	}

	public struct Quaternion {
		public static Quaternion identity;
	}

	public struct Rect {
		public float x, y, width, height;

		public Rect (float x, float y, float width, float height) {
			this.x = x;
			this.y = y;
			this.width = width;
			this.height = height;
		}
	}

	public static class Time {
		/// <summary>
		/// Time advances only by this fixed 0.02 per frame, unlike Unity, which measures each
		/// frame.
		/// </summary>
		public static float time, deltaTime = 0.02f;
	}

	//the host sets the axes and the buttons pressed for the coming frame
	public static class Input {
		public static Dictionary<string, float> axes = new Dictionary<string, float> ();
		public static HashSet<string> buttons = new HashSet<string> ();

		public static float GetAxis (string name) {
			// The host's value applies at once, and 0 when it is unset; Unity smooths keyboard
			// axes over several frames.
			return axes.GetValueOrDefault (name);
		}

		public static bool GetButtonDown (string name) {
			return buttons.Contains (name);
		}
	}

	public static class Random {
		static System.Random random = new System.Random ();

		/// <summary>
		/// NextDouble never gives 1, while Unity's value can.
		/// </summary>
		public static float value { get { return (float)random.NextDouble (); } }
	}

	public static class Mathf {
		public static float Abs (float f) { return Math.Abs (f); }
	}

	public static class Screen {
		public static int width = 800;
	}

	public static class Debug {
		public static void Log (object message) {
			Console.WriteLine (message);
		}
	}

	public static class GUI {
		public static void Box (Rect r, string text) {
			Debug.Log ("GUI.Box (" + r.x + ", " + r.y + ", " + r.width + ", " + r.height + ") " + text);
		}
	}
}
