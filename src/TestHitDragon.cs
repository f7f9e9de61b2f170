using UnityEngine;

public class TestHitDragon : MonoBehaviour {

	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	/// <summary>
	/// Fires only for non-trigger 2D colliders; trigger contacts go to OnTriggerEnter2D.
	/// </summary>
	void OnCollisionEnter2D(Collision2D coll) {
		Debuger.Log("dragon Collision enter");
	}

	void OnTriggerEnter2D(Collider2D coll) {
	}
}
