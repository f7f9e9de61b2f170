using UnityEngine;

public class ForceTest : MonoBehaviour {

	private Rigidbody2D rigid;
	public Vector2 force;

	// Use this for initialization
	void Start () {
		rigid = gameObject.GetComponent<Rigidbody2D>();
		// With gravity off, only the applied force moves the body.
		rigid.gravityScale = 0;
	}

	void OnGUI() {
		if(GUILayout.Button("Add Force")) {
			rigid.AddForce(force);
		}

		if(GUILayout.Button("Print speed")) {
			Debuger.Log("velocity : " + rigid.velocity);
		}
	}

	// Update is called once per frame
	void Update () {
	
	}
}
