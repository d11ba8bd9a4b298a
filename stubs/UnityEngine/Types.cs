// Stand-in for the Unity engine (not Unity itself): values, input, platform, physics, sound and UI,
// with only the members that the game's scripts and the console host call.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public struct Vector2
	{
		public float x, y;

		public Vector2 (float x, float y) { this.x = x; this.y = y; }

		public static implicit operator Vector3 (Vector2 v) => new Vector3 (v.x, v.y, 0);
		public static implicit operator Vector2 (Vector3 v) => new Vector2 (v.x, v.y);
	}

	public struct Vector3
	{
		public float x, y, z;

		public Vector3 (float x, float y, float z) { this.x = x; this.y = y; this.z = z; }

		public static Vector3 up => new Vector3 (0, 1, 0);
		public static Vector3 operator * (Vector3 v, float d) => new Vector3 (v.x * d, v.y * d, v.z * d);
		public static Vector3 operator + (Vector3 a, Vector3 b) => new Vector3 (a.x + b.x, a.y + b.y, a.z + b.z);
	}

	public struct Quaternion
	{
		public static Quaternion identity => new Quaternion ();
	}

	public static class Time
	{
		public static float deltaTime, time;
	}

	public class WaitForSeconds
	{
		internal float until;

		public WaitForSeconds (float seconds) { until = Time.time + seconds; }
	}

	public static class Mathf
	{
		public static int Max (int a, int b) => System.Math.Max (a, b);
	}

	public static class Random
	{
		static System.Random generator = new System.Random ();

		public static int Range (int min, int max) => generator.Next (min, max);
		public static float Range (float min, float max) => min + (float)generator.NextDouble () * (max - min);
	}

	public static class Screen
	{
		/// <summary>
		/// Fixed at 1920 by 1080 here, whereas Unity reports the actual screen or window size.
		/// </summary>
		public static int width = 1920, height = 1080;
	}

	public class Camera : Behaviour
	{
		public float orthographicSize = 5;

		/// <summary>
		/// Here this is the first camera in the scene, whereas Unity returns the first enabled
		/// camera tagged MainCamera.
		/// </summary>
		public static Camera main => Engine.scene.Select (g => g.GetComponent<Camera> ()).FirstOrDefault (c => c != null);

		// Orthographic, with the camera at the origin
		public Vector3 ScreenToWorldPoint (Vector3 p)
		{
			float half = Screen.height / 2f;
			return new Vector3 ((p.x - Screen.width / 2f) / half * orthographicSize, (p.y - half) / half * orthographicSize, 0);
		}
	}

	public enum TouchPhase { Began }

	public struct Touch
	{
		public Vector2 position;
		public TouchPhase phase;
	}

	// The host sets these for one frame
	public static class Input
	{
		public static Touch[] touches = new Touch[0];
		public static Vector3 mousePosition;
		public static bool mouseButtonDown;

		public static int touchCount => touches.Length;
		public static Touch GetTouch (int index) => touches[index];
		public static bool GetMouseButtonDown (int button) => button == 0 && mouseButtonDown;
	}

	public enum RuntimePlatform { WindowsEditor, Android, IPhonePlayer }

	public static class Application
	{
		public static RuntimePlatform platform;
		public static string persistentDataPath;
		public static string loadedLevelName;

		public static void LoadLevel (string name) { loadedLevelName = name; }
	}

	public class Collider2D : Behaviour { }

	public class PolygonCollider2D : Collider2D { }

	public static class Physics2D
	{
		/// <summary>
		/// Any collider whose object lies within 1 unit of the point counts as hit, whatever its
		/// shape, unlike Unity, which tests the point against the collider's own outline.
		/// </summary>
		const float Radius = 1.0f;

		// The first enabled collider of a live object within Radius of the point
		public static Collider2D OverlapPoint (Vector2 point)
		{
			foreach (Collider2D c in Engine.scene.SelectMany (g => g.components.OfType<Collider2D> ()))
			{
				float dx = c.transform.position.x - point.x, dy = c.transform.position.y - point.y;
				if (c.enabled && dx * dx + dy * dy <= Radius * Radius)
					return c;
			}
			return null;
		}
	}

	public static class Handheld
	{
		public static int vibrations;

		public static void Vibrate () { vibrations++; }
	}

	public static class Debug
	{
		public static void Log (object message) { System.Console.WriteLine (message); }
	}

	public class AudioClip : Object { }

	public class Sprite : Object { }

	public static class AudioListener
	{
		public static float volume = 1;
	}

	public class AudioSource : Behaviour
	{
		public float volume = 1;
		public bool ignoreListenerVolume;
		public AudioClip clip;
		public List<AudioClip> played { get; } = new List<AudioClip> ();

		public void Play () { played.Add (clip); }
		public void PlayOneShot (AudioClip oneShot) { played.Add (oneShot); }
	}

	public class Animator : Behaviour
	{
		Dictionary<string, int> values = new Dictionary<string, int> ();

		public void SetInteger (string name, int value) { values[name] = value; }
	}
}

namespace UnityEngine.UI
{
	public class Text : Behaviour
	{
		public string text = "";
	}

	public class Slider : Behaviour
	{
		public float minValue, maxValue, value;
	}

	public class Image : Behaviour
	{
		public Sprite sprite;
	}
}

namespace AOT { }
