/*
 * Tracks player energy, set to 100 on Start. Each hit removes 10, so the tenth hit and every later
 * one calls GUIManager's GameOver.
 */
using UnityEngine;
using UnityEngine.UI;


public class energymenager : MonoBehaviour
{
	static energymenager instance;
	public static energymenager Instance {
		get{ return instance;}
	}

    public	int playerenergy;
	int i;

	void Awake ()
	{
		instance = this;

	}
	void Start ()
	{
		playerenergy = 100;
	}

	void gameover () {
		GUIManager.Instance.GameOver();
	}

	// Update is called once per frame
	void Update ()
	{
    }
    public void hit () {
        playerenergy -= 10;
        if (playerenergy <= 0) {
            gameover ();
        }
    }
}
