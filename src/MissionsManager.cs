/*
 * Drives the mission-select screen: it pages through chapter panels, marks which of a chapter's
 * six level buttons are open, loads the chosen level's task, and advances progress when a level is
 * won. Saved progress lives in two PlayerPrefs keys: "chapter" holds the highest chapter reached,
 * and "locks" holds how many buttons are open in it. indexChp is only the chapter being viewed.
 * SetChapter redraws the screen and defers CheckLocks to place the button markers. ChapterButtons
 * and then StartTask begin a level, and SetMap reads the levelNum and gameTime set here.
 */
using UnityEngine;
using UnityEngine.UI;

public class MissionsManager : MonoBehaviour {

	static MissionsManager instance;
	public static MissionsManager Instance{
		get{return instance;}
	}

	/// <summary>
	/// indexChp is the 0-based chapter on screen; indexLockBtn is the open-button count read from
	/// "locks".
	/// </summary>
	public int indexChp,indexLockBtn;
	public float gameTime;
	public GameObject[] chaptersObjs;
	public GameObject startTaskObj,nextBtnObj,prevBtnObj,chpLockedObj;
	public Text ChapterLockedText;
	public GameObject[] btnLockedObjs,btnLockedObjs2,btnLockedObjs3,btnDoneObjs;
	public Text mainTaskText,secTaskText,sec2TaskText;
	public GameObject missionCompleteFailedTaskPanel;
	public Text mainTaskTextMissionFailed_Complete,secTaskTextMissionFailed_Complete,sec2TaskTextMissionFailed_Complete;
	public GameObject[] ticks,cross;
	public int levelNum;

	void Awake(){
		instance = this;
	}

	void Start () {
		// Opens on the highest chapter reached, clamped so that a saved value past the last panel
		// cannot index beyond chaptersObjs.
		indexChp = PlayerPrefs.GetInt ("chapter",0);
		if (indexChp >= chaptersObjs.Length) {
			indexChp = chaptersObjs.Length-1;
		}
		indexLockBtn = PlayerPrefs.GetInt ("locks", 1);
		startTaskObj.SetActive (false);
		SetChapter ();
	}

	void Update(){
		// This runs every frame while either end state holds, so LevelManager.Check is called once
		// per frame for that whole time.
		if (GameManager.Instance.mainstate == GameManager.MainStates.LEVELFAILED || GameManager.Instance.mainstate == GameManager.MainStates.LEVELCOMPLETE) {
			missionCompleteFailedTaskPanel.SetActive (true);
			mainTaskTextMissionFailed_Complete.text = mainTaskText.text;
			LevelManager.Instance.Check ();
		} else {
			missionCompleteFailedTaskPanel.SetActive (false);
		}
	}

	public void LevelComplete(){
		// Progress moves only when the played level is the furthest one open and the viewed
		// chapter is not behind the saved one. Replaying an earlier level saves nothing.
		if (levelNum >= indexLockBtn && indexChp >= PlayerPrefs.GetInt("chapter",0)) {
			indexLockBtn++;
			// Winning the sixth level wraps the count to 1 in the next chapter. With three
			// chapters, winning level 6 in chapter 0 gives indexChp 1, "chapter" 1 and "locks" 1.
			// In the last chapter the count stays at 6.
			if (indexLockBtn > 6) {
				indexLockBtn = 1;
				if (indexChp < chaptersObjs.Length-1) {
					indexChp++;
				} else {
					indexLockBtn = 6;
				}
				if (indexChp > PlayerPrefs.GetInt ("chapter",0) && indexChp < chaptersObjs.Length) {
					PlayerPrefs.SetInt ("chapter", indexChp);
				}
			}
			PlayerPrefs.SetInt ("locks",indexLockBtn);
		} else {
			// A sixth level won off the progress path still moves the viewed chapter forward, but
			// nothing is saved.
			if (levelNum >= 6) {
				indexChp++;
			}
		}
	}

	public void StartTask(){
		AdsManager.Instance.ShowInterstitial();
		startTaskObj.SetActive (false);
		GameManager.Instance.mainstate = GameManager.MainStates.WEAPONS;
		LevelManager.Instance.Reset ();
	}

	void CheckLocks(){
		// For a chapter beyond saved progress, this hides the first marker set and stops.
		if (indexChp > PlayerPrefs.GetInt ("chapter",0)) {
			for(int i=0; i<btnLockedObjs.Length; i++){
				btnLockedObjs [i].SetActive (false);
				btnDoneObjs [i].SetActive (false);
			}
			return;
		}
		if (indexChp == PlayerPrefs.GetInt ("chapter",0)) {
			// The loop bound is btnLockedObjs.Length for all three marker arrays, so
			// btnLockedObjs2 and btnLockedObjs3 must be at least as long. Chapters past 2 get no
			// markers here.
			for(int i=0; i<btnLockedObjs.Length; i++){
				if (indexChp == 0) {
					// Buttons whose index is below the count get their marker: with "locks" at 3,
					// buttons 0, 1 and 2.
					if (indexLockBtn > i) {
						btnLockedObjs [i].SetActive (true);
					} else {
						btnLockedObjs [i].SetActive (false);
					}
				}else if (indexChp == 1) {
					if (indexLockBtn > i) {
						btnLockedObjs2 [i].SetActive (true);
					} else {
						btnLockedObjs2 [i].SetActive (false);
					}
				}else if (indexChp == 2) {
					if (indexLockBtn > i) {
						btnLockedObjs3 [i].SetActive (true);
					} else {
						btnLockedObjs3 [i].SetActive (false);
					}
				}
			}
			// Hides the done marker of the furthest open button, at index count minus one.
			btnDoneObjs [indexLockBtn-1].SetActive (false);
			return;
		}
		// Reached only for a chapter below the saved one, where every marker in the first set is
		// shown.
		for(int i=0; i<btnLockedObjs.Length; i++){
			Debug.Log ("LAST ELSE");
			btnLockedObjs [i].SetActive (true);
		}
	}

	public void SetChapter () {
		if (indexChp >= chaptersObjs.Length) {
			indexChp = chaptersObjs.Length-1;
		}
		for(int i=0; i<btnLockedObjs.Length; i++){
			btnLockedObjs [i].SetActive (false);
			btnDoneObjs [i].SetActive (false);
		}
		// Because this is an else-if, a one-chapter list hides only the next arrow. NextChp and
		// PrevChp re-enable the opposite arrow before calling here.
		if (indexChp == chaptersObjs.Length - 1) {
			nextBtnObj.SetActive (false);
		}else if (indexChp == 0) {
			prevBtnObj.SetActive (false);
		}
		for (int i = 0; i < chaptersObjs.Length; i++) {
			chaptersObjs [i].SetActive (false);
		}
		if (indexChp > PlayerPrefs.GetInt ("chapter",0)) {
			chpLockedObj.SetActive (true);
			// For indexChp 1 this reads "Complete Season 1 to Unlock Season 2".
			ChapterLockedText.text = "Complete Season " + indexChp.ToString()+ " to Unlock Season "+(indexChp+1).ToString();
			chaptersObjs [indexChp].SetActive (false);
		}else {
			chaptersObjs [indexChp].SetActive (true);
			chpLockedObj.SetActive (false);
			ChapterLockedText.text = string.Empty;
		}
		// The markers are set about 0.01 s later, on a later frame, after the resets above.
		Invoke ("CheckLocks", 0.01f);
		startTaskObj.SetActive (false);
	}

	public void NextChp () {
		if (indexChp < chaptersObjs.Length - 1) {
			indexChp++;
		}else {
			nextBtnObj.SetActive (false);
		}
		prevBtnObj.SetActive (true);
		SetChapter ();
	}

	public void PrevChp () {
		if (indexChp > 0) {
			indexChp--;
		}else {
			prevBtnObj.SetActive (false);
		}
		nextBtnObj.SetActive (true);
		SetChapter ();
	}

	/// <summary>
	/// num is the level number, 1 to 6. SetMap later uses it as index levelNum - 1.
	/// </summary>
	public void ChapterButtons (int num) {
		SoundManager.Instance.onButtonClick ();
		levelNum = num;
		SetMainSecText (num);
		startTaskObj.SetActive (true);
	}

	public void SetTaskOff () {
		startTaskObj.SetActive (false);
	}

	/// <summary>
	/// Looks up the task text, LevelManager's required main-target count and the time limit in
	/// seconds, keyed by viewed chapter and level number. A chapter past 2, or a num outside 1 to
	/// 6, leaves the previous values in place.
	/// </summary>
	void SetMainSecText (int num) {
		if (indexChp == 0) {
			if (num == 1) {
				mainTaskText.text = "Hunt 2 Dinosaurs carefully";
				LevelManager.Instance.requiredMainTask = 2;
				gameTime = 30f;
			} else if (num == 2) {
				mainTaskText.text = "Be Brave & Hunt 3 Dinosaurs";
				LevelManager.Instance.requiredMainTask = 3;
				gameTime = 35f;
			} else if (num == 3) {
				mainTaskText.text = "Hunt 3 Dinosaurs Stay Safe!";
				LevelManager.Instance.requiredMainTask = 3;
				gameTime = 45f;
			} else if (num == 4) {
				mainTaskText.text = "Dinosaurs are escaping your hunt, kill 5";
				LevelManager.Instance.requiredMainTask = 5;
				gameTime = 60f;
			} else if (num == 5) {
				mainTaskText.text = "Hunt 4 Dinosaurs";
				LevelManager.Instance.requiredMainTask = 4;
				gameTime = 60f;
			} else if (num == 6) {
				mainTaskText.text = "Hunt 7 Dinosaurs Coming Your Way";
				LevelManager.Instance.requiredMainTask = 7;
				gameTime = 90f;
			}
		}

		if (indexChp == 1) {
			if (num == 1) {
				mainTaskText.text = "Hunt 1 Dinosaur";
				LevelManager.Instance.requiredMainTask = 1;
				gameTime = 30f;
			} else if (num == 2) {
				mainTaskText.text = "Hunt 3 Dinosaurs in the Woods";
				LevelManager.Instance.requiredMainTask = 3;
				gameTime = 30f;
			} else if (num == 3) {
				mainTaskText.text = "Hunt 4 Dinosaurs, show no Mercy!";
				LevelManager.Instance.requiredMainTask = 4;
				gameTime = 40f;
			} else if (num == 4) {
				mainTaskText.text = "Hunt 4 Dinosaurs";
				LevelManager.Instance.requiredMainTask = 4;
				gameTime = 45f;
			} else if (num == 5) {
				mainTaskText.text = "Hunt 5 Dinosaurs";
				LevelManager.Instance.requiredMainTask = 5;
				gameTime = 80f;
			} else if (num == 6) {
				mainTaskText.text = "Hunt 9 Deadly Dinosaurs";
				LevelManager.Instance.requiredMainTask = 9;
				gameTime = 100f;
			}
		}

		if (indexChp == 2) {
			if (num == 1) {
				mainTaskText.text = "Hunt 3 Dinosaurs";
				LevelManager.Instance.requiredMainTask = 3;
				gameTime = 35f;
			} else if (num == 2) {
				mainTaskText.text = "Hunt 5 Dinosaurs";
				LevelManager.Instance.requiredMainTask = 5;
				gameTime = 45f;
			} else if (num == 3) {
				mainTaskText.text = "Hunt 5 Dinosaurs";
				LevelManager.Instance.requiredMainTask = 5;
				gameTime = 55f;
			} else if (num == 4) {
				mainTaskText.text = "Hunt 8 Dinosaurs";
				LevelManager.Instance.requiredMainTask = 8;
				gameTime = 60f;
			} else if (num == 5) {
				mainTaskText.text = "Hunt All 9 Dinosaurs";
				LevelManager.Instance.requiredMainTask = 9;
				gameTime = 80f;
			} else if (num == 6) {
				mainTaskText.text = "Hunt All 13 Dinosaurs";
				LevelManager.Instance.requiredMainTask = 13;
				gameTime = 100f;
			}
		}
	}

}
