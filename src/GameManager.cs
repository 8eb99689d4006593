/*
 * Holds the current game state, which GUIManager and LevelManager read every frame. Other scripts
 * reach it through the static Instance that Awake sets.
 */
using UnityEngine;
public class GameManager : MonoBehaviour {

	public enum MainStates
	{
		MENU,
		WEAPONS,
		GAME,
		LEVELFAILED,
		LEVELCOMPLETE,
		PAUSE,
		HOWTOPLAY,
		OPTIONS,
		RECORD,
		MISSION,
		QUIT,
	}
	static GameManager instance;
	public bool isDeleteAll ;
	public MainStates mainstate;
	public static GameManager Instance {
		get {
			return instance;
		}
	}
	void Awake () {

		instance=this;
		// When isDeleteAll is ticked, every saved preference, coins and the controls choice
		// included, is wiped at startup.
		if (isDeleteAll) {
			PlayerPrefs.DeleteAll();
		}
	}
	// Use this for initialization
	void Start () {
		if (Application.loadedLevelName == "myScene") {
			Debug.Log("inapp");
			mainstate =
				GameManager.MainStates.GAME;
		} else {
			mainstate =
				GameManager.MainStates.MENU;
		}
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
