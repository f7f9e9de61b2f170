/*
 * Stops this object's 2D rigidbody when its trigger touches a "wall". On touching "ground", it
 * also makes its circle collider solid and removes this component, so later contacts are no longer
 * handled here.
 */
using UnityEngine;

public class SkillUpdateIce : MonoBehaviour {

	void OnTriggerEnter2D(Collider2D collision)
	{
		//reset wp speed
		if (collision.gameObject.tag == "wall") {
			Debuger.Log ("Hit wall");
			gameObject.GetComponent<Rigidbody2D> ().velocity = Vector2.zero;
			gameObject.transform.position = gameObject.transform.position;
		} else if (collision.gameObject.tag == "ground") {
			Debuger.Log ("Hit Ground");
			gameObject.GetComponent<CircleCollider2D>().isTrigger = false;
			gameObject.GetComponent<Rigidbody2D> ().velocity = Vector2.zero;
			gameObject.transform.position = gameObject.transform.position;

			Destroy(gameObject.GetComponent<SkillUpdateIce>());
		}
	}
}
