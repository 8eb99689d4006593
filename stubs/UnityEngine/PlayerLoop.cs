// Stand-in for the Unity engine's player loop, Time and Input: the host drives it one frame at a
// time (Awake, Start, Update, due invokes, due destroys). Not Unity.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class PlayerLoop
	{
		internal class Call
		{
			public MonoBehaviour target;
			public string method;
			public double due;
			public float repeat;
		}

		internal static readonly List<Call> invokes = new List<Call> ();
		internal static readonly List<(Object obj, double due)> destroys = new List<(Object, double)> ();

		/// <summary>
		/// Clears every object, timer and saved value, as a fresh start of the game would.
		/// </summary>
		public static void Reset ()
		{
			foreach (GameObject go in GameObject.all.ToArray ()) {
				go.DestroyNow ();
			}
			invokes.Clear ();
			destroys.Clear ();
			Input.down.Clear ();
			PlayerPrefs.DeleteAll ();
			Time.clock = 0;
			Time.timeScale = 1;
			AudioListener.volume = 1;
			Physics.aim = null;
			Application.quitting = false;
		}

		public static void Frame (float seconds)
		{
			Time.deltaTime = seconds * Time.timeScale;
			Time.clock += Time.deltaTime;
			Pass (mb => !mb.awoken, mb => mb.awoken = true, "Awake");
			Pass (mb => mb.awoken && mb.enabled && !mb.started, mb => mb.started = true, "Start");
			Pass (mb => mb.started && mb.enabled, mb => { }, "Update");
			foreach (Call call in invokes.Where (c => c.due <= Time.clock).OrderBy (c => c.due).ToList ()) {
				if (call.repeat > 0) {
					call.due += call.repeat;
				} else {
					invokes.Remove (call);
				}
				if (call.target) {
					Send (call.target, call.method);
				}
			}
			invokes.RemoveAll (c => !c.target);
			foreach (var pending in destroys.Where (d => d.due <= Time.clock).ToList ()) {
				destroys.Remove (pending);
				if (pending.obj) {
					pending.obj.DestroyNow ();
				}
			}
			Input.down.Clear ();
		}

		static void Pass (Func<MonoBehaviour, bool> due, Action<MonoBehaviour> mark, string method)
		{
			foreach (MonoBehaviour mb in GameObject.all.SelectMany (go => go.components.OfType<MonoBehaviour> ()).ToArray ()) {
				if (mb && mb.gameObject.activeInHierarchy && due (mb)) {
					mark (mb);
					Send (mb, method);
				}
			}
		}

		/// <summary>
		/// Calls a method by name, private ones too; like Unity, an exception is logged and play goes on.
		/// </summary>
		internal static void Send (object target, string method)
		{
			MethodInfo info = target.GetType ().GetMethod (method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if (info == null) {
				return;
			}
			try {
				info.Invoke (target, null);
			} catch (TargetInvocationException e) {
				Debug.Log (e.InnerException);
			}
		}
	}

	public static class Time
	{
		public static float deltaTime;
		public static float timeScale = 1;
		internal static double clock;
	}

	public enum KeyCode
	{
		Escape,
		Q,
	}

	public static class Input
	{
		internal static readonly HashSet<KeyCode> down = new HashSet<KeyCode> ();

		public static bool GetKeyDown (KeyCode key)
		{
			return down.Contains (key);
		}

		/// <summary>
		/// For the host: the key counts as pressed in the next frame.
		/// </summary>
		public static void Press (KeyCode key)
		{
			down.Add (key);
		}
	}
}
