/*
 * One-shot component that drops a single ice shard aimed by the player's x position. It hands the
 * shard the effect prefabs and the caster's BossIceControl through a BossIceTrigger, then removes
 * itself.
 */
using UnityEngine;

/// <summary>
/// boss召唤冰
/// </summary>
public class BossIceSkill : MonoBehaviour {

    /**e_Ice
     * [0] = Ice -冰
     * [1] = Ice_Durance -消失
     * [2] = Ice_yz -迷糊
     */
    public GameObject[] B_Ice;
    //左右
    int isLR = 1;

    GameObject[] Storage = new GameObject[3];
    
    void Start ()
    {
        Ice();
    }

    void Ice()
    {
        // Spawn x for the shard, which falls from y 28 while drifting left at 16 units per second;
        // a larger x starts it further right.
        float target = 20;
       
        float hp = FightData.GetPlayer().transform.position.x;

        // Near the centre, from -4 to 4, the spawn is 21 or 34 at random.
        if (hp >= -4 && hp <= 4)
        {
            if (Random.value >= 0.5f)
            {
                target = 21;
            }else
            {
                target = 34;
            }
        }
        else if(hp < -4)
        {
            // The cast truncates toward zero, so -13.7 becomes -13 and maps to 12, and -4.5
            // becomes -4 and maps to 21. Values of -14 and below keep 10.
            int i = (int)hp;
            if(i <= -14)
            {
                target = 10;
            }
            switch(i)
            {
                case -13:
                    target = 12;
                    break;
                case -12:
                    target = 13;
                    break;
                case -11:
                    target = 14;
                    break;
                case -10:
                    target = 14;
                    break;
                case -9:
                    target = 16;
                    break;
                case -8:
                    target = 17;
                    break;
                case -7:
                    target = 18;
                    break;
                case -6:
                    target = 19;
                    break;
                case -5:
                    target = 20;
                    break;
                case -4:
                    target = 21;
                    break;
            }

        }else if(hp > 4)
        {
            // To the right of 4 the spawn is hp + 26; for example, hp 6 gives 32.
            target = Mathf.Abs(hp + 26);
        }

        GameObject ice = (GameObject)Instantiate(B_Ice[0], new Vector3(target, 28), Quaternion.identity);

        Rigidbody2D _Rigidbody = ice.GetComponent<Rigidbody2D>();
        _Rigidbody.gravityScale = 2;
        _Rigidbody.velocity = new Vector2(-16, _Rigidbody.velocity.y);
        ice.AddComponent<BossIceTrigger>().Storage = B_Ice;
        ice.GetComponent<BossIceTrigger>().BossSkill = gameObject.GetComponent<BossIceControl>();
        ice.GetComponent<BossIceTrigger>().IceZhui = ice;
        // Only this component is removed; BossIceControl stays on the boss.
        Destroy(this);
    }

    

}
