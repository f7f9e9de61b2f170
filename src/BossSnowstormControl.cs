/*
 * Runs a boss snowstorm. Once the AI allows it the boss jumps and, a second later, a storm object
 * appears on the side away from the boss with a new BossSnowstormTrigger attached. That trigger
 * pushes bodies for 4.3 seconds and then calls SkillEnd, which removes the trigger, hides the
 * storm and sets a new random refresh time. Delet destroys the storm object.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

public class BossSnowstormControl : BaseSkill_Boss {

		private GameObject Player;
		private EnemyBossControl _BossController;
		public GameObject[] Xue;
		private GameObject Skill;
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
						Jump ();
						dialonue.SetSkill (this.gameObject);
						StartCoroutine ("AddSnowstorm");
						SkillStauts = "1";
				}
		}
	 
		/// <summary>
		/// The boss's AI_base must be an AI_Enemy2, otherwise the cast gives null and the call
		/// throws.
		/// </summary>
		public override void Jump ()
		{
				(AI_base as AI_Enemy2).SkillJump ();
		}
	 
		void FixedUpdate ()
		{
				if (IsSkill && SkillStauts == "0" && AI_base.SkillContral ()) {
						Jump ();
						dialonue.SetSkill (this.gameObject);
						StartCoroutine ("AddSnowstorm");
						SkillStauts = "1";
				}
		}

		public override void SkillEnd ()
		{
				if (Skill) {
						Destroy (Skill.GetComponent<BossSnowstormTrigger> ());
						Skill.SetActive (false);
				}
				IsSkill = false;
				_BossController.SKillEnd ();
				AI_base.Skill_End ();
				RefreshTime = UnityEngine.Random.Range (6, 12);
				InItUseSKill ();
				SkillStauts = "0";
		}
	 
		IEnumerator AddSnowstorm ()
		{
				yield return new WaitForSeconds (1f);
				// A boss at x = 3 puts the storm at x = -14 with no rotation, so its trigger
				// pushes at -400. A boss at x = -3 puts it at x = 14, turned 180 degrees about y,
				// giving +400.
				float X = 0f;
				if (AI_base.gameObject.transform.position.x > 0) {
						X = -14f;
				} else {
						X = 14f;
				}
				if (Skill) {
						Skill.transform.position = new Vector3 (X, 2f, 0);
						Skill.SetActive (true);
				} else {
						Skill = (GameObject)Instantiate (Xue [0], new Vector3 (X, 2f, 0), Quaternion.identity);
						FightData.BossTxArray.Add (Skill);
				}
				if (this.gameObject.transform.position.x < 0f)
						Skill.transform.rotation = new Quaternion (0f, 1f, 0f, 0f);
				else
						Skill.transform.rotation = Quaternion.identity;
				// A new trigger is added on each cast because SkillEnd destroys the old one, and
				// its Start reads the rotation set just above.
				Skill.AddComponent<BossSnowstormTrigger> ().sonowstormControl = this;
				StopCoroutine ("AddSnowstorm");
		}
		
		public override void Delet ()
		{
				if (Skill) {
						Destroy (Skill);
						Skill = null;
				}
		}
}
