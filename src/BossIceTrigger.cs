/*
 * Attached to a falling ice shard. The first time it touches the player, it spawns a dizzy effect,
 * stuns and freezes the player, disables the controller, sets FightData flags and passes the
 * effect to BossSkillControl. Update keeps that effect on the player's position. On touching
 * ground the shard stops and spawns a melt effect that removes itself after one second. It then
 * ends the boss skill and destroys itself 0.3 seconds later.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// boss召唤冰
/// </summary>
public class BossIceTrigger : MonoBehaviour {

    /**e_Ice
     * [0] = Ice -冰
     * [1] = Ice_Durance -消失
     * [2] = Ice_yz -迷糊
     */
    public GameObject[] Storage = new GameObject[3];


    /// <summary>
    /// Ensures the stun happens at most once per shard.
    /// </summary>
    bool isLock;

    float h;

    GameObject skill;

    Vector2 post;

    public BossIceControl BossSkill;

    public GameObject IceZhui;

    GameObject IceXg;
    float time = 3;

    bool isTime;


    float _hight = 2.2f;

    void Start()
    {
        h = (FightData.GetPlayer()).transform.position.y;
    }

    void OnTriggerEnter2D(Collider2D other)
    {
        if (other.gameObject.tag == "Player" && !isLock)
        {
            isLock = true;
            skill = Instantiate(Storage[2]);
            skill.transform.localScale = new Vector2(1.2f, 1.2f);
            other.gameObject.GetComponent<PlayerController>().ani_dizzy();
            FightData.PlayerDizzy = true;
            other.gameObject.GetComponent<PlayerController>().ActionEnable(false);
            // Freezing every constraint holds the player fixed in place while dizzy.
            other.gameObject.GetComponent<Rigidbody2D>().constraints = RigidbodyConstraints2D.FreezeAll;
            FightData.GetPlayer().GetComponent<PlayerController>().enabled = false;
            FightData.e_Ice = true;

            GameObject.FindWithTag("FightUI").GetComponent<BossSkillControl>().DeletIce(skill);

        }

        if(other.gameObject.tag == "ground")
        {
            gameObject.GetComponent<Rigidbody2D>().gravityScale = 0;
            gameObject.GetComponent<Rigidbody2D>().velocity = Vector2.zero;
            GameObject var = (GameObject)Instantiate(Storage[1], gameObject.transform.position, Quaternion.identity);
            var.AddComponent<BossIceDurance>();

            //将结束技能写在这里是为了召唤冰出场的时间和技能结束的时间一致
            if (BossSkill && BossSkill.gameObject)
            {

                BossSkill.SkillEnd();
            }

            StartCoroutine("delet");
        }

    }

    void Update()
    {

        // skill is null until the player is hit; tracking also stops once the effect has been
        // destroyed.
        if(skill)
        {
            post = (Vector2)FightData.GetPlayer().transform.position;
            skill.transform.position = post;

        }

       
    }

    IEnumerator delet()
    {
        // The shard outlives the landing by 0.3 seconds before it is destroyed.
        yield return new WaitForSeconds(0.3f);
        Destroy(gameObject);
    }

}
