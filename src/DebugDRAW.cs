/*
 * Draws a yellow wire sphere of the given radius around the object while it is selected in the
 * editor.
 */
using UnityEngine;

public class DebugDRAW : MonoBehaviour {

	public float radius;
	public bool plain = false;


	void OnDrawGizmosSelected()
	{
		Gizmos.color = Color.yellow;
		Gizmos.DrawWireSphere(transform.position, radius);
	}
}
