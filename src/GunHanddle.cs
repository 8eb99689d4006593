using UnityEngine;

/// <summary>
/// Holds the five guns; the one of the weapon chosen on the weapons screen is the current one.
/// </summary>
public class GunHanddle : MonoBehaviour {

	public static GunHanddle instance;
	public Gun[] guns;
	public Gun CurrentGun;

	void Awake () {
		instance = this;
	}

	void Start () {
		for (int i = 0; i < guns.Length; i++) {
			guns [i].gameObject.SetActive (i == WeaponManager.Instance.indexWeapon);
		}
		CurrentGun = guns [WeaponManager.Instance.indexWeapon];
		CurrentGun.AmmoSet ();
	}

	public void Shoot () {
		CurrentGun.Shoot ();
	}

	public void Zoom () {
		GUIManager.Instance.zoomImageObj.SetActive (!GUIManager.Instance.zoomImageObj.activeSelf);
	}
}
