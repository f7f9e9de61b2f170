/*
 * Plays skill 101 as a chain of coroutines and buffs the player meanwhile. SkillObject must supply
 * seven prefabs before Start. Start spawns 0, 3 and 4. After 0.3 s, AddStay spawns 1 and 5 and
 * multiplies damage and thump by addPerValue. After stayTime, Away divides both back, spawns 2 and
 * 6, and drops 1 and 5. After 0.5 s, DeletXg clears everything.
 */
using UnityEngine;
using System.Collections;

public class SkillAttack : MonoBehaviour {
	
	private GameObject[] SkillArray;
	private float stayTime;
    private float apperTime = 0.3f;
    private float awayTimes = 0.5f;
	/// <summary>
	/// True only while the buff is applied, so DestroyInstantiate divides it back only if it is
	/// still in effect.
	/// </summary>
	private bool IsData;
	GameObject[] Storage = new GameObject[7];

    private void Start () {
		stayTime = FightData.SkillTimes (101);
		Storage[0] = FightData.NewInstantiate (SkillArray[0],Vector3.zero);
		Storage[3] = Instantiate(SkillArray[3]) as GameObject;
		Storage[4] = FightData.NewInstantiate (SkillArray[4], new Vector2 (0f, FightData.PlayerHight () * 3.7f));
		StartCoroutine ("AddStay");
	}

	IEnumerator AddStay()
	{
		yield return new WaitForSeconds(apperTime);
		Storage[1] = Instantiate(SkillArray[1]) as GameObject;
		Storage [5] = Instantiate (SkillArray[5], new Vector2 (0f, FightData.PlayerHight () * 3.7f), Quaternion.identity) as GameObject;
        if (FightData.GetPlayer().GetComponent<PlayerController>())
        {
            // With addPerValue 1.5, damage 100 becomes 150, and Away turns it back into 100.
            FightData.GetPlayer().GetComponent<PlayerController>().damage *= FightData.GetSkillData(101).addPerValue();
            FightData.GetPlayer().GetComponent<PlayerController>().thump *= FightData.GetSkillData(101).addPerValue();
        }
		IsData = true;
		StartCoroutine ("Away");
	}

	IEnumerator Away()
	{
		yield return new WaitForSeconds(stayTime);
        if (FightData.GetPlayer().GetComponent<PlayerController>()) 
        {
            FightData.GetPlayer().GetComponent<PlayerController>().damage /= FightData.GetSkillData(101).addPerValue();
            FightData.GetPlayer().GetComponent<PlayerController>().thump /= FightData.GetSkillData(101).addPerValue();
        }
		IsData = false;
		Storage[2] = FightData.NewInstantiate(SkillArray[2],new Vector2(FightData.GetPlayer().transform.position.x, 4.8f));
		Storage[6] = FightData.NewInstantiate(SkillArray[6],new Vector2(0f, FightData.PlayerHight() * 3.7f));
		Destroy (Storage[1]);
		Destroy (Storage[5]);
		StartCoroutine ("DeletXg");
	}

    IEnumerator DeletXg()
    {
        yield return new WaitForSeconds(awayTimes);
        Destroy(Storage[3]);
        // By now IsData is false, so this only destroys the spawned objects without dividing a
        // second time.
        DestroyInstantiate();
        Destroy(this);
    }

    private void Log()
    {
        for (int i = 0; i < SkillArray.Length; i++)
        {
            Debuger.Log(SkillArray[i]);
        }
    }

	//----------------给予技能特效做参数
	public void SkillObject(GameObject[] _skillAray){
		SkillArray = _skillAray;
	}
	/// <summary>
	/// Can be called to stop the skill early. It destroys all seven slots and undoes the buff only
	/// when IsData shows it is active.
	/// </summary>
	public void DestroyInstantiate()
	{
		for (int i = 0; i < Storage.Length; i++) 
		{
			Destroy (Storage[i]);
		}
        if (IsData && FightData.GetPlayer().GetComponent<PlayerController>())
        {
            FightData.GetPlayer().GetComponent<PlayerController>().damage /= FightData.GetSkillData(101).addPerValue();
            FightData.GetPlayer().GetComponent<PlayerController>().thump /= FightData.GetSkillData(101).addPerValue();
        }
		Destroy (this);
	}
}
