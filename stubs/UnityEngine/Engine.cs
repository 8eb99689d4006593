// Stand-in for the Unity engine's services that the scripts call (PlayerPrefs, Application,
// Screen, Debug, Color, audio, Physics): only those members, with no device, renderer or sound
// card behind them. Not Unity.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	/// <summary>
	/// Saved values, kept in memory for one run of the host.
	/// </summary>
	public static class PlayerPrefs
	{
		static readonly Dictionary<string, int> ints = new Dictionary<string, int> ();

		public static int GetInt (string key, int defaultValue = 0)
		{
			return ints.TryGetValue (key, out int value) ? value : defaultValue;
		}

		public static void SetInt (string key, int value)
		{
			ints [key] = value;
		}

		public static void DeleteAll ()
		{
			ints.Clear ();
		}

		public static void Save ()
		{
		}
	}

	public static class Application
	{
		/// <summary>
		/// Set by the host: the scenes in build order, and what builds one of them.
		/// </summary>
		public static string[] levels = new string[0];
		public static Action<int> loader;
		public static bool quitting;

		public static int loadedLevel { get; private set; }
		public static string loadedLevelName { get { return levels [loadedLevel]; } }

		public static void LoadLevel (int index)
		{
			loadedLevel = index;
			loader (index);
		}

		public static void LoadLevel (string name)
		{
			LoadLevel (Array.IndexOf (levels, name));
		}

		public static void Quit ()
		{
			quitting = true;
		}

		public static void OpenURL (string url)
		{
			Console.WriteLine ("[open url] " + url);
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

	public static class Debug
	{
		public static void Log (object message)
		{
			Console.Error.WriteLine (message);
		}

		public static void Break ()
		{
		}
	}

	public record struct Color (float r, float g, float b, float a)
	{
		public static Color black { get { return new Color (0, 0, 0, 1); } }
		public static Color white { get { return new Color (1, 1, 1, 1); } }
	}

	public struct Vector3
	{
		public float x, y, z;

		public Vector3 (float x, float y, float z)
		{
			this.x = x;
			this.y = y;
			this.z = z;
		}
	}

	public class AudioClip : Object
	{
	}

	public static class AudioListener
	{
		public static float volume = 1;
	}

	/// <summary>
	/// A sound plays, with no end of its own, until it is paused.
	/// </summary>
	public class AudioSource : Behaviour
	{
		public bool mute;
		bool playing, paused;

		public bool isPlaying { get { return playing; } }

		public void Play ()
		{
			playing = true;
			paused = false;
		}

		public void Pause ()
		{
			paused = playing;
			playing = false;
		}

		public void UnPause ()
		{
			playing |= paused;
			paused = false;
		}
	}

	public struct RaycastHit
	{
		public Transform transform;
	}

	/// <summary>
	/// There is no geometry: every ray hits the active object that the host's aim names.
	/// </summary>
	public static class Physics
	{
		public static string aim;

		public static bool Raycast (Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance)
		{
			GameObject target = aim == null ? null : GameObject.Find (aim);
			hitInfo = new RaycastHit { transform = target ? target.transform : null };
			return target;
		}
	}
}
