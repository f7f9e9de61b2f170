/*
 * Drives one falling fireball. It slides left at 30 units per second under gravity until it
 * touches ground, where it spawns or reuses an explosion, recycles itself into the shared pool and
 * counts the landing. Enemies it touches on the way take damage while the fight link is unchanged.
 */
using UnityEngine;

public class SkillFireBallTrigger : MonoBehaviour
{

	/// <summary>
	/// 爆炸特效
	/// </summary>
	public GameObject fireBoom;

	/// <summary>
	/// 是否移动
	/// </summary>
	bool isMove;

	/// <summary>
	/// 当前链接id
	/// </summary>
	int current;

    /// <summary>
    /// 持续时间
    /// </summary>
    public float times;

	public bool IsDelet;

	GameObject _Parent;
	

	void Start()
	{
		 
		current = FightData.current;
		isMove = true;
		GetComponent<Rigidbody2D>().gravityScale = 25;

		_Parent = GameObject.FindWithTag("Blood");
	}

	void Update()
	{
        if (isMove)
        {
            GetComponent<Rigidbody2D>().velocity = new Vector2(-30, GetComponent<Rigidbody2D>().velocity.y);
        }
    }

	void OnTriggerEnter2D(Collider2D other)
	{
		if(other.gameObject.tag == "ground")
		{
			isMove = false;
			GetComponent<Rigidbody2D>().gravityScale = 0;	
			GetComponent<Rigidbody2D>().velocity = Vector2.zero;

			bool oke = false;

			// The pool holds fireballs and explosions alike, so only entries with
			// SkillFireBoomTrigger are candidates.
			for(int i = 0;i < FightData.FireBallArray.Count;i++)
			{
				if(!FightData.FireBallArray[i].GetComponent<SkillFireBoomTrigger>())
				   continue;

				if(FightData.FireBallArray[i].GetComponent<SkillFireBoomTrigger>().IsDelet)
				{
					FightData.FireBallArray[i].transform.position = new Vector3(gameObject.transform.position.x , 1.5f , 0);
					
					FightData.FireBallArray[i].GetComponent<SkillFireBoomTrigger>().Show();
					 
					oke = true;
					
					break;
				}
			}

			if(!oke)
			{
				GameObject fb = 
					(GameObject)Instantiate(fireBoom, new Vector2(gameObject.transform.position.x, 1.5f), Quaternion.identity);

				fb.transform.parent = _Parent.transform;

				FightData.FireBallArray.Add(fb);
			}


			// Marks this ball free for SkillFireBall to reuse and parks it off to the side at x =
			// 60.
			IsDelet = true;
			this.gameObject.SetActive(false);
			this.gameObject.transform.position = new Vector3(60, transform.position.y, transform.position.z);

			GameUtils.ShakeScreen();
			SoundManage.single.PlaySoundEF(SoundManage.SKill_EF_Skill6_S);

			FightData.FireBallOnce += 1;

			// The count is shared by every ball, so the girl's skill pose ends on each sixth
			// landing.
			if(FightData.FireBallOnce >= 6)
			{
				GameUtils.GetPlayer().EndSkillPose(SkillRole.Girl);
				FightData.FireBallOnce = 0;
			}

		}
		else if(other.gameObject.tag == "enemy")
		{

			if(FightData.current != current)
               return;	

            // Damage 100 with SkillHurt 1.5 removes 150 HP.
            float skillHurt = LevelDataInit.playerDamage * FightData.SkillHurt(106);
			other.gameObject.GetComponent<EnemyController>().DelHP((float)(long)skillHurt);
		}
	}

	/// <summary>
	/// Resets a recycled ball; the caller sets its position first.
	/// </summary>
	public void Show()
	{

		current = FightData.current;
		isMove = true;
		GetComponent<Rigidbody2D>().gravityScale = 25;
		IsDelet = false;
		
		gameObject.SetActive(true);
	}

}
