/*
 * Keeps a skill effect alive for a time picked by SkillId, then destroys it and spawns skillObj at
 * its spot for the effect's own length. With SkillId 1 and IsData set, it also spawns FollowXg and
 * multiplies the player's damage by skill 101's addPerValue, dividing it back at the end.
 */
using UnityEngine;
using System.Collections;

public class SkillStay : MonoBehaviour
{
	public GameObject skillObj;

    /// <summary>
    /// 技能跟随效果
    /// </summary>
    public GameObject FollowXg;
	float StayTimes;

	/// <summary>
	/// 1.凤凰火球  2.龙神杖雷电 3.暗影斩技能   
	/// </summary>
	public int  SkillId = 1;

	/// <summary>
	/// 凤凰火球飞行
	/// </summary>
	public bool  IsFollow;


	/// <summary>
	/// 是否需要计算
	/// </summary>
	public bool IsData;

	/// <summary>
	/// 对应p点效果位置
	/// </summary>
	public float  Dh;

    //技能跟随主角实例化对象
    GameObject xgObj;


	void Start()
	{
		if(SkillId == 1)
		{
		   StayTimes = FightData.SkillTimes(101);

            if (IsData)
		    {

                xgObj = (GameObject)Instantiate(FollowXg);

			    if(FightData.GetPlayer().GetComponent<PlayerController>())
			    {
				    FightData.GetPlayer().GetComponent<PlayerController>().damage *= FightData.GetSkillData(101).addPerValue();
			    }
		    }
		}
        else if (SkillId == 5)
            StayTimes = 3f;
        else if (SkillId == 7)
        {
            StayTimes = FightData.SkillTimes(107);
            // The fixed 5 seconds overrides the skill-time lookup; ids other than 1, 5 and 7 keep
            // a time of 0.
            StayTimes = 5;
        }

		StartCoroutine("Away");
	}

	IEnumerator Away()
	{
		yield return new WaitForSeconds(StayTimes);

        // Destroy takes effect at the end of the frame, so the rest of this method still runs.
        Destroy(gameObject);


        if (SkillId == 1 && IsData)
        {
            Destroy(xgObj);

            if (FightData.GetPlayer().GetComponent<PlayerController>())
            {
                FightData.GetPlayer().GetComponent<PlayerController>().damage /= FightData.GetSkillData(101).addPerValue();
            }
        }

        GameObject skill = Instantiate(skillObj) as GameObject;
		skill.transform.position = gameObject.transform.position;
        Destroy(skill, FightUI.GetEffectTime(skill));
	}

	void Update()
	{
		if(IsFollow)
		   gameObject.transform.position = new Vector2(FightData.GetPlayer().transform.position.x , Dh);
	}
}
