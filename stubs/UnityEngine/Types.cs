// A plain stand-in for the Unity engine, not Unity itself: vectors, rotation, colour and math.
using System;

namespace UnityEngine {
	public struct Vector2 {
		public float x, y;
		
		public Vector2(float x, float y){
			this.x = x;
			this.y = y;
		}
		
		public static Vector2 operator +(Vector2 a, Vector2 b){ return new Vector2(a.x + b.x, a.y + b.y); }
		public static Vector2 operator *(Vector2 a, float d){ return new Vector2(a.x * d, a.y * d); }
		public static implicit operator Vector3(Vector2 v){ return new Vector3(v.x, v.y, 0); }
		public static implicit operator Vector2(Vector3 v){ return new Vector2(v.x, v.y); }
	}
	
	public struct Vector3 {
		public float x, y, z;
		
		public Vector3(float x, float y, float z){
			this.x = x;
			this.y = y;
			this.z = z;
		}
		
		public static Vector3 operator +(Vector3 a, Vector3 b){ return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator -(Vector3 a, Vector3 b){ return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
		public static Vector3 operator *(Vector3 a, float d){ return new Vector3(a.x * d, a.y * d, a.z * d); }
		
		public float magnitude {
			get { return (float)Math.Sqrt(x * x + y * y + z * z); }
		}
		
		public Vector3 normalized {
			get { return magnitude > 1e-5f ? this * (1 / magnitude) : new Vector3(); }
		}
		
		public static Vector3 Lerp(Vector3 a, Vector3 b, float t){
			return a + (b - a) * Math.Clamp(t, 0, 1);
		}
		
		// Lands exactly on the target once it is within reach.
		public static Vector3 MoveTowards(Vector3 current, Vector3 target, float maxDistanceDelta){
			Vector3 d = target - current;
			float m = d.magnitude;
			return m <= maxDistanceDelta || m == 0 ? target : current + d * (maxDistanceDelta / m);
		}
	}
	
	/// <summary>
	/// Unity's Quaternion has identity, Euler and multiplication; this stub holds only the four
	/// fields, which are all zero by default.
	/// </summary>
	public struct Quaternion {
		public float x, y, z, w;
	}
	
	public struct Color32 {
		public byte r, g, b, a;
		
		public Color32(byte r, byte g, byte b, byte a){
			this.r = r;
			this.g = g;
			this.b = b;
			this.a = a;
		}
	}
	
	public static class Mathf {
		public static float Abs(float f){
			return Math.Abs(f);
		}
	}
}
