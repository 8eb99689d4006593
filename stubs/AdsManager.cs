// Stand-in for the ad service: no ads are fetched or shown; each call prints which ad would show.
using UnityEngine;

public class AdsManager : MonoBehaviour {

	static AdsManager instance;
	public static AdsManager Instance {
		get {
			return instance;
		}
	}

	void Awake () {
		instance = this;
	}

	public void ShowInterstitial () {
		System.Console.WriteLine ("[ad] interstitial");
	}

	public void ShowUnityAdmobHeyzap () {
		System.Console.WriteLine ("[ad] unity/admob/heyzap");
	}

	public void ShowHeyzappadd () {
		System.Console.WriteLine ("[ad] heyzap");
	}
}
