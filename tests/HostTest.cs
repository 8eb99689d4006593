using System;
using System.IO;
using UnityEngine;
using Xunit;

// The scripts share one engine, so no two tests run at once.
[assembly: CollectionBehavior (DisableTestParallelization = true)]

/// <summary>
/// Starts the host afresh for each test and keeps what the game prints.
/// </summary>
public abstract class HostTest {

	protected readonly StringWriter output = new StringWriter ();
	protected Host host;

	protected HostTest () {
		Console.SetOut (output);
		host = new Host ();
	}

	/// <summary>
	/// Saves the given progress during the splash, then waits for the menu.
	/// </summary>
	protected void ToMenu (params (string key, int value)[] prefs) {
		foreach (var pref in prefs) {
			PlayerPrefs.SetInt (pref.key, pref.value);
		}
		Run ("wait 5.5");
	}

	protected void Run (params string[] commands) {
		foreach (string command in commands) {
			host.Run (command);
		}
	}

	protected static GameManager.MainStates State {
		get { return GameManager.Instance.mainstate; }
	}
}
