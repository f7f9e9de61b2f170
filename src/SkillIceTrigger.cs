/*
 * Keeps an ice effect on the enemy given to GetIceAndEnemy. For the dragon boss it follows the
 * child named "9001" instead of the root, and it destroys the effect once the enemy is gone.
 */
using UnityEngine;

public class SkillIceTrigger : MonoBehaviour
{

	//伤害判定触发器
	GameObject enemy;
	 
	protected Transform dragon;

	public void GetIceAndEnemy(GameObject _enemy)
	{
		enemy = _enemy;

		if(enemy.GetComponent<AI_Base>() && enemy.GetComponent<AI_Base>().EnemyId() == EnemyId.DragonBoss)
        {
			dragon = enemy.transform.FindChild("9001");
		}
	}

	void Update()
	{

		if(enemy && gameObject && enemy.GetComponent<AI_Base>())
		{	
			if(enemy.GetComponent<AI_Base>().EnemyId() == EnemyId.DragonBoss)
			{
				if(dragon)
				   gameObject.transform.position = dragon.position;
			}
			else
				gameObject.transform.position = enemy.transform.position;
		}

		if(!enemy)
		  Destroy(gameObject);
	}
}
