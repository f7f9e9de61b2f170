/*
 * Receives 2D trigger entries and tests whether the entering object is tagged enemy.
 */
using UnityEngine;

public class CenterAreaProcess : MonoBehaviour {
	
	void OnTriggerEnter2D(Collider2D collider)
	{
		if (collider.gameObject.tag == "enemy")
		{
		}
	}
}
