// Stand-in for Unity's engine (UnityEngine), which no registry serves: its maths, physics, input,
// application, prefs and log, only as far as the game's scripts and the example use them.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine;

public struct Vector3 {
	public float x, y, z;
	public Vector3 (float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
	public static Vector3 zero => new Vector3 ();
	public static Vector3 forward => new Vector3 (0, 0, 1);
	public static Vector3 down => new Vector3 (0, -1, 0);
	public float magnitude => (float) Math.Sqrt (Dot (this, this));
	public static float Dot (Vector3 a, Vector3 b) => a.x * b.x + a.y * b.y + a.z * b.z;
	public static Vector3 Cross (Vector3 a, Vector3 b) => new Vector3 (a.y * b.z - a.z * b.y, a.z * b.x - a.x * b.z, a.x * b.y - a.y * b.x);
	public static Vector3 operator + (Vector3 a, Vector3 b) => new Vector3 (a.x + b.x, a.y + b.y, a.z + b.z);
	public static Vector3 operator - (Vector3 a, Vector3 b) => a + b * -1;
	public static Vector3 operator * (Vector3 a, float d) => new Vector3 (a.x * d, a.y * d, a.z * d);
	public static Vector3 operator / (Vector3 a, float d) => a * (1 / d);
	public override string ToString () => $"({x:F1}, {y:F1}, {z:F1})";
}

public struct Quaternion {
	public float x, y, z, w;
	public Quaternion (float x, float y, float z, float w) { this.x = x; this.y = y; this.z = z; this.w = w; }
	public static Quaternion identity => new Quaternion (0, 0, 0, 1);
	public static Quaternion operator * (Quaternion a, Quaternion b) => new Quaternion (
		a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
		a.w * b.y - a.x * b.z + a.y * b.w + a.z * b.x,
		a.w * b.z + a.x * b.y - a.y * b.x + a.z * b.w,
		a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);
	public static Vector3 operator * (Quaternion q, Vector3 v) {
		var u = new Vector3 (q.x, q.y, q.z);
		var t = Vector3.Cross (u, v) * 2;
		return v + t * q.w + Vector3.Cross (u, t);
	}
	public static Quaternion Inverse (Quaternion q) => new Quaternion (-q.x, -q.y, -q.z, q.w);
	static Quaternion AngleAxis (float degrees, Vector3 axis) {
		double half = degrees * Math.PI / 360;
		var v = axis * (float) Math.Sin (half);
		return new Quaternion (v.x, v.y, v.z, (float) Math.Cos (half));
	}
	// Degrees, turned about z, then x, then y.
	public static Quaternion Euler (float x, float y, float z) =>
		AngleAxis (y, new Vector3 (0, 1, 0)) * AngleAxis (x, new Vector3 (1, 0, 0)) * AngleAxis (z, Vector3.forward);
	// Looks along forward with the world's up kept up; a zero vector gives identity.
	public static Quaternion LookRotation (Vector3 forward) {
		float length = forward.magnitude;
		if (length == 0)
			return identity;
		return Euler ((float) (-Math.Asin (forward.y / length) * 180 / Math.PI), (float) (Math.Atan2 (forward.x, forward.z) * 180 / Math.PI), 0);
	}
	public static Quaternion Slerp (Quaternion a, Quaternion b, float t) {
		t = Mathf.Clamp01 (t);
		float dot = a.x * b.x + a.y * b.y + a.z * b.z + a.w * b.w, sign = dot < 0 ? -1 : 1;
		double angle = Math.Acos (Math.Min (dot * sign, 1)), sin = Math.Sin (angle);
		float ka = sin < 1e-5 ? 1 - t : (float) (Math.Sin ((1 - t) * angle) / sin);
		float kb = (sin < 1e-5 ? t : (float) (Math.Sin (t * angle) / sin)) * sign;
		return new Quaternion (ka * a.x + kb * b.x, ka * a.y + kb * b.y, ka * a.z + kb * b.z, ka * a.w + kb * b.w);
	}
}

public static class Mathf {
	public static float Clamp01 (float value) => value < 0 ? 0 : value > 1 ? 1 : value;
}

// The frame's step is fixed, as with a steady 50 frames a second.
public static class Time {
	public static float deltaTime => 0.02f;
}

public struct Color {
	/// <summary>
	/// magenta, green and cyan are all the same empty value here, unlike Unity, where each holds
	/// its own colour.
	/// </summary>
	public static Color magenta, green, cyan;
}

public struct Ray {
	public Vector3 origin, direction;
	/// <summary>
	/// A zero direction gives NaN components here, where Unity normalizes it to zero.
	/// </summary>
	public Ray (Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction / direction.magnitude; }
}

public struct RaycastHit {
	public Collider collider;
	public float distance;
	public Transform transform => collider.transform;
}

public static class Physics {
	public static bool Raycast (Ray ray, out RaycastHit hitInfo) => Raycast (ray.origin, ray.direction, out hitInfo, float.PositiveInfinity);
	// The nearest active collider whose sphere the ray enters within maxDistance; none from inside.
	public static bool Raycast (Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance) {
		hitInfo = new RaycastHit { distance = maxDistance };
		var ray = new Ray (origin, direction);
		foreach (var collider in Player.objects.Where (g => g.activeInHierarchy).Select (g => g.GetComponent<Collider> ()).Where (c => c != null)) {
			var toOrigin = origin - collider.transform.position;
			float b = Vector3.Dot (toOrigin, ray.direction);
			float discriminant = b * b - Vector3.Dot (toOrigin, toOrigin) + collider.radius * collider.radius;
			float distance = -b - (float) Math.Sqrt (discriminant);
			if (discriminant >= 0 && distance >= 0 && distance <= hitInfo.distance)
				hitInfo = new RaycastHit { collider = collider, distance = distance };
		}
		return hitInfo.collider != null;
	}
}

public enum KeyCode { None, Escape }
public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

public struct Touch {
	public Vector3 position;
	public TouchPhase phase;
	public int fingerId;
}

/// <summary>
/// One pointer, driven by the example, seen as mouse button 0 and, on a phone, also as touch 0;
/// and the key pressed this frame.
/// </summary>
public static class Input {
	public static Vector3 mousePosition;
	static bool down, held, up, moved;
	static KeyCode key;
	/// <summary>
	/// The button number is ignored, so every button reads as the one pointer; in Unity each button
	/// has its own state.
	/// </summary>
	public static bool GetMouseButtonDown (int button) => down;
	public static bool GetMouseButton (int button) => held;
	public static bool GetMouseButtonUp (int button) => up;
	/// <summary>
	/// Only one key a frame is kept, where Unity reports each key pressed that frame.
	/// </summary>
	public static bool GetKeyDown (KeyCode code) => key == code;
	public static int touchCount => (held || up) && (Application.platform == RuntimePlatform.IPhonePlayer || Application.platform == RuntimePlatform.Android) ? 1 : 0;
	/// <summary>
	/// The index is ignored and always gives the pointer, where Unity throws for an index past
	/// touchCount.
	/// </summary>
	public static Touch GetTouch (int index) => new Touch {
		position = mousePosition,
		phase = down ? TouchPhase.Began : up ? TouchPhase.Ended : moved ? TouchPhase.Moved : TouchPhase.Stationary
	};
	public static void Press (Vector3 position) { mousePosition = position; down = held = true; }
	public static void Move (float dx, float dy) { mousePosition += new Vector3 (dx, dy, 0); moved = true; }
	public static void Release () { up = held; held = false; }
	public static void Key (KeyCode code) => key = code;
	internal static void EndFrame () { down = up = moved = false; key = KeyCode.None; }
	internal static void Reset () { EndFrame (); held = false; mousePosition = Vector3.zero; }
}

public enum RuntimePlatform { WindowsPlayer, IPhonePlayer, Android }

public static class Application {
	public static RuntimePlatform platform;
	// The level asked for is printed; the example ends the run there.
	public static void LoadLevel (string name) {
		Console.WriteLine ("Application.LoadLevel: " + name);
		Player.running = false;
	}
	public static void OpenURL (string url) => Console.WriteLine ("Application.OpenURL: " + url);
	public static void Quit () {
		foreach (var g in Player.objects.ToList ())
			g.SendMessage ("OnApplicationQuit");
		Console.WriteLine ("Application.Quit");
		Player.running = false;
	}
}

/// <summary>
/// Kept in a file in the working folder, read back on the next run.
/// </summary>
public static class PlayerPrefs {
	const string file = "PlayerPrefs.txt";
	static readonly Dictionary<string, int> prefs = File.Exists (file)
		? File.ReadAllLines (file).Select (l => l.Split ('=')).ToDictionary (p => p [0], p => int.Parse (p [1]))
		: new Dictionary<string, int> ();
	public static int GetInt (string key) => prefs.TryGetValue (key, out int value) ? value : 0;
	public static void SetInt (string key, int value) => prefs [key] = value;
	public static void Save () => File.WriteAllLines (file, prefs.Select (p => p.Key + "=" + p.Value));
	public static void DeleteAll () => prefs.Clear ();
}

// The log prints; the lines are not drawn, as the renderer is not rebuilt.
public static class Debug {
	public static void Log (object message) => Console.WriteLine (message);
	public static void DrawLine (Vector3 start, Vector3 end, Color color) { }
	public static void DrawRay (Vector3 start, Vector3 direction, Color color) { }
}
