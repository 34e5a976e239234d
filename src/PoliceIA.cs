using UnityEngine;

public class PoliceIA : MonoBehaviour {

	public float maxSpeed = 20;
	public bool pursuitmode;
	public Vector3 centerOfMass;

	Transform target;

	void Start () {
		target = GameObject.Find("PlayerBIKE").transform;
	}

	// While in pursuit, turns to the bike and drives toward it at maxSpeed.
	void Update () {
		if (!pursuitmode) return;
		transform.LookAt(target);
		transform.position = Vector3.MoveTowards(transform.position, target.position, maxSpeed * Time.deltaTime);
	}

	public void StopPursuit () {
		pursuitmode = false;
	}

	public void PursuitOK () {
		pursuitmode = true;
	}

	public void SetCenterOfMass () {
		GetComponent<Rigidbody>().centerOfMass = centerOfMass;
	}
}
