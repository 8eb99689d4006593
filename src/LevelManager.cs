/*
 * Tracks the level's counters against the required targets, shows short popups and settles the
 * level. While the state is GAME, Update refreshes the kills and timer texts. Once both the main
 * task and kill targets are met, Update schedules Check two seconds later, and Check awards coins
 * and hands off to MissionsManager and GUIManager. Reset clears the counters and has to run before
 * each new level, as Start and StartLevel do.
 */
using UnityEngine;
using UnityEngine.UI;
public class LevelManager : MonoBehaviour {

	static LevelManager instance;

	public int requiredMainTask;
	public int requiredKills;
	public int requiredheadShots;

	public int currMainTask;
	public int currKills;
	public int currheadShots;

	public GameObject mainTaskDone;
	public GameObject headShot;
	public GameObject hostageKilled;
	public Text killsTxt,timerTxt;
	public float timerGame;
	private bool check=true;
	public bool mainDone=true;

	public static LevelManager Instance {
		get {
			return instance;
		}
	}



	void Awake () {
		
		instance=this;
	}

	public void Reset(){
		currMainTask = 0;
		currKills = 0;
		currheadShots = 0;
		check=true;
		mainDone = true;
		mainTaskDone.SetActive (false);
		headShot.SetActive (false);
	}

	/// <summary>
	/// The check flag lets Check do its work once per Reset. Update queues another Invoke every
	/// frame while the goals are met, and every call after the first does nothing.
	/// </summary>
	public void Check(){
		if (check) {
		
			check	 =false;
			
			int coins=0;
			// The season played, read before LevelComplete can move it on to the next one.
			int indexChp = MissionsManager.Instance.indexChp;
			if (currMainTask >= requiredMainTask) {
			MissionsManager.Instance.ticks [0].SetActive (true);
			MissionsManager.Instance.cross [0].SetActive (false);
			MissionsManager.Instance.LevelComplete ();
			GUIManager.Instance.LevelComplete ();
			// Coins grow with the chapter index: the main task pays 100 and the kill target 50 per
			// step. At index 2, for example, a full clear pays 300 + 150 = 450.
			coins+=100*(indexChp+1);
			}
			else {
				MissionsManager.Instance.ticks [0].SetActive (false);
				MissionsManager.Instance.cross [0].SetActive (true);
				GUIManager.Instance.GameOver();		
			}
			if (currKills>=requiredKills){
				coins+=50*(indexChp+1);
				MissionsManager.Instance.ticks [1].SetActive (true);
				MissionsManager.Instance.cross [1].SetActive (false);
			}
			else {
				MissionsManager.Instance.ticks [1].SetActive (false);
				MissionsManager.Instance.cross [1].SetActive (true);
			}
			ScoreManager.Instance.totalCoins += coins;
			GUIManager.Instance.currencyGainedText.text = "Currency Gained +"+coins.ToString();
			}


	}
	// Use this for initialization
	void Start () {
		Reset ();
	}

	/// <summary>
	/// num 1 shows the main task popup only once per Reset, through mainDone. For 2 and 3 the call
	/// is ignored while that popup is already up. Each popup hides itself after 3 or 2 seconds.
	/// </summary>
	public void ShowPopUp(int num){
		if (mainDone && num == 1) {
			mainDone = false;
			mainTaskDone.SetActive (true);
			Invoke ("HidePopUpMainTaskDone", 3);

		}
		if (num == 2 && !headShot.activeSelf) {
			headShot.SetActive (true);
			Invoke ("HidePopUpHeadShot", 2);
		}
		if(num == 3 && !hostageKilled.activeSelf){
			hostageKilled.SetActive (true);
			Invoke ("HidePopUpHostage", 2f);
		}

	}
	void HidePopUpHeadShot(){
		headShot.SetActive (false);
	}
	void HidePopUpMainTaskDone(){
		mainTaskDone.SetActive (false);
	}
	void HidePopUpHostage(){
		hostageKilled.SetActive (false);
	}
	// Update is called once per frame
	void Update () {
		if (GameManager.Instance.mainstate == GameManager.MainStates.GAME) {
			if (currMainTask >= requiredMainTask && currKills >= requiredKills) {
				Invoke ("Check", 2);

			}
			
			if (GameManager.Instance.mainstate == GameManager.MainStates.GAME) {
				
				killsTxt.text = currKills.ToString () + " / " +requiredMainTask;
				timerTxt.text = ScoreManager.Instance.GetTimeString ((int)timerGame);
				
				if (currMainTask >= requiredMainTask) {
					ShowPopUp (1);
				}
			}
		}
	
	}
}
