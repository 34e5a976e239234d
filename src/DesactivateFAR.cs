/*
 * Starting one second after Start, repeatedly activates each listed AI car within
 * visibilityDistance of the object named Car and deactivates the others. Cars are added through
 * AddCarToList.
 */
using UnityEngine;  
using System.Collections.Generic;
public class DesactivateFAR : MonoBehaviour {  
	private Transform player;  
	public float visibilityDistance = 50.0F;
	public float distance;
	public float MinDistance;
	public int RepeatRate = 0; 
	public List <GameObject> AiCars = new List<GameObject>(); 
	
	void Start() {  
		player = GameObject.Find ("Car").transform;
		InvokeRepeating("Check", 1, RepeatRate); 
	}

	public void AddCarToList(GameObject c) { 
		AiCars.Add(c);
	}
		void Check() { 
		foreach ( GameObject item in AiCars )
		{ 
			// distance is overwritten for each car, so after a pass it holds the last car's value.
			distance = Vector3.Distance (item.transform.position, player.transform.position);  
			
			if (distance < visibilityDistance) {  
				item.SetActive (true);  
			} else {  
				item.SetActive (false);
			}  
			
		}  
	}  
}
