/*
 * Each frame, places this object at height 300 over the target's x and z, and copies only the
 * target's yaw.
 */
using UnityEngine;

public class Follow2D : MonoBehaviour {

	public Transform target;
	
	// Update is called once per frame
	void Update () {
		transform.position = new Vector3 (target.position.x, 300, target.position.z);
		transform.eulerAngles = new Vector3(transform.eulerAngles.x,target.eulerAngles.y,transform.eulerAngles.z) ;
	}
}
