/*
 * Hit area that hurts each enemy entering it during its first 0.3 seconds, then turns off its
 * collider.
 */
using UnityEngine;

public class SkillFireTrigger : MonoBehaviour
{
	//伤害判定触发器

	float fireHp = 30;

	float times = 0.2f; //关闭碰撞时间

    /// <summary>
    /// 当前链接id
    /// </summary>
    int current = 1;

	void Start()
	{
        Invoke("NOTrigger" , 0.3f);

        current = FightData.current;

        // Base damage plus the skill share: damage 100 with SkillHurt 0.5 gives 150.
        fireHp = LevelDataInit.playerDamage + LevelDataInit.playerDamage * FightData.SkillHurt(106);
	}

	void OnTriggerEnter2D(Collider2D other)
	{
		if(other.gameObject.tag == "enemy")
		{
			if(FightData.current != current)
			  return;
	
			other.gameObject.GetComponent<EnemyController>().DelHP((float)(long)(fireHp));
		}
	}

	void NOTrigger()
	{
		GetComponent <Collider2D>().enabled = false;
	}
}
