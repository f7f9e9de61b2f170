/*
 * Skill 102 turns player attacks into bursts. Init must supply the burst prefabs before Start.
 * Start switches the hit sound, multiplies thump by addPerValue(102), spawns burst[0], and
 * schedules BurstOver after SkillTimes(101) seconds. While the player attacks, FixedUpdate places
 * a burst trigger every 20 physics steps, reusing idle triggers from FightData.BurstArray.
 * BurstOver, or DestroyInstantiate if called early, restores thumpRate and thump and the sound.
 */
using UnityEngine;

public class SkillBurst : MonoBehaviour {

    GameObject player;
    private GameObject[] burst;
    private bool IsData = false;
    private float rate;
    private float stayTime;
    GameObject _Parent;
    GameObject[] Storage = new GameObject[2];
    private float sudDis = 4f;
    /// <summary>
    /// Starts at 30, above the 20-step threshold, so the first attacking step fires a burst at
    /// once.
    /// </summary>
    private int frame = 30;
	public void Init (GameObject[] _burst) {
		burst = _burst;
	}
	
	// Use this for initialization
	void Start () {
        GameUtils.ChangeHitSnd(PlayerHitSnd.Explode);
        player = GameObject.FindWithTag("Player");
        if (player.GetComponent<PlayerController>())
        {
            rate = player.GetComponent<PlayerController>().thumpRate;
            // Saves the current thump ratio and forces 1 while the burst lasts; BurstOver and
            // DestroyInstantiate put it back.
            player.GetComponent<PlayerController>().thumpRate = 1f;
        }
        IsData = true;
        stayTime = FightData.SkillTimes(101);
        Invoke("BurstOver", stayTime);

        Storage[0] = Instantiate(burst[0]) as GameObject;

        _Parent = GameObject.FindWithTag("Blood");

        FightData.GetPlayer().GetComponent<PlayerController>().thump *= FightData.GetSkillData(102).addPerValue();
	}

    private void BurstOver()
    {
        CancelInvoke();
        if (player.GetComponent<PlayerController>())
        {
            player.GetComponent<PlayerController>().thumpRate = rate;
        }
        // Divides thump by the value Start multiplied it by, so another buff on thump is kept.
        FightData.GetPlayer().GetComponent<PlayerController>().thump /= FightData.GetSkillData(102).addPerValue();
        
        IsData = false;
        Destroy(Storage[0]);
        Destroy(this);
        GameUtils.ChangeHitSnd(PlayerHitSnd.Normal);
    }

	void FixedUpdate () {
        if (player.GetComponent<PlayerController>() && player.GetComponent<PlayerController>().isAttack)
        {
            frame++;
            if (frame >= 20)
            {
                bool IsOnes = false;
                // Reuses the first pooled trigger with IsDelet set. New ones are only created when
                // none is free, and they are parented under the "Blood"-tagged object and added to
                // the pool.
                for (int i = 0; i < FightData.BurstArray.Count; i++)
                {
                    if (FightData.BurstArray[i].GetComponent<SkillBurstTrigger>().IsDelet)
                    {
                        FightData.BurstArray[i].GetComponent<SkillBurstTrigger>().Show();
                        IsOnes = true;
                        Storage[1] = FightData.BurstArray[i];
                        break;
                    }
                }
                if (!IsOnes)
                {
                    Storage[1] = Instantiate(burst[1], new Vector3(0, 0.5f, 0), Quaternion.identity) as GameObject;
                    Storage[1].transform.parent = _Parent.transform;
                    FightData.BurstArray.Add(Storage[1]);
                }
                // Negative x scale means the player faces left; the burst goes 4 units ahead. For
                // example, player x = 3 facing left gives −1.
                if (player.transform.localScale.x < 0)
                {
                    Storage[1].transform.position = new Vector3(player.transform.position.x - sudDis, 0.5f, 0);
                }
                else
                {
                    Storage[1].transform.position = new Vector3(player.transform.position.x + sudDis, 0.5f, 0);
                }
                frame = 0;
            }
        }
	}

    public void DestroyInstantiate()
    {
        Destroy(Storage[0]);
        // IsData is false after BurstOver, so calling this afterwards does not divide thump a
        // second time.
        if (IsData && player.GetComponent<PlayerController>())
        {
            player.GetComponent<PlayerController>().thumpRate = rate;
            FightData.GetPlayer().GetComponent<PlayerController>().thump /= FightData.GetSkillData(102).addPerValue();
        }
        GameUtils.ChangeHitSnd(PlayerHitSnd.Normal);
        Destroy(this);
    }
}
