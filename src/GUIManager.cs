/*
 * Drives the menu and in-game UI for one scene: button handlers and game events change
 * GameManager.Instance.mainstate, and Update reads that state every frame, turning on the matching
 * panel and turning the others off. Update also maps Escape presses to state changes. Many paths
 * force Time.timeScale back to 1. Ads are requested through AdsManager after short Invoke delays,
 * and only while the removeads preference is 0. Other scripts reach this object through the static
 * Instance, which stays null until this Awake runs.
 */
using UnityEngine;
using UnityEngine.UI;
public class GUIManager : MonoBehaviour {

	static GUIManager instance;
	public static GUIManager Instance {
		get {
			return instance;
		}
	}



	// Use this for initialization
	void Awake () {

		// Time.timeScale carries over across scene loads, so it is reset here before this instance
		// is published. The screen is also kept from dimming while the game runs.
		Time.timeScale = 1;

		instance=this;

		Screen.sleepTimeout = SleepTimeout.NeverSleep;

	}

	void Start () {

	}



	private int coinss = 0;

	public bool gameOver=false;

	public GameObject mainMenuObj;
	public GameObject WeaponsObj ;
	public GameObject pauseObj ;
	public GameObject missionObj ;
	public GameObject howToPlayObj ;
	public GameObject OptionsObj ;
	public GameObject levelCompleteObj ;
	public GameObject levelFailedObj ;
	public GameObject quitObj;
	public GameObject gameHUDObj ;
	public GameObject loadingObj ;

	public GameObject TiltButton;
	public GameObject TouchButton;
	public GameObject getAmo;
	public GameObject headshot;

	public GameObject AmmoFail;

	public GameObject zoomImageObj;
	public GameObject zoomImageObjInAction;
	public GameObject totalCurrencyObj;
	public Text totalCurrency;


	public Text currencyGainedText;
	public Text clipInGame;
	public Text magazinesInGame;
	private float panelTime ;


	/// <summary>
	/// OnZoom recolours these texts: black while the zoom image is shown, white otherwise.
	/// </summary>
	public Text[] gamePlayTexts;
	public Text gamePlayBuyAmmo;

	public GameObject LevelLoading;
	public GameObject WeaponsLoading;
	public GameObject GameLoading;

	/// <summary>
	/// OnPause stores the camera here so that OnResume can re-enable the same one.
	/// </summary>
	AS_ActionCamera actionCamera;
	/////////////////////////  loadingscreen
	public void ActiveLoading(float time){
		// Invoke delays use scaled time; Update forces timeScale to 1 while loadingObj is active,
		// so the panel hides after time seconds. The string must match DeactiveLoadingScreen
		// exactly.
		loadingObj.SetActive (true);
		Invoke ("DeactiveLoadingScreen", time);

	}
	private void DeactiveLoadingScreen(){
		loadingObj.SetActive (false);
	}


	public void OnHowToPlay()
	{
		SoundManager.Instance.onButtonClick ();
		GameManager.Instance.mainstate =
			GameManager.MainStates.HOWTOPLAY;
	}

	public void OnOptions()
	{
		// In the Controls preference, 0 means tilt and any other value means touch; an unset key
		// counts as 1. Only the button for the current choice is shown.
		if (PlayerPrefs.GetInt ("Controls", 1) == 0) {
			TiltButton.SetActive(true);
			TouchButton.SetActive(false);
		}
		else{
			TiltButton.SetActive(false);
			TouchButton.SetActive(true);
		}
		SoundManager.Instance.onButtonClick ();
		// Update sees the new state on its next frame and swaps to the options panel.
		GameManager.Instance.mainstate =
			GameManager.MainStates.OPTIONS;
	}

	public void OnRecords()
	{

	}

	public void MoreApps()
	{
		SoundManager.Instance.onButtonClick ();
		Application.OpenURL("https://play.google.com/store/apps/developer?id=Example+Games+Studio");
	}



	public void share()
	{
		SoundManager.Instance.onButtonClick ();
		SocialNetworks.ShareURL("Dino Hunting Simulation","https://play.google.com/store/apps/details?id=com.examplegames.dino.hunting.simulation.free");
	}


	public void OnShoot()
	{
		Time.timeScale = 1;
		GunHanddle.instance.Shoot();
	}
	public void OnZoom(){
		Time.timeScale = 1;
		GunHanddle.instance.Zoom();
		// This reads the zoom image's state after the Zoom call has run, so the text colour
		// follows the new zoom state.
		if (zoomImageObj.activeSelf) {
			for (int i = 0; i < gamePlayTexts.Length; i++) {
				gamePlayTexts[i].color = Color.black;
			}
		}
		else{
			for (int i = 0; i < gamePlayTexts.Length; i++) {
				gamePlayTexts[i].color = Color.white;
			}
		}
	}

	public void OnQuit()
	{
		Application.Quit();
	}
	public void OnQuitInGame(){
		// The running coin total is saved under Totalcoins before the scene changes, so it is
		// kept.
		PlayerPrefs.SetInt ("Totalcoins", ScoreManager.Instance.totalCoins);
		SoundManager.Instance.OnResume_GameStart_Restart ();
		GameManager.Instance.mainstate = GameManager.MainStates.MENU;
		// The scene is loaded by name, so this string must match a scene in the build.
		Application.LoadLevel ("main menui");
		// One second later, SoundOn starts the menu music.
		Invoke ("SoundOn",1f);
	}

	public void SoundOn(){
		SoundManager.Instance.PlayMenu ();
	}

	public void OnRestart()
	{
		Time.timeScale = 1;
		SoundManager.Instance.onButtonClick ();
		GameManager.Instance.mainstate = GameManager.MainStates.GAME;
		// The level counters are cleared and the gun re-equipped before the current scene is
		// reloaded by its index.
		LevelManager.Instance.Reset ();
		WeaponManager.Instance.EquipGun ();


		SoundManager.Instance.OnResume_GameStart_Restart ();
		Application.LoadLevel (Application.loadedLevel);
	}
	public void OnResume()
	{


		GameManager.Instance.mainstate =
			GameManager.MainStates.GAME;
		
		// This plays again the s1[3] sound that OnPause, GameOver and LevelComplete pause.
		SoundManager.Instance.s1 [3].Play ();
		SoundManager.Instance.OnResume_GameStart_Restart ();


		// actionCamera is only set by OnPause; resuming without a prior pause leaves it null and
		// skips this.
		if (actionCamera) {
			actionCamera.enabled = true;
		}




		Time.timeScale = 1;
	}
	public void OnPause()
	{
	
			// This pauses the same s1[3] sound that OnResume plays again.
			SoundManager.Instance.s1 [3].Pause ();
		SoundManager.Instance.OnPause_GameOver_LevelComplete ();
		GameManager.Instance.mainstate =
			GameManager.MainStates.PAUSE;
		SoundManager.Instance.onButtonClick ();

		// The ad request runs 0.25 s later through pauseTimeScale; the string must match that
		// method name.
		Invoke ("pauseTimeScale", 0.25f);


		// Each pause searches the scene for an AS_ActionCamera, disables it, and keeps it for
		// OnResume.
		actionCamera = FindObjectOfType<AS_ActionCamera>();
		if (actionCamera) {
			actionCamera.enabled = false;
		}
		
	}



	public void OnNext()
	{
		// MissionsManager sets the chapter, then the state moves to MISSION; Update shows
		// missionObj on the next frame.
		MissionsManager.Instance.SetChapter ();
		GameManager.Instance.mainstate = GameManager.MainStates.MISSION;
		SoundManager.Instance.OnResume_GameStart_Restart ();
		SoundManager.Instance.onButtonClick ();
	}


	/// <summary>
	/// OnPause calls this by name. It leaves Time.timeScale untouched and only asks AdsManager for
	/// an ad while removeads is 0.
	/// </summary>
	public void pauseTimeScale(){

		if (PlayerPrefs.GetInt ("removeads", 0) == 0) {
			AdsManager.Instance.ShowUnityAdmobHeyzap ();
		}
	}
	/// <summary>
	/// GameOver calls this by name one second after it runs.
	/// </summary>
	public void gameoverTimeScale(){

		if (PlayerPrefs.GetInt ("removeads", 0) == 0) {
			AdsManager.Instance.ShowHeyzappadd ();
		}
		Debug.Log ("CALLING Invoke");
	}

	/// <summary>
	/// LevelComplete calls this by name one second after it runs.
	/// </summary>
	public void gameCompleteTimeScale(){

		if (PlayerPrefs.GetInt ("removeads", 0) == 0) {
			AdsManager.Instance.ShowUnityAdmobHeyzap ();
		}

	}
	public void GameOver(){

		Debug.Log ("GUIGAMEOVER");

		// The time scale is kept at 1 so that the scaled-time Invoke on the next line actually
		// fires after one second.
		Time.timeScale = 1;
		Invoke ("gameoverTimeScale", 1f);

		SoundManager.Instance.s1 [3].Pause ();
		SoundManager.Instance.OnPause_GameOver_LevelComplete ();
		// Once Update sees LEVELFAILED, it shows levelFailedObj together with the currency total.
		GameManager.Instance.mainstate =
			GameManager.MainStates.LEVELFAILED;
	}

	public void LevelComplete(){

		// This follows the same order as GameOver: time scale first, then the delayed ad, the
		// sound pause, and the state change that Update turns into the level complete panel.
		Time.timeScale = 1;
		Invoke ("gameCompleteTimeScale", 1f);

		SoundManager.Instance.s1[3].Pause();
		SoundManager.Instance.OnPause_GameOver_LevelComplete ();
		GameManager.Instance.mainstate =
			GameManager.MainStates.LEVELCOMPLETE;
		
	}

	public void onWeaponsScreen(){

	}
	public void OnPlay()
	{
		
		// Only the level loading object is shown; the state is left unchanged.
		LevelLoading.SetActive (true);


	}

	public void OnTilt()
	{

		// PlayerPrefs.Save writes the choice straight away; OnOptions reads this key to pick the
		// visible button.
		PlayerPrefs.SetInt ("Controls", 0);
		PlayerPrefs.Save ();

		TiltButton.SetActive(true);
		TouchButton.SetActive(false);
	}

	public void OnTOuch()
	{

		PlayerPrefs.SetInt ("Controls", 1);
		TiltButton.SetActive(false);
		TouchButton.SetActive(true);
	}
	public void StartLevel()
	{
		
		SoundManager.Instance.onButtonClick ();
		// The counters are cleared before entering GAME, so LevelManager.Update does not act on
		// the previous run's counts.
		LevelManager.Instance.Reset ();
		GameManager.Instance.mainstate = GameManager.MainStates.GAME;

		SoundManager.Instance.OnResume_GameStart_Restart ();

	}
	public void BackTOMenu(){
		// The quit dialog is closed directly as well as by the state change to MENU.
		GameManager.Instance.mainstate = GameManager.MainStates.MENU;
		quitObj.SetActive (false);

		SoundManager.Instance.OnResume_GameStart_Restart ();

		SoundManager.Instance.onButtonClick ();

		Time.timeScale = 1;
	}
	public void MsgDeactive(){

		AmmoFail.SetActive (false);
	}

	// Update is called once per frame
	void Update () {

		// Time keeps running while the loading panel is visible, so Invoke calls such as
		// DeactiveLoadingScreen still fire.
		if(loadingObj.activeSelf){

			Time.timeScale = 1;
		}
		if (Input.GetKeyDown (KeyCode.Q)) {
			// Pressing Q pauses the Unity editor through Debug.Break.
			Debug.Break();
		}
		if(GameManager.Instance.mainstate==GameManager.MainStates.GAME){
			Time.timeScale = 1;
		}
		// Escape is handled by an else-if chain. GetKeyDown stays true for the whole frame, so
		// separate ifs would move MENU to QUIT and then straight back to MENU in the same frame.
		// With the chain, one press makes at most one transition.
		if(Input.GetKeyDown(KeyCode.Escape) && GameManager.Instance.mainstate==GameManager.MainStates.MENU)
		{
			GameManager.Instance.mainstate = GameManager.MainStates.QUIT;
		}
		else if(Input.GetKeyDown(KeyCode.Escape) && GameManager.Instance.mainstate==GameManager.MainStates.QUIT)
		{
			GameManager.Instance.mainstate = GameManager.MainStates.MENU;
		}
		else if(Input.GetKeyDown(KeyCode.Escape) && GameManager.Instance.mainstate==GameManager.MainStates.MISSION)
		{
			// In MISSION, the first Escape closes the start-task popup if it is open; only a later
			// press goes back to the menu.
			if(MissionsManager.Instance.startTaskObj.activeSelf){
				MissionsManager.Instance.startTaskObj.SetActive(false);
			}
			else
				GameManager.Instance.mainstate = GameManager.MainStates.MENU;
		}
		else if(Input.GetKeyDown(KeyCode.Escape) && GameManager.Instance.mainstate==GameManager.MainStates.WEAPONS)
		{
			GameManager.Instance.mainstate = GameManager.MainStates.MISSION;
		}	
		else if(Input.GetKeyDown(KeyCode.Escape) && GameManager.Instance.mainstate==GameManager.MainStates.HOWTOPLAY)
		{
			GameManager.Instance.mainstate = GameManager.MainStates.MENU;
		}
		else if(Input.GetKeyDown(KeyCode.Escape) && GameManager.Instance.mainstate==GameManager.MainStates.OPTIONS)
		{
			GameManager.Instance.mainstate = GameManager.MainStates.MENU;
		}
		else if(Input.GetKeyDown(KeyCode.Escape) && GameManager.Instance.mainstate==GameManager.MainStates.PAUSE)
		{
			OnResume();
		}
		else if(Input.GetKeyDown(KeyCode.Escape)){
			// On the level failed or level complete screens, Escape leaves for the menu scene. In
			// GAME, Escape does nothing here.
			if (GameManager.Instance.mainstate==GameManager.MainStates.LEVELFAILED||
				GameManager.Instance.mainstate==GameManager.MainStates.LEVELCOMPLETE)
				OnQuitInGame();
		}

		// Each branch runs once per state entry, because it is skipped while its own panel is
		// already active. PAUSE has no such guard and reapplies every frame while paused.
		// totalCurrencyObj is shown only on the weapons, level complete and level failed screens.
		// RECORD has no branch, so entering it leaves the panels unchanged.
		if(GameManager.Instance.mainstate==GameManager.MainStates.GAME && !gameHUDObj.activeSelf)
		{	
			
			WeaponsObj.SetActive(false);
			gameHUDObj.SetActive(true);
			mainMenuObj.SetActive(false);
			pauseObj.SetActive(false);
			missionObj.SetActive(false);
			howToPlayObj.SetActive(false);
			OptionsObj.SetActive(false);
			levelFailedObj.SetActive(false);
			levelCompleteObj.SetActive(false);
			quitObj.SetActive(false);
			totalCurrencyObj.SetActive(false);
		}
		else if(GameManager.Instance.mainstate==GameManager.MainStates.MENU  && !mainMenuObj.activeSelf)
		{
			Time.timeScale = 1;


			Debug.Log ("Menu");
			WeaponsObj.SetActive(false);
		
			gameHUDObj.SetActive(false);
			mainMenuObj.SetActive(true);
			pauseObj.SetActive(false);
			missionObj.SetActive(false);
			howToPlayObj.SetActive(false);
			OptionsObj.SetActive(false);
			levelFailedObj.SetActive(false);
			levelCompleteObj.SetActive(false);
			quitObj.SetActive(false);
			totalCurrencyObj.SetActive(false);
		}
		else if(GameManager.Instance.mainstate==GameManager.MainStates.WEAPONS && !WeaponsObj.activeSelf)
		{
			
			Debug.Log ("Menu");
			WeaponsObj.SetActive(true);
			
			gameHUDObj.SetActive(false);
			mainMenuObj.SetActive(false);
			pauseObj.SetActive(false);
			missionObj.SetActive(false);
			howToPlayObj.SetActive(false);
			OptionsObj.SetActive(false);
			levelFailedObj.SetActive(false);
			levelCompleteObj.SetActive(false);
			quitObj.SetActive(false);
			totalCurrencyObj.SetActive(true);

			// Thanks to the activeSelf guard, the weapon list is refreshed only when the weapons
			// screen is entered.
			WeaponManager.Instance.CheckWeapons(0);
			WeaponManager.Instance.SetWeapon();

		}
		else if(GameManager.Instance.mainstate==GameManager.MainStates.PAUSE)
		{
			WeaponsObj.SetActive(false);

			gameHUDObj.SetActive(false);
			mainMenuObj.SetActive(false);
			pauseObj.SetActive(true);
			missionObj.SetActive(false);
			howToPlayObj.SetActive(false);
			OptionsObj.SetActive(false);
			levelFailedObj.SetActive(false);
			levelCompleteObj.SetActive(false);
			quitObj.SetActive(false);
			totalCurrencyObj.SetActive(false);
		}
		else if(GameManager.Instance.mainstate==GameManager.MainStates.MISSION && !missionObj.activeSelf)
		{
			WeaponsObj.SetActive(false);
		
			gameHUDObj.SetActive(false);
			mainMenuObj.SetActive(false);
			pauseObj.SetActive(false);
			missionObj.SetActive(true);
			howToPlayObj.SetActive(false);
			OptionsObj.SetActive(false);
			levelFailedObj.SetActive(false);
			levelCompleteObj.SetActive(false);
			quitObj.SetActive(false);
			totalCurrencyObj.SetActive(false);
		}
		else if(GameManager.Instance.mainstate==GameManager.MainStates.HOWTOPLAY && !howToPlayObj.activeSelf)
		{
			WeaponsObj.SetActive(false);
		
			gameHUDObj.SetActive(false);
			mainMenuObj.SetActive(false);
			pauseObj.SetActive(false);
			missionObj.SetActive(false);
			howToPlayObj.SetActive(true);
			OptionsObj.SetActive(false);
			levelFailedObj.SetActive(false);
			levelCompleteObj.SetActive(false);
			quitObj.SetActive(false);
			totalCurrencyObj.SetActive(false);
		}
		else if(GameManager.Instance.mainstate==GameManager.MainStates.OPTIONS && !OptionsObj.activeSelf)
		{
			WeaponsObj.SetActive(false);
		
			gameHUDObj.SetActive(false);
			mainMenuObj.SetActive(false);
			pauseObj.SetActive(false);
			missionObj.SetActive(false);
			howToPlayObj.SetActive(false);
			OptionsObj.SetActive(true);
			levelFailedObj.SetActive(false);
			levelCompleteObj.SetActive(false);
			quitObj.SetActive(false);
			totalCurrencyObj.SetActive(false);
		}
		else if(GameManager.Instance.mainstate==GameManager.MainStates.QUIT && !quitObj.activeSelf)
		{
			// The ad request sits inside the guarded branch, so it fires once per entry into QUIT
			// rather than every frame.
			if (PlayerPrefs.GetInt ("removeads", 0) == 0) {
				AdsManager.Instance.ShowUnityAdmobHeyzap ();
			}
			WeaponsObj.SetActive(false);
		
			gameHUDObj.SetActive(false);
			mainMenuObj.SetActive(false);
			pauseObj.SetActive(false);
			missionObj.SetActive(false);
			howToPlayObj.SetActive(false);
			OptionsObj.SetActive(false);
			levelFailedObj.SetActive(false);
			levelCompleteObj.SetActive(false);
			quitObj.SetActive(true);
			totalCurrencyObj.SetActive(false);
		}
		else if(GameManager.Instance.mainstate==GameManager.MainStates.LEVELCOMPLETE && !levelCompleteObj.activeSelf)
		{
			WeaponsObj.SetActive(false);
		
			gameHUDObj.SetActive(false);
			mainMenuObj.SetActive(false);
			pauseObj.SetActive(false);
			missionObj.SetActive(false);
			howToPlayObj.SetActive(false);
			OptionsObj.SetActive(false);
			levelFailedObj.SetActive(false);
			levelCompleteObj.SetActive(true);
			quitObj.SetActive(false);
			totalCurrencyObj.SetActive(true);
		}
		else if(GameManager.Instance.mainstate==GameManager.MainStates.LEVELFAILED && !levelFailedObj.activeSelf)
		{
			WeaponsObj.SetActive(false);
		
			gameHUDObj.SetActive(false);
			mainMenuObj.SetActive(false);
			pauseObj.SetActive(false);
			missionObj.SetActive(false);
			howToPlayObj.SetActive(false);
			OptionsObj.SetActive(false);
			levelFailedObj.SetActive(true);
			levelCompleteObj.SetActive(false);
			quitObj.SetActive(false);
			totalCurrencyObj.SetActive(true);
		}
	}
	/// <summary>
	/// Puts the player back into a running level: the state becomes GAME, movement is turned on at
	/// speed 6, timerGame is set to 10 and the gun is refilled. Every FindObjectOfType&lt;Gun&gt;()
	/// call searches again, so all seven values go to whichever Gun the search returns.
	/// </summary>
	public void RewardedVideo(){

		Time.timeScale = 1;
		GameManager.Instance.mainstate = GameManager.MainStates.GAME;
		Movement.Instance.speed = 6f;
		Movement.Instance.isActive = true;
		LevelManager.Instance.timerGame = 10;

		FindObjectOfType<Gun>().BulletNum = 1;
		FindObjectOfType<Gun>().Spread = 0;
		FindObjectOfType<Gun>().Clip = 6;
		FindObjectOfType<Gun>().ClipSize = 6;
		FindObjectOfType<Gun>().Magazine = 10;
		FindObjectOfType<Gun>().AmmoIn = 1;
		FindObjectOfType<Gun>().AmmoPack = 30;

		BrontoScript.Instance.isMoving = true;


	}
}
