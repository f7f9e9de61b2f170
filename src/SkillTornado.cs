/*
 * Tornado that lasts 4.95 seconds per Show, knocking back and stunning enemies inside it, then
 * recycling itself to x = 40 with IsDelet set. Start shows it at its spawn point and parents it
 * under the Blood-tagged object.
 */
using UnityEngine;
using System.Collections;

public class SkillTornado : MonoBehaviour
{

	//伤害判定触发器

	float fireHp;

	public bool IsDelet;


	void Start()
	{
		Show(gameObject.transform.position);

		gameObject.transform.parent = GameObject.FindWithTag("Blood").transform;
	}

	void OnTriggerStay2D(Collider2D other)
	{
		if(other.gameObject.tag == "enemy" && other.gameObject.GetComponent<AI_Base>() && !other.gameObject.GetComponent<AI_Base>().IsInSitu)
		{	


			other.gameObject.GetComponent<Rigidbody2D>().velocity = Vector2.zero;
            if (other.gameObject.GetComponent<AI_Base>().EnemyId() != EnemyId.DragonBoss)
            {

				// Non-dragon enemies are thrown upward, to the right when their x scale is
				// negative and to the left otherwise; the dragon only stops.
				if (other.gameObject.transform.localScale.x < 0)
				{
					other.gameObject.GetComponent<Rigidbody2D>().velocity = new Vector2(20, 30);
				}
				else
				{
					other.gameObject.GetComponent<Rigidbody2D>().velocity =
						new Vector2(-20, 30);
				}
			}

			// IsTornado keeps Hurt_Tornado from repeating while an enemy stays inside.
			if(!other.gameObject.GetComponent<AI_Base>().IsTornado)
			  other.gameObject.GetComponent<AI_Base>().Hurt_Tornado();
		}
	}

	IEnumerator SkillTornadoEnd()
	{
		yield return new WaitForSeconds(4.95f);
		this.gameObject.SetActive(false);
		this.gameObject.transform.position = new Vector3(40, transform.position.y, transform.position.z);
		IsDelet = true;

		GameUtils.GetPlayer().EndSkillPose(SkillRole.Fairy);
	}

	public void Show(Vector3 vector)
	{
		transform.position = vector;

		gameObject.SetActive(true);

		IsDelet = false;

		fireHp = LevelDataInit.playerDamage * FightData.SkillHurt(104);

		SoundManage.single.PlaySoundEF(SoundManage.SKill_EF_Skill5_S);

		StartCoroutine("SkillTornadoEnd");

        GameUtils.GetPlayer().BeginSkillPose(SkillRole.Fairy);
    }

}
