/*
 * When a collider tagged Player enters this trigger, reports level completion to the level
 * controller, or logs an error if there is none.
 */
using UnityEngine;

public class FinishLineListener : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    void OnTriggerEnter(Collider other)
    {
        if (other.tag == "Player")
        {
            Debug.Log("Player in finishZone!");
            if (LevelCtrl.Instance)
            {
                // LevelFinished ignores this call once the level is no longer playing, so repeated
                // entries have no effect.
                LevelCtrl.Instance.LevelFinished();
            }
            else
            {
                Debug.LogError("FinishLineListener: LevelController.Instance == null");
            }
        }
    }
}
