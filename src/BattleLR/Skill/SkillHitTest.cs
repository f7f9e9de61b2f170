/*
 * Moves the object by a fixed offset every frame. When its trigger touches an object tagged
 * "enemy", it stops that enemy's iTween motion and launches its rigidbody with a random velocity
 * pointing in this object's direction of travel.
 */
using UnityEngine;

namespace BattleLR.Skill{
public class SkillHitTest : MonoBehaviour {

	private Transform transf;
	public Vector3 speed = Vector3.zero;
	// Use this for initialization
	void Start () {
		transf = transform;
	}
	
	// Update is called once per frame
	void Update () {
		transf.position = transf.position + speed;
	}

	void OnTriggerEnter2D(Collider2D collider)
	{
		Debuger.Log ("** block trigger :" + collider.gameObject.name);
		if (collider.gameObject.tag == "enemy") {
						BaseMoveScript baseMoveScript = collider.gameObject.GetComponent<BaseMoveScript> ();
						// x is drawn from 5 to 15 and y from -15 to -5, so a roll of (8, -10)
						// while moving left becomes (-8, -10).
						Vector2 v2 = new Vector2 (Random.Range (5f, 15f), Random.Range (-15f, -5f));
						iTween.Stop (collider.gameObject);
						if (speed.x < 0) {
								v2.x = v2.x * -1f;
						}
						baseMoveScript.GetRigidbody ().velocity = v2;
				}
	}
}
}
