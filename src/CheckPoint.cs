using UnityEngine;

public class CheckPoint : MonoBehaviour {

	LevelManager lvlManager;

	// Sent by LevelManager once the level is spawned.
	void DelayedStart () {
		lvlManager = GameObject.Find("LevelManager").GetComponent<LevelManager>();
	}

	void OnTriggerEnter (Collider other) {
		if (other.gameObject.tag == "Bike") {
			lvlManager.NextCp();
			gameObject.SetActive(false);
		}
	}
}
