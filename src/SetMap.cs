/*
 * When the map loads, this activates the level object picked on the mission screen, counts down
 * its time limit, and calls LevelManager.Check when time runs out.
 */
using UnityEngine;

public class SetMap : MonoBehaviour {

	public GameObject[] levels;

	void Start () {
		// -1 marks the timer as unset, so Update does not count down until SetMapObjs has run.
		LevelManager.Instance.timerGame = -1;
		Invoke ("SetMapObjs", 0.01f);
	}

	void SetMapObjs () {
		for (int i = 0; i < levels.Length; i++) {
			levels [i].SetActive (false);
		}
		levels [MissionsManager.Instance.levelNum - 1].SetActive (true);
		LevelManager.Instance.timerGame = MissionsManager.Instance.gameTime;
	}
		
	void Update () {
		if (LevelManager.Instance.timerGame != -1 && LevelManager.Instance.timerGame > 0) {
			LevelManager.Instance.timerGame -= Time.deltaTime;
			// Check fires once: after the timer drops below zero, the > 0 test stops all further
			// countdown.
			if (LevelManager.Instance.timerGame < 0) {
				LevelManager.Instance.Check ();
			}
		}
	}

}
