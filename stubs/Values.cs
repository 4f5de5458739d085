// A stand-in for the Unity engine's value types and static services, not the engine. The host sets
// the screen, the touches and the mouse for each frame; PlayerPrefs are kept in memory.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public struct Vector2
	{
		public float x, y;
		public Vector2(float x, float y) { this.x = x; this.y = y; }
	}

	public struct Vector3
	{
		public float x, y, z;
		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		public static Vector3 zero { get { return new Vector3(0, 0, 0); } }
		public float magnitude { get { return (float) Math.Sqrt(x * x + y * y + z * z); } }
	}

	public struct Rect
	{
		public float x, y, width, height;
		public Rect(float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }
		public bool Contains(Vector2 point) { return point.x >= x && point.x < x + width && point.y >= y && point.y < y + height; }
		public override string ToString() { return $"{x:0.#},{y:0.#} {width:0.#}x{height:0.#}"; }
	}

	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }
	public enum KeyCode { UpArrow }
	public enum RigidbodyConstraints { FreezeRotationY = 32 }

	public struct Touch
	{
		public Vector2 position;
		public TouchPhase phase;
	}

	public class WaitForSeconds
	{
		public readonly float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public static class Mathf
	{
		public const float PI = (float) Math.PI;
		public static float Lerp(float a, float b, float t) { return a + (b - a) * Math.Clamp(t, 0, 1); }
		public static float Round(float f) { return (float) Math.Round(f); }
	}

	public static class Screen
	{
		public static int width = 800;
		public static int height = 480;
	}

	public static class Time
	{
		public static float deltaTime;
		public static float time;
		public static float timeScale = 1;
	}

	/// <summary>A touch screen with no keyboard: the host puts fingers in touches and holds the mouse for a frame.</summary>
	public static class Input
	{
		public static bool multiTouchEnabled;
		public static List<Touch> touches = new List<Touch>();
		public static Vector3 mousePosition;
		public static bool mouseHeld;
		static bool mouseWasHeld;

		public static int touchCount { get { return touches.Count; } }
		public static Touch GetTouch(int index) { return touches[index]; }
		public static bool GetMouseButton(int button) { return mouseHeld; }
		public static bool GetMouseButtonDown(int button) { return mouseHeld && !mouseWasHeld; }
		public static bool GetMouseButtonUp(int button) { return !mouseHeld && mouseWasHeld; }
		public static bool GetButton(string buttonName) { return false; }
		public static float GetAxis(string axisName) { return 0; }
		public static bool GetKey(KeyCode key) { return false; }

		/// <summary>A new finger is held still from the next frame on; a lifted one is gone; the mouse is let go.</summary>
		internal static void EndFrame()
		{
			touches.RemoveAll(t => t.phase == TouchPhase.Ended);
			for (int i = 0; i < touches.Count; i++) touches[i] = new Touch { position = touches[i].position, phase = TouchPhase.Stationary };
			mouseWasHeld = mouseHeld;
			mouseHeld = false;
		}
	}

	public static class Application
	{
		public static int loadedLevel;
		internal static int pendingLevel = -1;
		/// <summary>Takes effect at the end of the frame.</summary>
		public static void LoadLevel(int index) { pendingLevel = index; }
		/// <summary>Set by the host: how much of every level is streamed, 0 to 1.</summary>
		public static float streamProgress = 1;
		public static float GetStreamProgressForLevel(int levelIndex) { return streamProgress; }
	}

	public static class Resources
	{
		/// <summary>The art is not shipped: a blank placeholder named after the path.</summary>
		public static Object Load(string path) { return new Object { name = path }; }
	}

	public static class Debug
	{
		public static void Log(object message) { Console.WriteLine(message); }
	}

	public static class PlayerPrefs
	{
		static readonly Dictionary<string, int> values = new Dictionary<string, int>();
		public static int GetInt(string key, int defaultValue) { return values.TryGetValue(key, out var v) ? v : defaultValue; }
		public static void SetInt(string key, int value) { values[key] = value; }
		public static void Save() { }
	}
}
