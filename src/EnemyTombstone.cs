/*
 * Destructible tombstone hit by player attacks. The first contact while the player is attacking
 * only counts the hit and deals no damage. Later contacts subtract normal damage, or the heavy
 * thump value when a random roll falls under thumpRate. Each damaging hit updates the health bar
 * fraction, and at 0 or below the tombstone and its bar are destroyed. Landing on ground shows the
 * Yz object.
 */
using UnityEngine;

public class EnemyTombstone : MonoBehaviour {

    /// <summary>
    /// 墓碑
    /// </summary>
    public bool IsTombstone = false;

    public GameObject Yz;
    PlayerController _PlayerController;
    public float Hp;
    float MaxHp;
    bool IsHit = false;
    public BloodTrack blood;
    int Hit = 0;

    /// <summary>
    /// Health multiplier applied once in Start; at 1 it leaves Hp unchanged.
    /// </summary>
    float HpX = 1;

    void Start () {
        Hp *= HpX;
        MaxHp = Hp;
        Yz.SetActive(false);
    }
	

    public virtual void OnCollisionEnter2D(Collision2D collision)
    {
        if (collision.gameObject.tag == "ground")
        {
            Yz.SetActive(true);
        }

        if (collision.gameObject.tag == "Player")
        {
            _PlayerController = collision.gameObject.GetComponent<PlayerController>();
            if (_PlayerController.isAttack)
            {
                if(Hit >= 1)
                {
                    // Heavy hits happen with probability thumpRate; for example, at 0.2 any roll
                    // of 0.2 or more deals normal damage.
                    if (Random.value >= _PlayerController.thumpRate)
                    {
                        Hp -= _PlayerController.damage;
                        FightData.HitEffect(gameObject, _PlayerController.damage, HitType.Normal, 1, 3);
                    }
                    else
                    {
                        Hp -= (collision.gameObject.GetComponent<PlayerController>()).thump;
                        FightData.HitEffect(gameObject, _PlayerController.thump, HitType.Heavy, 1, 3);

                    }
                    // Passes the remaining fraction; for example, 30 of 100 gives 0.3.
                    blood.SetValue(Hp / MaxHp);
                    if (Hp <= 0)
                    {
                        Destroy(gameObject);
                        Destroy(blood.gameObject);
                    }
                }
                Hit++;

                // Unlike OnCollisionStay2D, entry does not reset the player's isAttack, so a stay
                // callback in the same swing can deal another hit.
                _PlayerController.AttackForce();
            }
        }
    }

    public virtual void OnCollisionStay2D(Collision2D collision)
    {
        if (collision.gameObject.tag == "Player")
        {
            _PlayerController = collision.gameObject.GetComponent<PlayerController>();
            if (_PlayerController.isAttack)
            {
                if (Hit >= 1)
                {
                    if (Random.value >= _PlayerController.thumpRate)
                    {
                        Hp -= _PlayerController.damage;
                        FightData.HitEffect(gameObject, _PlayerController.damage, HitType.Normal, 1, 3);
                    }
                    else
                    {
                        Hp -= (collision.gameObject.GetComponent<PlayerController>()).thump;
                        FightData.HitEffect(gameObject, _PlayerController.thump, HitType.Heavy, 1, 3);
                    }
                    blood.SetValue(Hp / MaxHp);
                    if (Hp <= 0)
                    {
                        Destroy(gameObject);
                        Destroy(blood.gameObject);
                    }
                }
              
                // Clearing isAttack ends the swing, so continued contact deals no more damage
                // until the player attacks again.
                _PlayerController.isAttack = false;
                Hit++;
            }
        }
    }

}
