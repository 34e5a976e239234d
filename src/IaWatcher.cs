/*
 * Activates police cars by their distance to the player's bike. DelayedStart, sent by
 * LevelManager, collects the cars tagged PoliceCAR, deactivates them and starts a check every
 * quarter second. A check activates an inactive car within MinDist and starts its pursuit, but
 * only while fewer than MaxPursuitCARS are chasing. Cars farther away are deactivated and leave
 * the chase count.
 */
using UnityEngine;

public class IaWatcher : MonoBehaviour {

	public GameObject[] IAs;
	Transform Player;

	public int MinDist;
	public int MaxPursuitCARS;
	public int CurrentCarInChase;
	public bool checkIA;

	int realMinDistance=30;

	void DelayedStart(){

		IAs = GameObject.FindGameObjectsWithTag("PoliceCAR");
		Player = GameObject.Find ("PlayerBIKE").transform;


		foreach(GameObject c in IAs) {
			c.gameObject.SetActive(false);
			c.GetComponent<PoliceIA>().enabled=true;
			c.GetComponent<Rigidbody>().isKinematic=false;
		}

		Debug.Log ("Start ia car");

		InvokeRepeating ("checkIa", 0, 0.25f);
	}

	
	// Update is called once per frame
	void Update () {
	}

	void checkIa(){

		foreach(GameObject c in IAs) {

			float dist = Vector3.Distance(Player.transform.position, c.transform.position); 
			
			PoliceIA pia=c.GetComponent<PoliceIA>();

			if (dist<MinDist) {
				
				
				if (CurrentCarInChase<MaxPursuitCARS && !c.gameObject.activeSelf) {
					
					CurrentCarInChase++;
					
					c.gameObject.SetActive(true);
					
					pia.SetCenterOfMass();

					pia.PursuitOK();
				}
				
			} else {
				
				
				if (c.gameObject.activeSelf) {
					CurrentCarInChase--;
					
					// Keeps the chase count from going below zero.
					if (CurrentCarInChase<0) CurrentCarInChase=0;
					
				}
				
				c.gameObject.SetActive(false);	
				
			}
			
		}

	}

	
}
