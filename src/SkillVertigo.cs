/*
 * Buffs the player for skill 105's duration and, while the player attacks, drops a
 * SkillVertigoTrigger burst every 20 fixed steps, 6 units out on the side the player faces. Init
 * must supply the burst prefabs before Start runs: index 0 is the aura kept in Storage[0] and
 * index 1 the pooled trigger. The buff and hit sound are undone by BurstOver at the end of the
 * duration, or by DestroyInstantiate when the skill ends early.
 */
using UnityEngine;



public class SkillVertigo : MonoBehaviour
{
	GameObject  player;

	GameObject[] burst;
	bool IsData;

	float stayTime;

	float sudDis = 6 ;

	/// <summary>
	/// Starts at 20 so the first attacking step already drops a burst.
	/// </summary>
	int frame = 20;

	GameObject _Parent;

	GameObject[] Storage = new GameObject[2];


	public void Init(GameObject[] _burst)
	{
		burst = _burst;
	}
	void Start()
	{


 
		GameUtils.ChangeHitSnd(PlayerHitSnd.Ice);

		player = GameObject.FindWithTag("Player");

		IsData = true;


        // The duration is read from skill 105's time.
        stayTime = FightData.SkillTimes(105);



		Invoke("BurstOver" , stayTime);

		Storage[0] = (GameObject)Instantiate(burst[0]);

		_Parent = GameObject.FindWithTag("Blood");


		// These multiply thump and damage, and BurstOver or DestroyInstantiate divide by the same
		// value, so another buff on these fields is kept.
		FightData.GetPlayer().GetComponent<PlayerController>().thump *= FightData.GetSkillData(105).addPerValue();
		FightData.GetPlayer().GetComponent<PlayerController>().damage *= FightData.GetSkillData(105).addPerValue();
	}

	void BurstOver()
	{
		CancelInvoke();

		// Clearing IsData keeps DestroyInstantiate from undoing the buff a second time.
		IsData = false;

		Destroy(Storage[0]);

		// Removes only this component; the GameObject stays.
		Destroy(this);

		GameUtils.ChangeHitSnd(PlayerHitSnd.Normal);

		FightData.GetPlayer().GetComponent<PlayerController>().thump /= FightData.GetSkillData(105).addPerValue();
		FightData.GetPlayer().GetComponent<PlayerController>().damage /= FightData.GetSkillData(105).addPerValue();
	}



	
	
	void FixedUpdate()
	{

		if(player.GetComponent<PlayerController>() && player.GetComponent<PlayerController>().isAttack)
		{
			frame += 1;

			if(frame >= 20)
			{
				bool oke = false;

				// Reuses a recycled trigger from the shared VertigoArray before creating a new
				// one.
				for(int i = 0; i < FightData.VertigoArray.Count;i++)
				{
					if(FightData.VertigoArray[i].GetComponent<SkillVertigoTrigger>().IsDelet)
					{
						FightData.VertigoArray[i].GetComponent<SkillVertigoTrigger>().Show();
						Storage[1] = FightData.VertigoArray[i];
						oke = true;
						break;
					}
				}

				if(!oke)
				{

					Storage[1] = (GameObject)Instantiate(burst[1] ,new Vector3(0 , 0.5f , 0) , Quaternion.identity);

					Storage[1].transform.parent = _Parent.transform;

					FightData.VertigoArray.Add(Storage[1]);
				}


				// A negative x scale places the burst to the left of the player, otherwise to the
				// right.
				if(player.transform.localScale.x < 0)
				{

					Storage[1].transform.position = new Vector3(player.transform.position.x - sudDis , 0.5f , 0);
				}
				else
				{

					Storage[1].transform.position = new Vector3(player.transform.position.x + sudDis , 0.5f , 0 ); 
				}


				frame = 0;
			}
		}

	}

	public void DestroyInstantiate()
	{
		Destroy(Storage[0]);

		// The hit sound, thump and damage are reset only if BurstOver has not already done it.
		if(IsData)
		{
		    GameUtils.ChangeHitSnd(PlayerHitSnd.Normal);
		    FightData.GetPlayer().GetComponent<PlayerController>().thump /= FightData.GetSkillData(105).addPerValue();
		    FightData.GetPlayer().GetComponent<PlayerController>().damage /= FightData.GetSkillData(105).addPerValue();
		}
		
		Destroy(this);
	}
}
