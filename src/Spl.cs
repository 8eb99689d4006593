/*
 * After five seconds, shows an interstitial unless "removeads" is set, then loads scene index 1.
 */
using UnityEngine;

public class Spl : MonoBehaviour {

	void Start () {
	
		Invoke ("Up", 5);
	}

	void Up () {
		if (PlayerPrefs.GetInt ("removeads", 0) == 0) {
				AdsManager.Instance.ShowInterstitial();
		}
		Application.LoadLevel (1);
	}

}
