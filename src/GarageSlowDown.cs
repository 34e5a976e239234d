/*
 * Sets the sibling PoliceIA's maxSpeed to 5 when this object enters a trigger tagged garage.
 */
using UnityEngine;

public class GarageSlowDown : MonoBehaviour {

	private PoliceIA ps;
	
	
	
	
	// Use this for initialization
	void Start () {
		ps=GetComponent<PoliceIA>();
	}//start
	void OnTriggerEnter(Collider other){
		if(other.gameObject.tag == "garage") ps.maxSpeed=5;
	}
	

}
