/*
 * Runs a boss skill that, once the AI allows it, makes the boss jump and a second later places a
 * pull zone on the far side of the arena. It also shows short-lived effects near the boss.
 * UseAction starts the cast, or FixedUpdate does if the AI was busy, and SkillStauts "1" stops
 * FixedUpdate from starting it twice. The zone's BossDeathTrigger calls SkillEnd when its timer
 * runs out, and SkillEnd picks a new random refresh time. Delet frees the player and destroys the
 * objects this skill spawned.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

public class BossDeathControl : BaseSkill_Boss {

		private GameObject Player;
		private EnemyBossControl _BossController;
		public GameObject DieObj;
		private GameObject skill;
		public GameObject Tx2;
		private GameObject Skill;
		private GameObject _Tx;
		private GameObject _Tx2;
		private float Ph;
		void Start ()
		{
				RefreshTime = UnityEngine.Random.Range (6, 12);
				InItUseSKill ();
				SkillStauts = "0";
				_BossController = this.gameObject.GetComponent<EnemyBossControl> ();
				AI_base = this.gameObject.GetComponent<AI_Base> ();
				dialonue = GameObject.FindWithTag ("FightUI").GetComponent<DialogueControl> ();
		}
	 
		/// <summary>
		/// IsSkill is set even when SkillContral refuses, so FixedUpdate keeps retrying the cast on
		/// later physics steps until it is allowed.
		/// </summary>
		public override void UseAction ()
		{
				IsSkill = true;
				if (AI_base.SkillContral ()) {
						dialonue.SetSkill (this.gameObject);
						Jump ();
						StartCoroutine ("AddDeath");
						SkillStauts = "1";
				}
		}
	 
		public override void SkillEnd ()
		{
				IsSkill = false;
				_BossController.SKillEnd ();
				AI_base.Skill_End ();
				RefreshTime = UnityEngine.Random.Range (6, 12);
				InItUseSKill ();
				SkillStauts = "0";
		}
	 
		/// <summary>
		/// After a one second delay the zone goes on the side opposite the boss. A boss at x = 3
		/// puts it at x = -14, and a boss at x = 0 or less puts it at x = 14, in both cases at y =
		/// 2.
		/// </summary>
		IEnumerator AddDeath ()
		{
				yield return new WaitForSeconds (1f);
				float X = 0f;
				if (AI_base.gameObject.transform.position.x > 0) {
						X = -14f;
				} else {
						X = 14f;
				}
				// An existing zone is reused, and its old trigger is replaced by a new one so that
				// the new component's Start runs again, restarting its three second timer and
				// recording the player height again.
				if (Skill) {
						Destroy (Skill.GetComponent<BossDeathTrigger> ());
						Skill.transform.position = new Vector3 (X, 2f, 0);
						Skill.SetActive (true);
						Skill.AddComponent<BossDeathTrigger> ().deathControl = this;
				} else {
						Skill = (GameObject)Instantiate (DieObj, new Vector3 (X, 2f, 0), Quaternion.identity);
						Skill.AddComponent<BossDeathTrigger> ().deathControl = this;
				}
				Skill.layer = LayerMask.NameToLayer ("Tip");
				StopCoroutine ("AddDeath");
		}
	 
		void FixedUpdate ()
		{
				if (IsSkill && SkillStauts == "0" && AI_base.SkillContral ()) {
						dialonue.SetSkill (this.gameObject);
						Jump ();
						StartCoroutine ("AddDeath");
						SkillStauts = "1";
				}
		}
	 
		/// <summary>
		/// Places the two effects 0.7 above the boss, with the second shifted 0.5 toward the side
		/// the boss faces (positive localScale.x gives +0.5). They are created and added to
		/// FightData.BossTxArray only on first use, then moved and reactivated, and DeletTx hides
		/// each one after 0.5 seconds.
		/// </summary>
		public void AddTx ()
		{
				float X = this.gameObject.transform.position.x;
				float X2 = this.gameObject.transform.position.x;
				if (this.gameObject.transform.localScale.x > 0f) {
						X2 += 0.5f;
				} else {
						X2 -= 0.5f;
				}
				if (_Tx && _Tx2) {
						_Tx.transform.position = new Vector3 (X, this.gameObject.transform.position.y + 0.7f, 0);
						_Tx2.transform.position = new Vector3 (X2, this.gameObject.transform.position.y + 0.7f, 0);
						_Tx.SetActive (true);
						_Tx2.SetActive (true);
				} else {
						_Tx = (GameObject)Instantiate (Tx, new Vector3 (this.gameObject.transform.position.x, this.gameObject.transform.position.y + 0.7f, 0), Quaternion.identity);
						_Tx2 = (GameObject)Instantiate (Tx2, new Vector3 (X2, this.gameObject.transform.position.y + 0.7f, 0), Quaternion.identity);
						FightData.BossTxArray.Add (_Tx);
						FightData.BossTxArray.Add (_Tx2);
				}
				_Tx.transform.localScale = this.gameObject.transform.localScale;
				_Tx2.transform.localScale = this.gameObject.transform.localScale;
				StartCoroutine ("DeletTx", _Tx);
				StartCoroutine ("DeletTx", _Tx2);
		}
	 
		IEnumerator DeletTx (GameObject _tx)
		{
				yield return new WaitForSeconds (0.5f);
				_tx.SetActive (false);
		}
	 
		/// <summary>
		/// Puts the player back in a normal state in case the pull zone froze and spun them: only
		/// rotation stays frozen, they stand upright, and they move to the boss's x.
		/// </summary>
		public override void Delet ()
		{
				GameObject player = FightData.GetPlayer ();
				if (player) {
						player.GetComponent<Rigidbody2D> ().constraints = RigidbodyConstraints2D.FreezeRotation;
						player.transform.rotation = Quaternion.Euler (new Vector3 (0, 0, 0));
						// The player keeps their current height.
						Ph = player.transform.position.y;
						player.transform.position = new Vector3 (this.gameObject.transform.position.x, Ph, 0f);
				}
				// The fields are nulled after Destroy so the reuse checks in AddTx and AddDeath
				// create new objects.
				if (_Tx) {
						Destroy (_Tx);
						_Tx = null;
				}
				if (_Tx2) {
						Destroy (_Tx2);
						_Tx2 = null;
				}
				if (Skill) {
						Destroy (Skill);
						Skill = null;		
				}
		}
}
