/*
 * Puts the linked PoliceIA into pursuit mode when a Bike-tagged collider enters this trigger.
 */
using UnityEngine;

public class LaunchCOP : MonoBehaviour {

	public PoliceIA CopScript;

	void OnTriggerEnter (Collider other) {
		
		if (other.gameObject.tag == "Bike") { 
			CopScript.pursuitmode=true;
		}
	}
	
	
}
