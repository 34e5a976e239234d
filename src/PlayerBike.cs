using UnityEngine;

public class PlayerBike : MonoBehaviour {

	public float brakeDrag = 5;

	// Sent by LevelManager once the level is spawned: the bike is released.
	void DelayedStart () {
		GetComponent<Rigidbody>().isKinematic = false;
	}

	// Sent by BikeGarage at the end: brakes while on.
	void SlowDownCowBoy (bool on) {
		GetComponent<Rigidbody>().drag = on ? brakeDrag : 0;
	}
}
