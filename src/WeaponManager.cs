/*
 * Runs the weapon-select screen: it pages through weapon models, marks weapons above the unlocked
 * index as locked, shows stat bars, clip size, magazine count and ammo price, sells ammo for
 * coins, and loads the viewed chapter's map. The unlocked index, PlayerPrefs "weapon", is
 * recomputed from mission progress by CheckWeapons before each redraw. Ammo totals are saved per
 * gun under "totalAmmoGun" plus the gun index, and the three per-gun arrays are all indexed by
 * indexWeapon.
 */
using UnityEngine;
using UnityEngine.UI;

public class WeaponManager : MonoBehaviour {

	static WeaponManager instance;
	public static WeaponManager Instance{
		get{return instance;}
	}

	public int indexWeapon;
	public GameObject[] weaponObjs;
	public GameObject weaponLockObj,nextBtnObj,prevBtnObj,EquipBtnObj;
	public Text LockedText,clipsWeaponScreenText,magazinesWeaponScreenText,ammoPackPriceWeaponScreenText;
	public int[] totalAmmoGuns;
	public int[] clipSizeGuns;
	public int[] clipPriceGuns;
	public GameObject notEnoughCurrency;
	public Image[] weaponsAttributes;
	public GameObject weaponsLoadingPanel;

	void Awake(){
		instance = this;
	}

	void Start () {
		indexWeapon = PlayerPrefs.GetInt ("weapon", 0);
		for (int i=0; i<totalAmmoGuns.Length; i++) {
			// Saved totals override the inspector values; a gun with no saved key keeps its array
			// value.
			totalAmmoGuns[i] = PlayerPrefs.GetInt("totalAmmoGun"+i, totalAmmoGuns[i]);
		}
		SetWeapon ();
		notEnoughCurrency.SetActive (false);
		// Runs after SetWeapon and sets indexWeapon to the highest unlocked index.
		CheckWeapons (0);
	}

	void Update(){
	}

	/// <summary>
	/// A "locks" count above 3 means the third level of the saved chapter has been won, which
	/// unlocks weapon 1, 3 or 4 for chapters 0, 1 and 2. Otherwise the result is 0, 2 or 4.
	/// Chapters past 2 leave the key unchanged. Flag 0 also selects that weapon, while SetWeapon
	/// passes 1 so the browsing position stays.
	/// </summary>
	public void CheckWeapons(int flag){
		int savedChapter = PlayerPrefs.GetInt ("chapter", 0);
		if (PlayerPrefs.GetInt ("locks", 1) > 3) {
			if (savedChapter == 0) {
				PlayerPrefs.SetInt ("weapon", 1);
			}else if (savedChapter == 1) {
				PlayerPrefs.SetInt ("weapon", 3);
			}else if (savedChapter == 2) {
				PlayerPrefs.SetInt ("weapon", 4);
			}
		} else {
			if (savedChapter == 0) {
				PlayerPrefs.SetInt ("weapon", 0);
			}else if (savedChapter == 1) {
				PlayerPrefs.SetInt ("weapon", 2);
			}else if (savedChapter == 2) {
				PlayerPrefs.SetInt ("weapon", 4);
			}
		}
		if (flag == 0) {
			indexWeapon = PlayerPrefs.GetInt ("weapon", 0);
		}
	}

	public void BuyAmmo(){
		// Example: with 200 coins, a price of 50, a clip of 10 and 30 rounds, the result is 40
		// rounds, 150 coins and a magazine count of 4.
		if (ScoreManager.Instance.totalCoins >= clipPriceGuns[indexWeapon]) {
			totalAmmoGuns[indexWeapon]+=clipSizeGuns[indexWeapon];
			SaveAmmoGuns (indexWeapon);
			ScoreManager.Instance.addcoins(-clipPriceGuns[indexWeapon]);
			// AmmoSet is called on the current gun only during the GAME state.
			if (GameManager.Instance.mainstate == GameManager.MainStates.GAME) {
				GunHanddle.instance.CurrentGun.AmmoSet ();
			}
		}else {
			ShowNotEnoghtCurrency (3);
		}
		SetWeapon ();
	}

	public void ShowNotEnoghtCurrency (int timer) {
		notEnoughCurrency.SetActive (true);
		// Invoke takes seconds, so a failed purchase in BuyAmmo shows the notice for 3 s.
		Invoke ("NotEnoghtFalse", timer);
	}
	void NotEnoghtFalse(){
		notEnoughCurrency.SetActive (false);
	}

	public void SaveAmmoGuns(int num){
		PlayerPrefs.SetInt ("totalAmmoGun"+num,totalAmmoGuns[num]);
	}

	public void SetWeapon () {
		CheckWeapons (1);
		// Because this is an else-if, a one-weapon list hides only the next arrow. NextWeapon and
		// PrevWeapon re-enable the opposite arrow before calling here.
		if (indexWeapon == weaponObjs.Length - 1) {
			nextBtnObj.SetActive (false);
		}else if (indexWeapon == 0) {
			prevBtnObj.SetActive (false);
		}
		if (indexWeapon > PlayerPrefs.GetInt ("weapon", 0)) {
			weaponLockObj.SetActive (true);
			EquipBtnObj.SetActive (false);
			SetTextLocked ();
		}else {
			weaponLockObj.SetActive (false);
			EquipBtnObj.SetActive (true);
			// LockedText doubles as the equip label when the weapon is open.
			LockedText.text = "Equip & Start Mission";
		}
		for (int i = 0; i < weaponObjs.Length; i++) {
			weaponObjs [i].SetActive (false);
		}
		weaponObjs [indexWeapon].SetActive (true);

		// The first bar is clip size over 10; the others grow with the index, so index 2 gives
		// 0.5, about 0.43, about 0.33 and 0.375. Unity clamps fillAmount to 0 through 1, so an
		// index past a divisor shows a full bar.
		weaponsAttributes [0].fillAmount = clipSizeGuns [indexWeapon] / 10f ;
		weaponsAttributes [1].fillAmount = (indexWeapon+1) / 6f ;
		weaponsAttributes [2].fillAmount = (indexWeapon+1) / 7f ;
		weaponsAttributes [3].fillAmount = (indexWeapon+1) / 9f;
		weaponsAttributes [4].fillAmount = (indexWeapon+1) / 8f;
		clipsWeaponScreenText.text = clipSizeGuns [indexWeapon].ToString();
		// Integer division drops partial clips, so 35 rounds with a clip of 10 show 3. A clip size
		// of 0 throws a divide-by-zero exception.
		magazinesWeaponScreenText.text = (totalAmmoGuns [indexWeapon] / clipSizeGuns [indexWeapon]).ToString();
		ammoPackPriceWeaponScreenText.text = " "+clipPriceGuns [indexWeapon].ToString();
	}

	public void NextWeapon () {
		if (indexWeapon < weaponObjs.Length - 1) {
			indexWeapon++;
		}else {
			nextBtnObj.SetActive (false);
		}
		prevBtnObj.SetActive (true);
		SetWeapon ();
	}

	public void PrevWeapon () {
		if (indexWeapon > 0) {
			indexWeapon--;
		}else {
			prevBtnObj.SetActive (false);
		}
		nextBtnObj.SetActive (true);
		SetWeapon ();
	}

	public void EquipGun () {
		weaponsLoadingPanel.SetActive (true);
		LevelLoad ();
	}

	void LevelLoad () {
		// Chapter index 0 loads scene "Map1", index 1 loads "Map2", and so on.
		Application.LoadLevel ("Map"+(MissionsManager.Instance.indexChp+1));
	}

	/// <summary>
	/// Only indices 1 to 4 have a message; any other locked index keeps the previous text.
	/// </summary>
	public void SetTextLocked (){
		if (indexWeapon == 1) {
			LockedText.text = "Complete task # 3 (Chapter # 1) To unlock";
		} else if (indexWeapon == 2) {
			LockedText.text = "Unlock Chapter # 2 To unlock Sniper";
		} else if (indexWeapon == 3) {
			LockedText.text = "Complete task # 3 (Chapter # 2) To unlock";
		} else if (indexWeapon == 4) {
			LockedText.text = "Unlock Chapter # 3 To unlock Sniper";
		}
	}

	public void BackFromWeapons () {
		GameManager.Instance.mainstate = GameManager.MainStates.MISSION;
	}

}
