/*
 * Counts player attacks against a fire column. On the tenth it makes the collider a trigger so the
 * player can pass through, and tells BossFireColumnControl to make the column disappear. Show
 * resets the count for reuse.
 */
using UnityEngine;

public class BossFireColumn : BaseMoveScript {
		public BossFireColumnControl fireColunmControl;
		public float Hp=247803f;
		private int ones = 0;
		void OnCollisionStay2D (Collision2D collision)
		{
	 
				if (collision.gameObject.tag == "Player") {
						if (collision.gameObject.GetComponent<PlayerController> () && collision.gameObject.GetComponent<PlayerController> ().isAttack) {
								// Clearing isAttack makes one attack count once, not once per
								// physics step of contact.
								collision.gameObject.GetComponent<PlayerController> ().isAttack = false;
								ones++;
								// Once the collider is a trigger, collision callbacks stop, so
								// counting halts until Show turns it back.
								if (ones >= 10) {
										this.gameObject.GetComponent<Collider2D> ().isTrigger = true;
										fireColunmControl.AddDisappear ();
								}
						}
				}
		}
	 
		public void Show ()
		{
				ones = 0;
				this.gameObject.GetComponent<Collider2D> ().isTrigger = false;
		}
}
