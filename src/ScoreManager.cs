/*
 * Keeps the coin total in "Totalcoins", which defaults to 200 on first run and is raised to at
 * least 50 on load. It mirrors the total into GUIManager's currency text every frame, and it also
 * formats seconds as a clock string.
 */
using UnityEngine;
using UnityEngine.UI;

public class ScoreManager : MonoBehaviour
{
	static ScoreManager instance;
	public int score;
	string timeString;
	public int totalCoins = 200;

	public static ScoreManager Instance{
		get{return instance;}
	}

	void Awake ()
	{
		instance = this;

	}

	void Start ()
	{
		totalCoins = PlayerPrefs.GetInt ("Totalcoins", totalCoins);
		if (totalCoins < 50) {
			totalCoins = 50;
		}
		GUIManager.Instance.totalCurrency.text = totalCoins.ToString();
	}

	public void UpdateKills ()
	{
	}

	public string GetTimeString (int totalSeconds)
	{
		int minutes = totalSeconds / 60;
		int seconds = totalSeconds % 60;
		// Each part below 10 gets a leading zero: 125 s gives 2 and 5, so "02:05", and 754 s gives
		// "12:34".
		if (seconds < 10 && minutes < 10) {
			timeString = "0" + minutes.ToString () + ":0" + seconds.ToString ();
		} else if (seconds > 9 && minutes < 10) {
			timeString = "0" + minutes.ToString () + ":" + seconds.ToString ();
		} else if (seconds < 10 && minutes > 9) {
			timeString = minutes.ToString () + ":0" + seconds.ToString ();
		} else {
			timeString = minutes.ToString () + ":" + seconds.ToString ();
		}
		return timeString;
	}

	public void UpdateScore ()
	{
	}

	public void SaveScore ()
	{
		// Writes score under "coins", a separate key from the "Totalcoins" balance.
		PlayerPrefs.SetInt("coins",score);
	}
	
	public void addcoins (int coins)
	{
		// Negative amounts spend coins, as in WeaponManager.BuyAmmo, which passes the price
		// negated. The new total is saved to disk at once.
		totalCoins +=coins;
		PlayerPrefs.SetInt("Totalcoins", totalCoins);
		GUIManager.Instance.totalCurrency.text = totalCoins.ToString();
		PlayerPrefs.Save();
	}

	void Update(){
		GUIManager.Instance.totalCurrency.text = totalCoins.ToString();
	}

}
