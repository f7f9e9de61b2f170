/*
 * Applies a dragon skill's hit to the player, with CurrentSkillId choosing the rule. Start arms
 * timers for each skill: skill 1 and skill 2 objects destroy themselves after 1.45 s and 0.6 s,
 * skill 2 allows contact hits only briefly, and skill 4 opens a timed area kill. Skill 3 sets no
 * timer and instead kills on contact while FightData.BossSkillHit is 3, a value DragonStats sets
 * and clears. IsDie is shared by all kill paths, so an instance makes at most one Die or HitDie
 * call.
 */
using UnityEngine;
using System.Collections;

public class DragonHitTrigger : MonoBehaviour
{
    protected bool IsHit=false;
    private bool IsDie=false;
    /// <summary>
    /// Set 0.1 s after Start for skill 2. From then on OnTriggerEnter2D skips Equip, so only player
    /// contacts in that first 0.1 s count.
    /// </summary>
    private bool SkillHit;

    public GameObject DieTx;
    public int CurrentSkillId = 1;   

    void Start()
    {
        if (CurrentSkillId == 1)
        {
            StartCoroutine("SKill1Delet");
        }
        if (CurrentSkillId == 2)
        {
            StartCoroutine("SKill2Delet");
            Invoke("Skill2Hit", 0.1f);
        }
        if (CurrentSkillId == 4)
        {
            StartCoroutine("SKill4Hit");
        }
    }

    IEnumerator SKill1Delet()
    {
        yield return new WaitForSeconds(1.45f);
        Destroy(gameObject);
    }

    void Skill2Hit()
    {
        CancelInvoke("Skill2Hit");
        SkillHit = true;
    }

    IEnumerator SKill2Delet()
    {
		yield return new WaitForSeconds(0.6f);
        Destroy(gameObject);
    }

    IEnumerator SKill4Hit()
    {
        yield return new WaitForSeconds(1.5f);
        // Skill 4 timeline: IsHit turns on at 1.5 s and SKill4HitEnd turns it off 2.3 s later, so
        // the kill window runs from 1.5 s to 3.8 s after Start.
        IsHit = true;
        StartCoroutine("SKill4HitEnd");
    }

    IEnumerator SKill4HitEnd()
    {
        yield return new WaitForSeconds(2.3f);
        IsHit = false;
    }

    void Update()
    {
        // While armed, the kill needs no contact. It depends only on which half of the stage the
        // trigger is in and where the player stands. For example, with the trigger at x -5 and the
        // player at x -3, -3 > -10 holds and the player dies, while a player at x -12 is spared.
        // With the trigger at x >= 0 the mirrored test is player x < 10.
        if (IsHit && !IsDie)
        {
            if (transform.position.x < 0)
            {
                if (FightData.GetPlayer().transform.position.x > -10)
                {
                    GameUtils.GetPlayer().Die();
                    addDieTx();
                    IsDie = true;

                }
            }
            else
            {
                if (FightData.GetPlayer().transform.position.x < 10)
                {
                    GameUtils.GetPlayer().Die();
                    addDieTx();
                    IsDie = true;
                }
            }

        }
    }

    void OnTriggerEnter2D(Collider2D other)
    {
        if (other.gameObject.tag == "Player")
        {
            switch (CurrentSkillId)
            {
                case 2:

                    if (!SkillHit)
                    {
                        Equip(other);
                    }
                    break;
                default:
                    break;
            }
        }
    }

    void OnTriggerStay2D(Collider2D other)
    {
        if (other.gameObject.tag == "Player")
        {
            switch (CurrentSkillId)
            {
                case 3:
                    if (FightData.BossSkillHit == 3 && !IsDie)
                    {
                        GameUtils.GetPlayer().Die();
                        addDieTx();
                        IsDie = true;
                    }
                    break;
                case 4:
                    if (IsHit && !IsDie)
                    {
                        GameUtils.GetPlayer().Die();
                        addDieTx();
                        IsDie = true;
                    }
                    break;
                default:
                    break;
            }
        }
    }

    void Damage()
    {     
        // Cuts the player's damage and thump by 25% on each call, so damage 100 becomes 75 and
        // then 56.25. The clamps keep both values from going below 0.
        if (FightData.GetPlayer().GetComponent<PlayerController>())
        {
            FightData.GetPlayer().GetComponent<PlayerController>().damage = FightData.GetPlayer().GetComponent<PlayerController>().damage - (FightData.GetPlayer().GetComponent<PlayerController>().damage * 0.25f);
            FightData.GetPlayer().GetComponent<PlayerController>().thump = FightData.GetPlayer().GetComponent<PlayerController>().thump - (FightData.GetPlayer().GetComponent<PlayerController>().thump * 0.25f);
            if (FightData.GetPlayer().GetComponent<PlayerController>().damage <= 0)
            {
                FightData.GetPlayer().GetComponent<PlayerController>().damage = 0;
            }
            if (FightData.GetPlayer().GetComponent<PlayerController>().thump <= 0)
            {
                FightData.GetPlayer().GetComponent<PlayerController>().thump = 0;
            }
        }

    }

    /// <summary>
    /// A player whose EquieNum() is 0 takes one directional HitDie. Any other count only gets
    /// Hit(), which leaves IsDie unset and so repeats on each new entry. Direction: a trigger at x
    /// 2 and a player at x 5 give 2 - 5 &lt; 0, so -1; otherwise the direction is 1.
    /// </summary>
    void Equip(Collider2D other)
    {
        if (GameUtils.GetPlayer().EquieNum() == 0)
        {            
            if (!IsDie)
            {
                GameUtils.GetPlayer().HitDie((transform.position.x - other.transform.position.x) < 0 ? -1 : 1); 
                IsDie = true;
            }
        }
        else
        {
            GameUtils.GetPlayer().Hit();
        }
    }

    public void addDieTx()
    {
        // Spawns DieTx 0.7 right of and 2.3 above the player, and DeletTx removes it 2 s later.
        // The coroutine is started by name, so the GameObject is passed as its single argument.
        Vector3 _playerPostion = FightData.GetPlayer().transform.position;
        GameObject _go = (GameObject)Instantiate(DieTx, new Vector3(_playerPostion.x + 0.7f, _playerPostion.y + 2.3f, 0), Quaternion.identity);
        StartCoroutine("DeletTx", _go);
    }

    IEnumerator DeletTx(GameObject _tx)
    {
        yield return new WaitForSeconds(2.0f);
        Destroy(_tx);
    }
}
