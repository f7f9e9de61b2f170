/*
 * Pushes enemies and the player sideways while they are inside the storm, and ends the storm after
 * 4.3 seconds. The push direction comes from the storm's rotation at Start. While the storm lasts,
 * the camera's AI_FlyControl random start is paused.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class BossSnowstormTrigger : MonoBehaviour {
		public BossSnowstormControl sonowstormControl;
		private float MaxSpeed = 400f;
		private float Speed = 400f;
		// Use this for initialization
		void Start ()
		{
				if (this.gameObject.transform.rotation.y == 1f) {
						Speed = MaxSpeed;
				} else {
						Speed = -MaxSpeed;
				}
				StartCoroutine ("SnowstormEnd");
				if (Camera.main.gameObject.GetComponent<AI_FlyControl> ())
						Camera.main.gameObject.GetComponent<AI_FlyControl> ().CancelRandStart (false);
		}
	 
		void OnTriggerStay2D (Collider2D other)
		{
				if (other.gameObject.tag == "enemy" || other.gameObject.tag == "Player") {
						if (other.gameObject.name != "7005(Clone)") {
								Rigidbody2D _bodys = other.gameObject.GetComponent<Rigidbody2D> ();
								if (_bodys) {
										// Any iTween on the body is removed first so it cannot
										// keep moving the object against the push.
										if (other.gameObject.GetComponent<iTween> ()) {
												Destroy (other.gameObject.GetComponent<iTween> ());
										}
										// The impulse is the gap between the wanted velocity and
										// the current one. A body moving at (3, -2) gets (-403, 0)
										// when Speed is -400, which for a mass of 1 sets its
										// horizontal speed straight to -400 and leaves vertical
										// motion alone.
										Vector2 targetSpeed = new Vector2 (Speed, _bodys.velocity.y);
										Vector2 deltaSpeed = targetSpeed - _bodys.velocity;
										_bodys.AddRelativeForce (deltaSpeed, ForceMode2D.Impulse);
								}
						}
				}
		}

		IEnumerator SnowstormEnd ()
		{
				yield return new WaitForSeconds (4.3f);
				// SkillEnd destroys this component, but Unity delays the destroy until the end of
				// the frame, so the lines below still run.
				sonowstormControl.SkillEnd ();
				if (Camera.main.gameObject.GetComponent<AI_FlyControl> ())
						Camera.main.gameObject.GetComponent<AI_FlyControl> ().CancelRandStart (true);
				if (GameObject.FindWithTag ("FightUI").GetComponent<AI_SprintControl> ())
						GameObject.FindWithTag ("FightUI").GetComponent<AI_SprintControl> ().Snowstorm ();
		}
}
