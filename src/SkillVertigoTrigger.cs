/*
 * Burst area that hurts and stuns enemies entering it for one second, then hides at x = 50 with
 * IsDelet set until SkillVertigo reuses it through Show.
 */
using UnityEngine;

public class SkillVertigoTrigger : MonoBehaviour
{
	//伤害判定触发器

	float thump;//技能暴击伤害
	float damage;//技能普通伤害
	float thumpRate;//暴击概率

	public bool IsDelet = false;

	void Start()
	{
		Invoke("NOTrigger" , 1f);		                                                                                    
	}

	void OnTriggerEnter2D(Collider2D other)
	{
		if(other.gameObject.tag == "enemy" && !IsDelet)
		{
			// Damage is recomputed on every hit from the current player stats and skill 105.
			Hurt();

			
			// Crit roll: a thumpRate of 0.2 gives a heavy hit 20% of the time.
			if(UnityEngine.Random.value < thumpRate)
			   other.gameObject.GetComponent<EnemyController>().DelHP((float)(long)thump , HitType.Heavy);
			else
			   other.gameObject.GetComponent<EnemyController>().DelHP((float)(long)damage);

            if (other.gameObject.GetComponent<AI_Base>().EnemyId() != EnemyId.DragonBoss)
            {
                other.gameObject.GetComponent<AI_Base>().Hurt_Vertigo();
            }

			GameUtils.ShakeScreen();
		}
	}

	void NOTrigger()
	{
 
        this.gameObject.SetActive(false);
		this.gameObject.transform.position = new Vector3(50, transform.position.y, transform.position.z);
		IsDelet = true;
	}

	void Hurt()
	{ 

		
		// Without a PlayerController the values from the previous hit stay, starting from 0.
		if(FightData.GetPlayer().GetComponent<PlayerController>())
		{
			thump = LevelDataInit.playerThump * FightData.GetSkillData(105).addPerValue();//暴击伤害
			damage = LevelDataInit.playerDamage * FightData.GetSkillData(105).addPerValue();//普通伤害
			thumpRate = FightData.GetPlayer().GetComponent<PlayerController>().thumpRate;//暴击率
		}

	}

	public void Show()
	{
		this.gameObject.SetActive(true);

		IsDelet = false;

		Invoke("NOTrigger" , 1f);
	}
}
