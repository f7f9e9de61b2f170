/*
 * Sets the 2D rigidbody to a fixed left or right velocity when an arrow key is pressed. MoveLeft
 * and MoveRight can also be called directly.
 */
using UnityEngine;

public class MovePlayer : MonoBehaviour {
	Rigidbody2D rigid;
	Animator animator;
	public Vector2 speedL;
	public Vector2 speedR;
	bool isAttack;

	// Use this for initialization
	void Start () {
		rigid = gameObject.GetComponent<Rigidbody2D>();
		animator = gameObject.GetComponent<Animator>();
	}
	
	// Update is called once per frame
	void Update () {
		// GetKeyDown is true only on the frame the key goes down, so holding the key does not
		// reapply the velocity.
		if(Input.GetKeyDown(KeyCode.LeftArrow)){
			MoveLeft();
		}
		else if(Input.GetKeyDown(KeyCode.RightArrow)){
			MoveRight();
		}
	}

	public void MoveLeft(){
		rigid.velocity = speedL;
	}

	public void MoveRight(){
		rigid.velocity = speedR;
	}
}
