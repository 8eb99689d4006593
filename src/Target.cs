/*
 * Applies gun damage to a hit part of a creature and counts kills. An inner part wakes the
 * creature's movement and passes damage to the Target on its parent. An outer part takes damage
 * only when num is 1, which scores as a headshot, then updates LevelManager's counters once its
 * health reaches zero.
 */
using UnityEngine;

public class Target : MonoBehaviour {

	public bool isMainTarget;
	public bool isHeadHit;
	public bool isBodyHit;
	public GameObject parentObj;
	public float health;
	public bool isHostage;
	public bool isInner;
	public bool hostageHit;
	public bool onBronto;
	bool isDead;

	void Start () {
		hostageHit = false;
	}

	public void Hit (int num) {
		if (!hostageHit) {
			// Every Target needs a parent transform, because this line runs before any branch. For
			// inner parts, that parent must also carry a Target.
			Target parentTarget = transform.parent.gameObject.GetComponent<Target> ();
			//PASSIVE
			if (isInner) {
				// An inner hostage part sets hostageHit on the parent, and from then on the
				// parent's own Hit returns at once.
				if (isHostage) {
					parentTarget.hostageHit = true;
					LevelManager.Instance.ShowPopUp (3);
				} else {
					// Inner parts reach BrontoScript two levels up, while outer parts reach it one
					// level up.
					if (onBronto) {
						gameObject.transform.parent.parent.GetComponent<BrontoScript> ().ActiveMove ();
					} else {
						gameObject.GetComponent<Movement> ().ActiveMove ();
					}
					if (parentTarget.health > 0) {
						// Each hit removes twice the current gun's damage: health 100 with damage
						// 30 drops to 40, then to -20 on the second hit.
						parentTarget.health = parentTarget.health - (GunHanddle.instance.CurrentGun.damage*2);
					}
					if (parentTarget.health <= 0) {
						parentTarget.isBodyHit = true;
						// A parent at zero health scores the kill as a body hit with num 0,
						// skipping the headshot branch.
						parentTarget.Hit (0);
					}
				}
			}  else {
				//ACTVE
				if (onBronto) {
					gameObject.transform.parent.GetComponent<BrontoScript> ().ActiveMove ();
				} else {
					gameObject.GetComponent<Movement> ().ActiveMove ();
				}
				// Any num other than 1 applies no damage, so a Hit(0) call only reaches the kill
				// bookkeeping below.
				if (num == 1) {
					if (health > 0) {
						health = health - (GunHanddle.instance.CurrentGun.damage*2);
					}
					if (health <= 0) {
						isHeadHit = true;
						isBodyHit = true;
						LevelManager.Instance.ShowPopUp (2);
						if (onBronto) {
							gameObject.transform.parent.GetComponent<BrontoScript> ().DeathCall ();
						} else {
							gameObject.GetComponent<Movement> ().DeathCall ();

						}
					}
				}
				// Kill counters rise once, on the hit that brings health to zero or below; parentObj
				// stays alive for 0.5 s after.
				if (health <= 0 && !isDead) {
					isDead = true;
					if (isMainTarget) {
						LevelManager.Instance.currMainTask++;
					}
					if (isBodyHit) {
						LevelManager.Instance.currKills++;
					}
					if (isHeadHit) {
						LevelManager.Instance.currheadShots++;
					}
					Destroy (parentObj, 0.5f);
				}
			}
		}
	}

	void Update () {

	}
}
