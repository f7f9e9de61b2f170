/*
 * Rains twelve fireballs, one every 0.1 seconds, at x slots drawn without repeats from fx; each
 * slot value appears twice. A fireball is reused from the shared FightData.FireBallArray pool when
 * a recycled one exists; otherwise a new one is created under the Blood-tagged object.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class SkillFireBall : MonoBehaviour
{
	/// <summary>
	///预设体
	/// </summary>
	public GameObject fireBall;

	private int  i = 0 ;

	private GameObject _Parent;

	private List<float> fx = new List<float>{5.8f ,11.6f ,17.4f,23.2f,29f,34.8f,5.8f ,11.6f ,17.4f,23.2f,29f,34.8f};
	void  Start()
	{
		GameUtils.GetPlayer().BeginSkillPose(SkillRole.Girl);
		StartCoroutine("AddFireBall2");	
		_Parent = GameObject.FindWithTag("Blood");
	}
	/// <summary>
	/// Each run restarts the coroutine, which goes as far as its first yield before AddFireBall.
	/// Runs with i from 0 to 11 spawn twelve balls and empty fx, and the run that sees 12 destroys
	/// this object.
	/// </summary>
	IEnumerator AddFireBall2()
	{
		if(i >= 12)
		{
			StopCoroutine("AddFireBall2");
			Destroy(gameObject);	
		}
		yield return new WaitForSeconds(0.1f);
		i++;
		StartCoroutine("AddFireBall2");
		AddFireBall();
	}

	void AddFireBall()
	{
		bool oke = false;

		int ix = Random.Range(0 , fx.Count);

		for(int i = 0;i < FightData.FireBallArray.Count;i++)
		{
			if(!FightData.FireBallArray[i].GetComponent<SkillFireBallTrigger>())
			   continue;

			if(FightData.FireBallArray[i].GetComponent<SkillFireBallTrigger>().IsDelet)
			{
				FightData.FireBallArray[i].transform.position = new Vector3(-9+fx[ix] , 19.8f , 0);
				
				FightData.FireBallArray[i].GetComponent<SkillFireBallTrigger>().Show();
				
				fx.RemoveAt(ix);
				
				oke = true;
				
				break;
			}
		}

		if(!oke)
		{
			GameObject fireBallObj =
				(GameObject)Instantiate(fireBall , new Vector3(-9+fx[ix] , 19.8f , 0) , Quaternion.identity);

			FightData.FireBallArray.Add(fireBallObj);
			fireBallObj.transform.parent = _Parent.transform;
			fx.RemoveAt(ix);

		}
	}
}
