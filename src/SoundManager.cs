/*
 * Owns the game's audio sources, which are addressed by fixed slots in s1, and the saved "sound"
 * switch that mutes them all along with the AudioListener. Start applies the switch and begins the
 * menu sounds after one second. From three seconds on, it replays a four-clip chain every 30
 * seconds.
 */
using UnityEngine;

public class SoundManager : MonoBehaviour {

	static SoundManager instance;
	/// <summary>
	/// Slots in use: 0 click, 1 shot, 2 and 7 menu, 4 roar, 5 bite, 8 flight, and 9 to 12 the
	/// repeating chain. s1 therefore needs at least 13 entries.
	/// </summary>
	public AudioSource[] s1;
	public AudioClip[] c1;
	public GameObject soundOffButton,soundOnButton;
	public int musicState=1;
	public int soundState=1;

	public static SoundManager Instance{
		get{return instance;}
	}

	public void SoundON(){
		Debug.Log ("IN soundclick button");
		PlayerPrefs.SetInt ("sound", 1);
		soundOffButton.SetActive (true);
		soundOnButton.SetActive (false);
		SoundOnOff ();
	}
	public void SoundOFF(){
		PlayerPrefs.SetInt ("sound", 0);
		soundOffButton.SetActive (false);
		soundOnButton.SetActive (true);
		SoundOnOff ();
	}

	public void SoundOnOff ()
	{
		// Reads the saved key rather than a parameter, which is why SoundON and SoundOFF write the
		// key before calling here.
		soundState = PlayerPrefs.GetInt ("sound",1);
		if (soundState == 1) {
			for (int i=0; i<s1.Length; i++) {
				Instance.s1 [i].mute = false;
			}
			AudioListener.volume = 1f;
		} else {
			for (int i=0; i<s1.Length; i++) {
				Instance.s1 [i].mute = true;
			}
			AudioListener.volume = 0f;
			if (soundOffButton) {
				soundOffButton.SetActive (false);
			}
		}
	}

	public void onButtonClick ()
	{ // play only click
		if (s1[0]) {
			s1[0].Play();
		}
	}
	
	public void onShoot ()
	{
		if (s1[1]) {
			s1[1].Play ();
		}
	}

	public void PlayRoar ()
	{
		s1[4].Play();
	}

	public void PlayBite ()
	{
		s1[5].Play();
	}


	void Awake(){
		instance = this;
	}

	void Start(){
		SoundOnOff ();
		Invoke ("PlayMenu", 1f);
		// The chain plays clips 9, 10, 11 and 12 at 0, 4, 7 and 13 s into each 30 s cycle.
		InvokeRepeating ("PlaySounds", 3f, 30f);
	}

	public void PlaySounds ()
	{
		s1[9].Play();
		Invoke ("Play2", 4f);
	}

	public void Play2 ()
	{
		s1[10].Play();
		Invoke ("Play3", 3f);
	}

	public void Play3 ()
	{
		s1[11].Play();
		Invoke ("Play4", 6f);
	}

	public void Play4 ()
	{
		s1[12].Play();
	}


	void Update(){
		
	}

	public void OnPause_GameOver_LevelComplete (){
		for (int i = 0; i < s1.Length; i++) {
			s1[i].Pause();
		}
	}

	public void OnResume_GameStart_Restart (){
		for (int i = 0; i < s1.Length; i++) {
			s1[i].UnPause();
		}
	}
			
	public void DragonFlightSound()
	{
			s1[8].Play();
	}
	public void PlayMenu ()
	{
		// Each call schedules bite at 7.5 s, roar at 10 s and flight at 21 s. The two menu clips
		// start only if slot 2 is not already playing.
		Invoke ("PlayRoar", 10f);
		Invoke ("PlayBite", 7.5f);
		Invoke ("DragonFlightSound",21f);
		if (!s1 [2].isPlaying) {
			s1[2].Play();
			s1[7].Play();
		}
	}
}
