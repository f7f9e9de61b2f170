/*
 * Logs every 2D trigger and collision callback with the object's name. On entering a trigger
 * tagged ground, it stops the body and pins it at a fixed height.
 */
using UnityEngine;

public class ColliderTest : MonoBehaviour {

	Rigidbody2D rigidbody2d;
	Vector3 vec;
	// Use this for initialization
	void Start () 
	{
		rigidbody2d = gameObject.GetComponent<Rigidbody2D>();
	}
	
	// Update is called once per frame
	void Update () 
	{
	}

	void OnTriggerEnter2D(Collider2D collider)
	{
		Debuger.Log ("On Trigger Enter : " + name);

		if(collider.tag == "ground")
		{
			// Zero gravity and zero velocity keep the body from drifting off the snapped y of
			// 1.128.
			rigidbody2d.gravityScale = 0;
			rigidbody2d.velocity = Vector2.zero;

			Vector3 pos = transform.position;
			pos.y = 1.128f;

			transform.position = pos;
		}
	}
	
	void OnTriggerStay2D(Collider2D collider)
	{
		Debuger.Log ("On Trigger Stay : " + name);
	}
	
	void OnTriggerExit2D(Collider2D collider)
	{
		Debuger.Log ("On Trigger Exit : " + name);
	}
	
	void OnCollisionEnter2D(Collision2D collider)
	{
		Debuger.Log ("On Collision Enter : " + name);
	}
	
	void OnCollisionStay2D(Collision2D collider)
	{
		Debuger.Log ("On Collision Stay : " + name);
	}
	
	void OnCollisionExit2D(Collision2D collider)
	{
		Debuger.Log ("On Collision Exit : " + name);
	}
}
