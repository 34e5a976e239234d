using UnityEngine;

public class ManagerB : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	/// <summary>
	/// Has no callers here; presumably reached through SendMessage or a UI event.
	/// </summary>
	void StartGame() {
		Application.LoadLevel ("ChooseLevel");
	}
}
