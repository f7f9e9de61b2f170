/*
 * Runs a boss shock skill. When the AI allows it the boss plays its skill animation, and
 * Shock_Scane then makes the player jump, shakes the screen and shows an effect. Hu is checked
 * every physics step, waits for the player to come back down, and then makes them dizzy for one
 * second. Skill_Shock_End resets the skill timer, and Delet removes the effect and calls
 * BossSkillControl.InDizzy_End.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

public class BossShockContral : BaseSkill_Boss {
		public EnemyBossControl _BossController;
		private bool IsShock;
		private GameObject _Tx;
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
				// IsSkill stays set when SkillContral refuses, so FixedUpdate retries the start on
				// later steps.
				IsSkill = true;
				if (AI_base.SkillContral ()) {
						dialonue.SetSkill (this.gameObject);
						AI_base.Skill1 ();
						SkillStauts = "1";
						_BossController.ani_skill ();
				}
		}
	 
		public void Skill_Shock_End ()
		{
				if (_BossController) {
						IsSkill = false;
						_BossController.SKillEnd ();
						AI_base.Skill_End ();
						RefreshTime = UnityEngine.Random.Range (6, 12);
						InItUseSKill ();
				}
				// SkillStauts is reset even without a boss controller, which lets FixedUpdate
				// start the skill again if IsSkill is still set.
				SkillStauts = "0";
		}
	 
		/// <summary>
		/// Player actions stay disabled from here until Shock_Dizzy_End, one second after landing.
		/// </summary>
		public void Shock_Scane ()
		{
				if (GameUtils.isGameOver)
						return;
				PlayerController pc = GameUtils.GetPlayer ();
				pc.ActionEnable (false);
				pc.Jump ();
				GameUtils.ShakeScreen ();
				AddTx ();
				IsShock = true;	
		}
	 
		IEnumerator Shock_Dizzy_End ()
		{
				yield return new WaitForSeconds (1f);
				PlayerController pc = GameUtils.GetPlayer ();
				pc.ani_idle ();
				pc.ActionEnable (true);
				pc.LayerPlayer ();
				FightData.PlayerDizzy = false;
		}
	 
		void FixedUpdate ()
		{
				if (IsSkill && SkillStauts == "0") {
						if (AI_base) {
								if (AI_base.SkillContral ()) {
										dialonue.SetSkill (this.gameObject);
										AI_base.Skill1 ();
										SkillStauts = "1";
										_BossController.ani_skill ();
								}
						}
				}
				Hu ();
		}
	 
		public void Hu ()
		{
				// A player height of 0.9 or less counts as landed, and IsShock is cleared so the
				// dizzy state is applied once per shock.
				if (IsShock) { 
						if (FightData.GetPlayer ().transform.position.y <= 0.9f) {
								PlayerController pc = GameUtils.GetPlayer ();
								pc.ani_dizzy_move ();
								FightData.PlayerDizzy = true;
								StartCoroutine ("Shock_Dizzy_End");
								GameObject.FindWithTag ("FightUI").GetComponent<BossSkillControl> ().Shock_Dizzy_End ();
								IsShock = false;
						}
				}
		}
	 
		/// <summary>
		/// One effect is placed 0.4 above the boss, created and registered only on first use, given
		/// the boss's scale, and hidden after two seconds.
		/// </summary>
		public void AddTx ()
		{
				if (_Tx) {
						_Tx.transform.position = new Vector3 (this.gameObject.transform.position.x, this.gameObject.transform.position.y + 0.4f, 0);
						_Tx.SetActive (true);
				} else {
						_Tx = (GameObject)Instantiate (Tx, new Vector3 (this.gameObject.transform.position.x, this.gameObject.transform.position.y + 0.4f, 0), Quaternion.identity);
						FightData.BossTxArray.Add (_Tx);
				}
				_Tx.transform.localScale = this.gameObject.transform.localScale;
				StartCoroutine ("DeletTx", _Tx);
		}
	 
		IEnumerator DeletTx (GameObject _tx)
		{
				yield return new WaitForSeconds (2f);
				if (_tx)
						_tx.SetActive (false);
		}
	 
		public override void Delet ()
		{
				if (_Tx) {
						Destroy (_Tx);
						_Tx = null;
				}
				GameObject.FindWithTag ("FightUI").GetComponent<BossSkillControl> ().InDizzy_End (1f);
		}
}
