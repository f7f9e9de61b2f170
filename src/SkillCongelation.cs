/*
 * Skill 107 freezes enemies. Start reuses a "Congelation"-tagged snowstorm or spawns Ice[3], then
 * hits every enemy with hp above 0 and puts the player in the Fairy pose. The camera's
 * AI_FlyControl random start is held with false and released with true in CompelDelet. After
 * SkillTimes(107) + 0.5 s, the snowstorm is removed and CompelDelet ends the effect.
 */
using UnityEngine;
using System.Collections;

public class SkillCongelation : MonoBehaviour {

    public GameObject[] Ice;
    public GameObject Snowstorm;
	public float damge;
	private GameObject[] DeathArray;

	void Start () 
	{
        StartCoroutine("DeletCongelation");
        if (GameObject.FindWithTag("Congelation"))
        {
            Snowstorm = GameObject.FindWithTag("Congelation");
        }
        else
        {
            Snowstorm = FightData.NewInstantiate(Ice[3], new Vector3(6f, 2f, 0));
        }
        DeathArray = FightData.GetCurrentSceneEnemys();
        AddCongelation();
		GameUtils.GetPlayer().BeginSkillPose (SkillRole.Fairy);
	}

    /// <summary>
    /// 冰冻敌人
    /// </summary>
    private void AddCongelation()
    {
		if(DeathArray == null) return;
        for (int i = 0; i < DeathArray.Length; i++)
        {
            GameObject _go = DeathArray[i];
            if (_go.GetComponent<EnemyController>().hp > 0)
            {
                // The same for every enemy: playerDamage 100 × SkillHurt 2 = 200, cut to long when
                // dealt.
                damge = LevelDataInit.playerDamage * FightData.SkillHurt(107);
                if (_go.GetComponent<AI_Base>().EnemyId() == 9001)
                {
                    // Enemy 9001 gets its own SKillCongelationTrigger with the full Ice array;
                    // other enemies freeze through AI_Base.Hurt_Ice.
                    _go.AddComponent<SKillCongelationTrigger>().GetIceArray(Ice);
                    FightData.HitEffect(_go, damge);
                }
                else
                {
                    _go.GetComponent<AI_Base>().Hurt_Ice(Ice);
                }
                _go.GetComponent<EnemyController>().DelHP((long)damge);
            }
        }
        if (Camera.main.gameObject.GetComponent<AI_FlyControl>())
        {
            Camera.main.gameObject.GetComponent<AI_FlyControl>().CancelRandStart(false);
        }
    }

    private IEnumerator DeletCongelation()
    {
        yield return new WaitForSeconds(FightData.SkillTimes(107) + 0.5f);
        Destroy(Snowstorm);
        CompelDelet();
    }

    public void CompelDelet()
    {
        // Stops the timer so that an early call is not repeated when the coroutine ends.
        StopCoroutine("DeletCongelation");
		GameUtils.GetPlayer().EndSkillPose (SkillRole.Fairy);
		GameUtils.GetPlayer ().GetComponent<PlayerController> ().EndSkillPose (SkillRole.Fairy);
        if(Camera.main.gameObject.GetComponent<AI_FlyControl>())
        {
            Camera.main.gameObject.GetComponent<AI_FlyControl>().CancelRandStart(true);
        }
        Destroy(this);
    }
}
