/*
 * Checks each collider entering the trigger for the Player tag and an existing sound controller.
 */
using UnityEngine;

public class AmazongTriggerListener : MonoBehaviour {

	void OnTriggerEnter(Collider other){
		if (other.tag == "Player" && SoundCtrl.Instance){
		}
	}


}
