/*
 * Explosion left by a landed fireball: it hurts enemies entering it for 0.8 seconds, then recycles
 * itself to x = 55 for reuse through Show, which restarts that timer.
 */
using UnityEngine;

public class SkillFireBoomTrigger : MonoBehaviour
{

	float fireHp;

    /// <summary>
    /// 会回收
    /// </summary>
	public bool IsDelet;

	int current = 1;
	void Start()
	{
		Invoke("NOTrigger" , 0.8f);

		current = FightData.current;


	}

	void OnTriggerEnter2D(Collider2D other)
	{
		if(other.gameObject.tag == "enemy")
		{
			// Hits that come after a fight-link change are ignored.
			if(FightData.current != current)
   				return;

			// A recycled explosion no longer hurts anything.
			if(IsDelet)
			   return;


            fireHp = LevelDataInit.playerDamage * FightData.SkillHurt(106);
            other.gameObject.GetComponent<EnemyController>().DelHP((float)(long)fireHp);
		}
	}

	void NOTrigger()
	{
		 IsDelet = true;
		 this.gameObject.SetActive(false);
		 transform.position = new Vector3(55 , transform.position.y, transform.position.z);	
	}

	public void Show()
	{
		IsDelet = false;
		
		gameObject.SetActive(true);
		
		Invoke("NOTrigger" , 0.8f);

        current = FightData.current; 
    }

}
