/*
 * Records whether the brontosaurus is moving: ActiveMove sets the flag, DeathCall clears it, and
 * Awake keeps the latest instance.
 */
using UnityEngine;

public class BrontoScript : MonoBehaviour {

	static BrontoScript instance;
	public static BrontoScript Instance {
		get {
			return instance;
		}
	}

	public bool isMoving;

	void Awake () {
		instance = this;
	}

	public void ActiveMove () {
		isMoving = true;
	}

	public void DeathCall () {
		isMoving = false;
	}
}
