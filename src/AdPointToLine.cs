/*
 * Sets the next LineRenderer vertex, indexed by cp, to the position of each transform passed to
 * AddPoint.
 */
using UnityEngine;

public class AdPointToLine : MonoBehaviour {
	
	public LineRenderer line;
	public int cp=0;
	
	// Use this for initialization
	void Start () {
		line = GetComponent<LineRenderer> ();
	}
	public void AddPoint (Transform t) {
		line.SetPosition (cp, t.transform.position);
		cp++;
	}
}
