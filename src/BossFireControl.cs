/*
 * Runs a boss skill that, when the AI allows it, plays the skill animation and attaches a fresh
 * BossFireSkill, which drops one fireball. UseAction starts the cast at once, or leaves IsSkill
 * set so FixedUpdate retries it, and SkillStauts "1" blocks a second start. The fireball's
 * BossFireTrigger calls SkillEnd when it hits the ground. AddTx shows a pair of brief effects
 * beside the boss, and Delet removes them and calls BossSkillControl.InDizzy_End.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

public class BossFireControl : BaseSkill_Boss {
		public GameObject[] B_fire;
		public EnemyBossControl _BossController;
		private GameObject _Tx;
		public GameObject _Tx2;
		private GameObject _tx2;
		// Use this for initialization
		void Start ()
		{
				RefreshTime = UnityEngine.Random.Range (6, 12);
				InItUseSKill ();
				SkillStauts = "0";
				_BossController = this.gameObject.GetComponent<EnemyBossControl> ();
				AI_base = this.gameObject.GetComponent<AI_Base> ();
				dialonue = GameObject.FindWithTag ("FightUI").GetComponent<DialogueControl> ();
		}
	 
		public override void UseAction ()
		{
				IsSkill = true;
				if (AI_base.SkillContral ()) {
						dialonue.SetSkill (this.gameObject);
						AI_base.Skill1 ();
						SkillStauts = "1";
						// Any earlier BossFireSkill is removed so the new component's Start runs
						// and throws a new fireball using this boss's B_fire prefabs.
						if (this.gameObject.GetComponent<BossFireSkill> ())
								Destroy (this.gameObject.GetComponent<BossFireSkill> ());
						this.gameObject.AddComponent<BossFireSkill> ().B_Fire = B_fire;
						_BossController.ani_skill ();
				}
		}
	 
		public override void SkillEnd ()
		{
				IsSkill = false;
				// Without the boss controller the whole reset is skipped, and SkillStauts keeps
				// its current value.
				if (_BossController) {
						_BossController.SKillEnd ();
						if (AI_base) {
								AI_base.Skill_End ();
						}
						RefreshTime = UnityEngine.Random.Range (6, 12);
						InItUseSKill ();
						SkillStauts = "0";
				}
		}
	 
		void FixedUpdate ()
		{
				if (IsSkill && SkillStauts == "0") {
						if (AI_base) {
								if (AI_base.SkillContral ()) {
										dialonue.SetSkill (this.gameObject);
										AI_base.Skill1 ();
										SkillStauts = "1";
										if (this.gameObject.GetComponent<BossFireSkill> ())
												Destroy (this.gameObject.GetComponent<BossFireSkill> ());
										this.gameObject.AddComponent<BossFireSkill> ().B_Fire = B_fire;
										_BossController.ani_skill ();
								}
						}
				}
		}
	 
		/// <summary>
		/// Places the two effects one unit on either side of the boss, the first on its facing
		/// side. With localScale.x positive and the boss at x = 5, they go to 6 and 4. Both copy
		/// the boss's scale, so they mirror along with it.
		/// </summary>
		public void AddTx ()
		{
				float X = this.gameObject.transform.position.x;
				float X2 = this.gameObject.transform.position.x;
				if (this.gameObject.transform.localScale.x > 0f) {
						X += 1;
						X2 -= 1;
				} else {
						X -= 1;
						X2 += 1;
				}
				// The effects are created and added to FightData.BossTxArray only once, then
				// reused.
				if (_Tx && _tx2) {
						_Tx.SetActive (true);
						_tx2.SetActive (true);
						_Tx.transform.position = new Vector3 (X, this.gameObject.transform.position.y, 0);
						_tx2.transform.position = new Vector3 (X2, this.gameObject.transform.position.y, 0);
				} else {
						_Tx = (GameObject)Instantiate (Tx, new Vector3 (X, this.gameObject.transform.position.y, 0), Quaternion.identity);
						_tx2 = (GameObject)Instantiate (_Tx2, new Vector3 (X2, this.gameObject.transform.position.y, 0), Quaternion.identity);
						FightData.BossTxArray.Add (_Tx);
						FightData.BossTxArray.Add (_tx2);
				}
				_Tx.transform.localScale = this.gameObject.transform.localScale;
				_tx2.transform.localScale = this.gameObject.transform.localScale;
				StartCoroutine ("DeletTx", _Tx);
				StartCoroutine ("DeletTx", _tx2);
		}
	 
		IEnumerator DeletTx (GameObject _tx)
		{
				yield return new WaitForSeconds (0.5f);
				// Delet may already have destroyed the effect before the half second passes, hence
				// the check.
				if (_tx)
						_tx.SetActive (false);
		}
	 
		public override void Delet ()
		{
				if (_Tx) {
						Destroy (_Tx);
						_Tx = null;
				}
				if (_tx2) {
						Destroy (_tx2);
						_tx2 = null;
				}
				// Cleanup also calls BossSkillControl.InDizzy_End with 2f, where BossShockContral
				// passes 1f.
				GameObject.FindWithTag ("FightUI").GetComponent<BossSkillControl> ().InDizzy_End (2f);
		}
}
