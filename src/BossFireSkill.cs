/*
 * Drops one fireball from high above the arena, aimed from the player's position, as soon as the
 * component starts. BossFireControl adds a new copy of it for each cast.
 */
using UnityEngine;
using System;

public class BossFireSkill : MonoBehaviour {
		public GameObject[] B_Fire;
		private GameObject skill;
		private Rigidbody2D body;
		private int isLR = 1;
		// Use this for initialization
		void Start ()
		{
				Frie ();
		}
	 
		//放置火球
		private void Frie ()
		{
				// X is the spawn x, chosen from the player's x. A player between -4 and 4 gets 21
				// or 34 at random. Left of -4, the x is truncated toward zero and looked up in the
				// table, so -7.3 becomes -7 and X = 18, while -14 or less gives 10. Right of 4, X
				// = pX + 26, so 6 gives 32.
				float X = 20f;
				float pX = FightData.GetPlayer ().transform.position.x;
				if (pX >= -4f && pX <= 4f) {
						if (UnityEngine.Random.value >= 0.5f) {
								X = 21f;
						} else {
								X = 34f;
						}
				} else if (pX < -4f) {
						int pXX = (int)pX;
						if (pXX <= -14) {
								X = 10f;
						}
						switch (pXX) {
						case -13:
								X = 12f;
								break;
						case -12:
								X = 13f;
								break;
						case -11:
								X = 14f;
								break;
						case -10:
								X = 14f;
								break;
						case -9:
								X = 16f;
								break;
						case -8:
								X = 17f;
								break;
						case -7:
								X = 18f;
								break;
						case -6:
								X = 19f;
								break;
						case -5:
								X = 20f;
								break;
						case -4:
								X = 21f;
								break;
						}
				} else if (pX > 4f) {
						X = Mathf.Abs (pX + 26f);
				}
				// The fireball starts at y = 28 with gravity scale 2 and a leftward speed of 16.
				// Its stock trigger is swapped for a BossFireTrigger linked to this boss's
				// BossFireControl.
				skill = (GameObject)Instantiate (B_Fire [0], new Vector3 (X, 28f, 0), Quaternion.identity);
				body = skill.GetComponent<Rigidbody2D> ();
				skill.layer = LayerMask.NameToLayer ("Tip");
				body.gravityScale = 2f;
				body.velocity = new Vector2 (-16f, body.velocity.y);
				Destroy (skill.GetComponent<SkillFireBallTrigger> ());
				skill.AddComponent<BossFireTrigger> ().Storage = B_Fire;
				skill.GetComponent<BossFireTrigger> ().BossSkill = this.gameObject.GetComponent<BossFireControl> ();
		}
}
