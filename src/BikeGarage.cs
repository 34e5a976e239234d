/*
 * Ends the level when a Bike-tagged collider enters this garage's trigger on the last checkpoint.
 * Every PoliceIA found at Start stops pursuit and the view switches to the cutscene camera. A
 * coroutine then sends GameOver to the level manager, slows the player, and closes the door a
 * second later.
 */
using UnityEngine;
using System.Collections;

public class BikeGarage : MonoBehaviour {

	public GameObject GarageDoor;
	public Camera CutCam;
	public Camera GameCamera;
	public Camera SkyCam;
	public Camera MiniMapCam;
	public Camera RearViewCam;

	public PoliceIA[] polices;

	GameObject Player;
	GameObject LvlManager;
	BoxCollider ZoneCol;

	// Use this for initialization
	void Start () {
	
		polices = FindObjectsOfType(typeof(PoliceIA)) as PoliceIA[];

		CutCam.gameObject.SetActive(false);
		GameCamera = GameObject.Find("Camera").GetComponent<Camera>();
		RearViewCam = GameObject.Find ("BackCam").GetComponent<Camera>();

		Player = GameObject.Find("Player");
		LvlManager = GameObject.Find("LevelManager");
		ZoneCol = GetComponent<BoxCollider>();
		ZoneCol.size = new Vector3(3.5f,3.5f,6);
	
	}

	void OnTriggerEnter (Collider other) {
		// Ccp reaches TotalCp-1 once LevelManager.NextCp has pointed the arrow at the garage, so
		// earlier arrivals are ignored.
		if (other.gameObject.tag == "Bike" && LevelManager.Ccp == LevelManager.TotalCp-1) {

			for (int i=0; i<polices.Length; i++) {
				polices [i].StopPursuit ();
			}
			CutCam.gameObject.SetActive (true);
			GameCamera.gameObject.SetActive (false);
			RearViewCam.enabled = false;

			StartCoroutine ("closeGarage");
		}
	}

	IEnumerator closeGarage() {
		LvlManager.SendMessage("GameOver");
		Player.SendMessage("SlowDownCowBoy", true);
		Debug.Log ("End Game");

		yield return new WaitForSeconds(1f);
		GarageDoor.SendMessage("CloseDoor");
	}
}
