using UnityEngine;

public class GarageDoor : MonoBehaviour {

	public Vector3 closedPosition;

	// Sent by BikeGarage once the bike is in.
	void CloseDoor () {
		transform.position = closedPosition;
	}
}
