/*
 * Completes the level through GameOverScript when this object enters a trigger tagged
 * finaldestination while the game is not over, and logs every entry.
 */
using UnityEngine;

public class PlayerTruckScript : MonoBehaviour {

    public GameOverScript gameOverScript;

	// Use this for initialization
	void Start () {
		
	}

    void OnTriggerEnter(Collider other)
    {
        Debug.Log("Other Object: " + other.name);
        if (GameConstants.isGameOver == false && other.gameObject.tag == "finaldestination")
        {
            gameOverScript.LevelComplete();
        }
    }

}
