/*
 * Relays this child's 2D collision enter, stay and exit events to the HitParent hp, together with
 * this transform.
 */
using UnityEngine;

public class BaseHit : MonoBehaviour {
	
	public HitParent hp;

	void OnCollisionEnter2D (Collision2D collision) {
		hp.ChildCollisionEnter2D(collision, transform);
	}
	
	void OnCollisionStay2D (Collision2D collision) {
		hp.ChildCollisionStay2D(collision, transform);
	}
	
	void OnCollisionExit2D (Collision2D collision) {
		hp.ChildCollisionExit2D(collision, transform);
	}

}
