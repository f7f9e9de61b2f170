/*
 * Pulls the player into the death zone while they overlap it and, after three seconds, ends the
 * boss skill and releases the player. Start records the player's height and schedules Reply,
 * OnTriggerStay2D drags and pins the player, and Reply restores them and hides the zone, which
 * BossDeathControl may reactivate later with a fresh copy of this component.
 */
using UnityEngine;

public class BossDeathTrigger : MonoBehaviour {
		private bool isLock=false;
		private float time=3f;
		private bool isTime=false;
		private float Ph;
		private bool IsHit;
		public BossDeathControl deathControl;
		// Use this for initialization
		void Start ()
		{
				// This height is where a pinned player is put back in Reply.
				Ph = FightData.GetPlayer ().transform.position.y;
				Invoke ("Reply", 3f);
				
		}
	 
		void FixedUpdate ()
		{
				if (!isTime)
						time -= Time.deltaTime;
		}
	 
		void OnTriggerStay2D (Collider2D other)
		{
				if (other.gameObject.tag == "Player") {
						if (isLock)
								return;
						GameObject player = other.gameObject;
						float b = this.gameObject.transform.position.x - player.transform.position.x;
						float s = this.gameObject.transform.position.y - player.transform.position.y;
						// Each physics step moves the player part of the way to the zone centre.
						// With a 0.02 s step the factor is 0.09, so a gap of 4 units shrinks to
						// about 3.64.
						player.transform.position = new Vector3 (Mathf.Lerp (player.transform.position.x, this.gameObject.transform.position.x, Time.deltaTime * 4.5f), Mathf.Lerp (player.transform.position.y, this.gameObject.transform.position.y, Time.deltaTime * 4.5f), 0);
						// Within one unit the player is frozen in place and turned 25 degrees on
						// every further stay call, so they spin until Reply runs.
						if (Vector2.Distance (player.transform.position, this.gameObject.transform.position) <= 1.0f) {
								player.GetComponent<Rigidbody2D> ().constraints = RigidbodyConstraints2D.FreezeAll;
								isTime = true;
								player.transform.Rotate (new Vector3 (0, 0, 25));
								IsHit = true;
						}
				}
		}
	 
		void Reply ()
		{
				if (deathControl)
						deathControl.SkillEnd ();
				// isLock stops later stay calls from pulling the player once the zone has
				// finished.
				isLock = true;
				if (IsHit) {
						GameObject player = FightData.GetPlayer ();
						player.GetComponent<Rigidbody2D> ().constraints = RigidbodyConstraints2D.FreezeRotation;
						player.transform.rotation = Quaternion.Euler (new Vector3 (0, 0, 0));
						player.transform.position = new Vector3 (this.gameObject.transform.position.x, Ph, 0f);
				}
				this.gameObject.SetActive (false);
				CancelInvoke ();
		}
}
