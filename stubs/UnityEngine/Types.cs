// Stands in for the Unity engine (UnityEngine): the value types, components and services that the
// game's scripts call, each doing the plain work and no more.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
	public record struct Vector2(float x, float y)
	{
		public static implicit operator Vector3(Vector2 v) { return new Vector3(v.x, v.y, 0); }
		public static implicit operator Vector2(Vector3 v) { return new Vector2(v.x, v.y); }
	}

	public record struct Vector3(float x, float y, float z)
	{
		public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator *(Vector3 a, float d) { return new Vector3(a.x * d, a.y * d, a.z * d); }
	}

	public record struct Rect(float x, float y, float width, float height);

	public record struct Bounds(Vector3 center, Vector3 size);

	public struct Matrix4x4
	{
		private float[] values;

		public float this[int row, int column]
		{
			get { return values == null ? 0 : values[row * 4 + column]; }
			set { (values ??= new float[16])[row * 4 + column] = value; }
		}
	}

	public struct Touch
	{
		public Vector2 position;
	}

	public enum KeyCode { Escape, Home }

	/// <summary>Fed by the host before each frame; a key is up for one frame.</summary>
	public static class Input
	{
		public static Touch[] touches = new Touch[0];
		public static readonly HashSet<KeyCode> keysUp = new HashSet<KeyCode>();
		public static int touchCount { get { return touches.Length; } }
		public static bool GetKeyUp(KeyCode key) { return keysUp.Contains(key); }
	}

	public static class Screen
	{
		public static int width = 480, height = 800;
	}

	public static class Time
	{
		public static float timeScale = 1, deltaTime, time;
	}

	public static class Application
	{
		/// <summary>At the end of the frame the scene is replaced.</summary>
		public static void LoadLevel(int index) { Engine.pendingScene = index; }
		public static void Quit() { Debug.Log("[Application] quit"); Engine.quit = true; }
	}

	public static class Random
	{
		/// <summary>
		/// Seeded with 1, and reseeded the same way by Engine.start, so every run draws the same
		/// numbers; Unity seeds its generator differently on each launch.
		/// </summary>
		internal static System.Random generator = new System.Random(1);
		public static int Range(int min, int max) { return generator.Next(min, max); }
	}

	public static class Debug
	{
		public static void Log(object message) { Console.WriteLine(message); }
	}

	/// <summary>A "key TAB value" line each, in the file that PLAYERPREFS_FILE names, else playerprefs.txt.</summary>
	public static class PlayerPrefs
	{
		private static Dictionary<string, string> values = new Dictionary<string, string>();
		private static string path { get { return Environment.GetEnvironmentVariable("PLAYERPREFS_FILE") ?? "playerprefs.txt"; } }

		internal static void load()
		{
			values = File.Exists(path) ? File.ReadLines(path).Select(l => l.Split('\t', 2)).ToDictionary(p => p[0], p => p[1]) : new Dictionary<string, string>();
		}

		public static string GetString(string key) { return values.TryGetValue(key, out var value) ? value : ""; }

		public static void SetString(string key, string value)
		{
			values[key] = value;
			// Each set rewrites the whole file at once, whereas Unity keeps changes in memory
			// until PlayerPrefs.Save or a normal quit.
			File.WriteAllLines(path, values.Select(p => p.Key + "\t" + p.Value));
		}

		public static int GetInt(string key, int defaultValue) { return values.TryGetValue(key, out var value) ? int.Parse(value) : defaultValue; }
		public static void SetInt(string key, int value) { SetString(key, value.ToString()); }
	}

	public class WaitForSeconds
	{
		internal readonly float until;
		public WaitForSeconds(float seconds) { until = Time.time + seconds; }
	}

	/// <summary>Orthographic; Camera.main is the first enabled camera of an active object.</summary>
	public class Camera : Behaviour
	{
		public Matrix4x4 projectionMatrix;
		public Rect rect = new Rect(0, 0, 1, 1);
		public float orthographicSize = 5;

		/// <summary>
		/// Unity's Camera.main is instead the first enabled camera tagged MainCamera.
		/// </summary>
		public static Camera main { get { return Engine.objects.Where(o => o.activeInHierarchy).Select(o => o.GetComponent<Camera>()).FirstOrDefault(c => c != null && c.enabled); } }

		public Vector3 WorldToScreenPoint(Vector3 position)
		{
			float width = Screen.width * rect.width, height = Screen.height * rect.height;
			Vector3 eye = transform.position;
			return new Vector3(Screen.width * rect.x + width * (0.5f + (position.x - eye.x) * height / (2 * orthographicSize * width)),
				Screen.height * rect.y + height * (0.5f + (position.y - eye.y) / (2 * orthographicSize)), position.z - eye.z);
		}
	}

	public class AudioClip : Object { }

	/// <summary>Prints each clip that starts playing.</summary>
	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public bool playOnAwake = true, loop;
		public bool isPlaying { get; private set; }

		public void Play()
		{
			isPlaying = true;
			Debug.Log("[AudioSource] " + gameObject.name + " plays " + clip?.name);
		}

		public void PlayOneShot(AudioClip clip) { Debug.Log("[AudioSource] " + gameObject.name + " plays " + clip?.name + " once"); }
		public void Stop() { isPlaying = false; }
	}

	/// <summary>A blank placeholder with a size.</summary>
	public class Sprite : Object
	{
		public Vector2 size;
	}

	public class SpriteRenderer : Behaviour
	{
		public Sprite sprite;
		public Bounds bounds { get { return new Bounds(transform.position, new Vector3(sprite.size.x * transform.localScale.x, sprite.size.y * transform.localScale.y, 0)); } }
	}

	public class Animation : Behaviour
	{
		/// <summary>
		/// Does nothing, whereas Unity's Animation.Play starts the named clip.
		/// </summary>
		public void Play(string animation) { }
	}

	/// <summary>A box of this size around the object's position.</summary>
	public class Collider2D : Behaviour
	{
		public Vector2 size = new Vector2(1, 1);

		internal bool overlaps(Collider2D other)
		{
			Vector3 a = transform.position, b = other.transform.position;
			return Math.Abs(a.x - b.x) * 2 < size.x + other.size.x && Math.Abs(a.y - b.y) * 2 < size.y + other.size.y;
		}
	}

	public class Rigidbody2D : Component { }

	public static class TouchScreenKeyboard
	{
		public static void Open(string text) { Debug.Log("[TouchScreenKeyboard] open"); }
	}

	public class RequireComponent : Attribute
	{
		/// <summary>
		/// The type is ignored here; in Unity this attribute makes AddComponent add the required
		/// component too.
		/// </summary>
		public RequireComponent(Type type) { }
	}

	public class ExecuteInEditMode : Attribute { }

	public class AddComponentMenu : Attribute
	{
		public AddComponentMenu(string menuName) { }
	}
}
