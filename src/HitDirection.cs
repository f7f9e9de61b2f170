/*
 * When hit by a Player-tagged object, sets this body's velocity to its own direction with y made
 * non-negative, at speed 23. For example, (0.6, -0.8) becomes (13.8, 18.4).
 */
using UnityEngine;

public class HitDirection : MonoBehaviour
{
	public HitDirection ()
	{
	}
	
	// Use this for initialization
	void Start ()
	{
	}
	
	// Update is called once per frame
	void Update ()
	{
	}

	void OnCollisionEnter2D(Collision2D coll)
	{
		if (coll.gameObject.tag == "Player")
		{
			Rigidbody2D rigid = gameObject.GetComponent<Rigidbody2D>();
			Vector3 normalVelocity = rigid.velocity.normalized;
			if (normalVelocity.y < 0.0f)
			{
				normalVelocity.y *= -1.0f;
			}
			rigid.velocity = normalVelocity * 23.0f;
			Debuger.Log ("velocity : " + rigid.velocity);
		}
	}
}
