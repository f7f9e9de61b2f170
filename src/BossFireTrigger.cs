/*
 * Handles the boss fireball. Touching the player stuns them, and landing on the ground spawns a
 * lingering impact object and ends the boss skill. The BossFrieDurance placed on that impact
 * object clears the stun flags set here.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class BossFireTrigger : MonoBehaviour {
		private bool isLock=false;
		private float time=3f;
		private bool isTime=false;
		public GameObject[] Storage=new GameObject[2];
		private float _hight=2.2f;
		private float h ;
		private GameObject skill;
		private Vector2 post;
		public BossFireControl BossSkill;
		// Use this for initialization
		void Start ()
		{
				h = FightData.GetPlayer ().transform.position.y;
		}
	 
		void OnTriggerEnter2D (Collider2D other)
		{
				if (other.gameObject.tag == "Player") {
						// The player's input and PlayerController are switched off, and FightData
						// flags mark the player as iced and dizzy.
						isLock = true;
						other.gameObject.GetComponent<PlayerController> ().ActionEnable (false);
						other.gameObject.GetComponent<PlayerController> ().ani_dizzy_move ();
						FightData.GetPlayer ().GetComponent<PlayerController> ().enabled = false;
						FightData.e_Ice = true;
						FightData.PlayerDizzy = true;
				}
				if (other.gameObject.tag == "ground") {
						// Gravity and speed are zeroed so the fireball stays where it landed.
						this.gameObject.GetComponent<Rigidbody2D> ().gravityScale = 0;
						this.gameObject.GetComponent<Rigidbody2D> ().velocity = Vector2.zero;
						// A copy of Storage[1] has its own trigger removed and is handed to a
						// BossFrieDurance timer, which later destroys it.
						GameObject skill = Instantiate (Storage [1]);
						Destroy (skill.GetComponent<SkillFireBoomTrigger> ());
						skill.transform.position = this.gameObject.transform.position;
						skill.AddComponent<BossFrieDurance> ().Ice (skill); 
						SendMessage ("delet");
						BossSkill.SkillEnd();
				}
		}
	 
		/// <summary>
		/// Waits 0.4 seconds, then destroys the fireball.
		/// </summary>
		IEnumerator delet ()
		{
				yield return new WaitForSeconds (0.4f);
				Destroy(this.gameObject);
		}
}
