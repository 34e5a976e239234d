using UnityEngine;

public class LookAt : MonoBehaviour {

	public Transform target;

	// Sent by LevelManager once the level is spawned.
	void DelayedStart (Transform t) {
		ChangeTarget(t);
	}

	public void ChangeTarget (Transform t) {
		target = t;
	}

	void Update () {
		transform.LookAt(target);
	}
}
