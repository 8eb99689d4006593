using UnityEngine;

/// <summary>
/// One gun; its rounds come from the weapon's saved total in WeaponManager.
/// </summary>
public class Gun : MonoBehaviour {

	public float damage;
	public int BulletNum = 1;
	public float Spread;
	public int Clip;
	public int ClipSize;
	public int Magazine;
	public int AmmoIn;
	public int AmmoPack;

	/// <summary>
	/// Fills the clip, then whole magazines, from the saved rounds, e.g. 25 rounds with a clip of 10
	/// give a clip of 10 and 1 magazine.
	/// </summary>
	public void AmmoSet () {
		int index = WeaponManager.Instance.indexWeapon;
		int total = WeaponManager.Instance.totalAmmoGuns [index];
		ClipSize = WeaponManager.Instance.clipSizeGuns [index];
		Clip = total < ClipSize ? total : ClipSize;
		Magazine = (total - Clip) / ClipSize;
	}

	public void Shoot () {
		if (Clip > 0) {
			Clip--;
			int index = WeaponManager.Instance.indexWeapon;
			if (WeaponManager.Instance.totalAmmoGuns [index] > 0) {
				WeaponManager.Instance.totalAmmoGuns [index]--;
				WeaponManager.Instance.SaveAmmoGuns (index);
			}
			SoundManager.Instance.onShoot ();
			for (int i = 0; i < BulletNum; i++) {
				RaycastHit hit;
				if (Physics.Raycast (transform.position, transform.forward, out hit, 1000f)) {
					Target target = hit.transform.GetComponent<Target> ();
					if (target) {
						target.Hit (1);
					}
				}
			}
		} else if (Magazine > 0) {
			Magazine--;
			Clip = ClipSize;
		} else {
			GUIManager.Instance.AmmoFail.SetActive (true);
		}
	}

	void Update () {
		GUIManager.Instance.clipInGame.text = Clip.ToString ();
		GUIManager.Instance.magazinesInGame.text = Magazine.ToString ();
	}
}
