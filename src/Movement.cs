using UnityEngine;

/// <summary>
/// A dinosaur that stands until hit, then closes in on the player and bites about once a second.
/// </summary>
public class Movement : MonoBehaviour {

	static Movement instance;
	public static Movement Instance {
		get {
			return instance;
		}
	}

	public float speed;
	public bool isActive;
	public float distance;
	float biteTimer;

	void Awake () {
		instance = this;
	}

	void Update () {
		if (isActive && GameManager.Instance.mainstate == GameManager.MainStates.GAME) {
			if (distance > 0) {
				distance -= speed * Time.deltaTime;
			} else {
				biteTimer -= Time.deltaTime;
				if (biteTimer <= 0) {
					biteTimer = 1;
					SoundManager.Instance.PlayBite ();
					energymenager.Instance.hit ();
				}
			}
		}
	}

	public void ActiveMove () {
		isActive = true;
	}

	public void DeathCall () {
		isActive = false;
	}
}
