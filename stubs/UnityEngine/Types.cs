// Stand-in for the Unity engine's plain types and services that the game's scripts use: maths,
// time, PlayerPrefs, Application, input, audio and the parts that nothing here simulates
// (renderers, colliders, rigidbodies). Only the members that are called.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace UnityEngine
{
	public struct Vector2
	{
		public float x, y;

		public Vector2(float x, float y)
		{
			this.x = x;
			this.y = y;
		}

		public static implicit operator Vector3(Vector2 v)
		{
			return new Vector3(v.x, v.y, 0);
		}
	}

	public struct Vector3
	{
		public float x, y, z;

		public Vector3(float x, float y, float z)
		{
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public static Vector3 zero { get { return new Vector3(0, 0, 0); } }

		public float magnitude { get { return (float)Math.Sqrt(x * x + y * y + z * z); } }

		public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }

		public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }

		public static Vector3 operator *(Vector3 a, float d) { return new Vector3(a.x * d, a.y * d, a.z * d); }

		public override string ToString()
		{
			return string.Format(CultureInfo.InvariantCulture, "({0:F1}, {1:F1}, {2:F1})", x, y, z);
		}
	}

	/// <summary>Not clamped.</summary>
	public struct Color
	{
		public float r, g, b, a;

		public Color(float r, float g, float b, float a)
		{
			this.r = r;
			this.g = g;
			this.b = b;
			this.a = a;
		}

		public static Color green { get { return new Color(0, 1, 0, 1); } }

		public static Color blue { get { return new Color(0, 0, 1, 1); } }
	}

	public static class Mathf
	{
		public static float Round(float f)
		{
			return (float)Math.Round(f);
		}
	}

	public static class Random
	{
		static readonly System.Random random = new System.Random();

		/// <summary>The maximum is excluded.</summary>
		public static int Range(int min, int max)
		{
			return random.Next(min, max);
		}
	}

	public static class Time
	{
		public static float timeScale = 1;

		/// <summary>The frame's seconds times timeScale.</summary>
		public static float deltaTime { get; internal set; }
	}

	public class WaitForSeconds
	{
		internal float seconds;

		public WaitForSeconds(float seconds)
		{
			this.seconds = seconds;
		}
	}

	public static class Debug
	{
		public static void Log(object message)
		{
			Console.WriteLine(message);
		}
	}

	public class HideInInspector : Attribute
	{
	}

	/// <summary>In memory; the host may load them from a file, which Save writes back.</summary>
	public static class PlayerPrefs
	{
		static Dictionary<string, object> prefs = new Dictionary<string, object>();
		static string file;

		public static int GetInt(string key, int defaultValue = 0)
		{
			return prefs.TryGetValue(key, out object v) && v is int i ? i : defaultValue;
		}

		public static float GetFloat(string key, float defaultValue = 0)
		{
			return prefs.TryGetValue(key, out object v) && v is float f ? f : defaultValue;
		}

		public static string GetString(string key, string defaultValue = "")
		{
			return prefs.TryGetValue(key, out object v) && v is string s ? s : defaultValue;
		}

		public static void SetInt(string key, int value) { prefs[key] = value; }

		public static void SetFloat(string key, float value) { prefs[key] = value; }

		public static void SetString(string key, string value) { prefs[key] = value; }

		public static bool HasKey(string key)
		{
			return prefs.ContainsKey(key);
		}

		public static void DeleteAll()
		{
			prefs.Clear();
		}

		/// <summary>
		/// Writes only after Load has set a file; with none, nothing persists. Unity's Save writes
		/// to the platform's own store.
		/// </summary>
		public static void Save()
		{
			if (file != null)
				File.WriteAllLines(file, prefs.Select(p => p.Key + "\t" + p.Value.GetType().Name + "\t" + Convert.ToString(p.Value, CultureInfo.InvariantCulture)));
		}

		/// <summary>The host's: reads the file that Save writes to, if there is one.</summary>
		public static void Load(string path)
		{
			file = path;
			if (!File.Exists(path))
				return;
			foreach (string[] p in File.ReadAllLines(path).Select(l => l.Split('\t', 3)).Where(p => p.Length == 3))
				prefs[p[0]] = Convert.ChangeType(p[2], Type.GetType("System." + p[1]), CultureInfo.InvariantCulture);
		}
	}

	public static class Application
	{
		/// <summary>Set by the host from its settings.</summary>
		public static string identifier { get; set; } = "";

		public static int loadedLevel { get { return Engine.SceneIndex; } }

		public static void LoadLevel(string name)
		{
			Engine.RequestLoad(name);
		}

		public static void LoadLevel(int index)
		{
			Engine.RequestLoad(index);
		}

		/// <summary>Asks the host to end.</summary>
		public static void Quit()
		{
			Engine.QuitRequested = true;
		}

		/// <summary>
		/// Only logs the address; unlike Unity, nothing is opened.
		/// </summary>
		public static void OpenURL(string url)
		{
			Debug.Log("[open url] " + url);
		}
	}

	public static class Screen
	{
		public static int sleepTimeout;
	}

	public static class SleepTimeout
	{
		public const int NeverSleep = -1;
	}

	public static class Resources
	{
		/// <summary>Nothing to free here.</summary>
		public static void UnloadUnusedAssets()
		{
		}
	}

	/// <summary>Answers what the host last fed in.</summary>
	public static class Input
	{
		static Dictionary<string, float> axes = new Dictionary<string, float>();
		static Touch[] touches = new Touch[0];

		public static float GetAxis(string axisName)
		{
			return axes.TryGetValue(axisName, out float v) ? v : 0;
		}

		public static int touchCount { get { return touches.Length; } }

		public static Touch GetTouch(int index)
		{
			return touches[index];
		}

		/// <summary>The host's: holds an axis at a value.</summary>
		public static void SetAxis(string axisName, float value)
		{
			axes[axisName] = value;
		}

		/// <summary>The host's: a one-finger drag during the next frame.</summary>
		public static void Drag(float dx)
		{
			touches = new[] { new Touch { phase = TouchPhase.Moved, deltaPosition = new Vector2(dx, 0) } };
		}

		internal static void EndFrame()
		{
			touches = new Touch[0];
		}

		internal static void Clear()
		{
			axes.Clear();
			EndFrame();
		}
	}

	public struct Touch
	{
		public TouchPhase phase;
		public Vector2 deltaPosition;
	}

	public enum TouchPhase
	{
		Moved
	}

	public class AudioClip : Object
	{
	}

	/// <summary>Prints a line for each clip it starts, and when it stops.</summary>
	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public bool loop;

		public bool isPlaying { get; private set; }

		public void Play()
		{
			isPlaying = true;
			Debug.Log("[sound] " + clip);
		}

		public void Stop()
		{
			isPlaying = false;
			Debug.Log("[sound] stop");
		}

		public void PlayOneShot(AudioClip clip)
		{
			Debug.Log("[sound] " + clip + " once");
		}
	}

	public static class AudioListener
	{
		public static float volume = 1;
		public static bool pause;
	}

	public class Animator : Behaviour
	{
		/// <summary>
		/// Empty, so the trigger is dropped, whereas Unity's Animator sets it for its state
		/// machine.
		/// </summary>
		public void SetTrigger(string name)
		{
		}
	}

	public class Texture : Object
	{
	}

	public class Sprite : Object
	{
	}

	public class Material : Object
	{
		public Texture mainTexture;
	}

	public class MeshRenderer : Component
	{
		public Material material;
	}

	public class Collider : Component
	{
	}

	public class Collision
	{
		public GameObject gameObject;

		public Collision(GameObject other)
		{
			gameObject = other;
		}
	}

	/// <summary>
	/// Nothing moves the object by velocity or angularVelocity; they are plain stored fields,
	/// unlike Unity's physics, which integrates them every step.
	/// </summary>
	public class Rigidbody : Component
	{
		public Vector3 velocity;
		public Vector3 angularVelocity;
	}

	public class CharacterController : Component
	{
		/// <summary>
		/// Moves by the full motion with no collision or slope checks, unlike Unity's
		/// CharacterController, which stops at colliders.
		/// </summary>
		public void Move(Vector3 motion)
		{
			transform.position = transform.position + motion;
		}
	}
}
