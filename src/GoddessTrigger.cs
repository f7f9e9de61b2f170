/*
 * Counts player attacks on a solid goddess during skill 7. The tenth counted attack sets
 * FightData.IsBoot, spawns Boot1 at the player and Mana at the goddess's side of the stage, and
 * shows LgAni. DragonStats later calls BootEnd, which turns the collider back into a trigger and
 * removes Boot1.
 */
using UnityEngine;

public class GoddessTrigger : MonoBehaviour
{
    private int HitOnes = 0;
    public GameObject Boot1;
    public GameObject Boot2;
    public GameObject Mana;
    GameObject boot1;
    GameObject boot2;
   
    float _X;
    public GameObject hitXg;
    bool only=false;
    public Animator BloodAni;
    public Animator LgAni;
    public AnimationClip _clip;
    void Start()
    {
        LgAni.gameObject.SetActive(false);
        BloodAni.speed = 0f;
    }

    void OnCollisionStay2D(Collision2D collision)
    {    	
		// IsBoot is static, so once either goddess reaches ten hits, both ignore contact.
		if(FightData.IsBoot){return;}
        if (collision.gameObject.tag == "Player" && HitOnes<=18)
        {
            if (collision.gameObject.GetComponent<PlayerController>()) {
                // A hit counts only while isAttack is true, and the code below clears it. One
                // attack therefore counts once, even though Stay fires on every physics step.
                if (collision.gameObject.GetComponent<PlayerController>().isAttack) {
                    HitOnes += 1;
                    this.BloodAni.speed = 1;
                    Invoke("BPlay", 0.09f);
                    float itemX = 0;
                    // The hit effect is placed 1 unit toward the centre, so a goddess at x 15
                    // gives 14.
                    if (gameObject.transform.position.x > 0) {
                        itemX = -1;
                    } else {
                        itemX = 1;
                    }
                    FightData.NewInstantiate(hitXg, new Vector3(gameObject.transform.position.x + itemX, gameObject.transform.position.y + 0.2f, 0));

                    if (HitOnes >= 10) {
                        this.BloodAni.speed = 1;
                        HitOnes = 18;
                        boot1 = (GameObject)Instantiate(Boot1, FightData.GetPlayer().transform.position, Quaternion.identity);

                        if (gameObject.transform.position.x > 0) {
                            _X = 13.2f;
                        } else {
                            _X = -13.2f;
                        }

                        FightData.NewInstantiate(Mana, new Vector3(_X, 5, 0));

                        only = true;
                        FightData.IsBoot = true;
                        LgAni.gameObject.SetActive(true);
                    }
                    PlayerController playerController = collision.gameObject.GetComponent<PlayerController>();
                    playerController.AttackForce(1.2f);
                    playerController.isAttack = false;
                }
            }
        }

    }

    public void BootEnd()
    {
        // Only the goddess that reached ten hits spawns Boot2 at the player.
        if (only)
        {
            boot2 = FightData.NewInstantiate(Boot2, FightData.GetPlayer().transform.position);

        }
        gameObject.GetComponent<Collider2D>().isTrigger = true;       
        Destroy(boot1);
    }

    public void BPlay() {
        if(!only){
            this.BloodAni.speed = 0;
        } else {
            this.BloodAni.speed = 1;
        }
        // CancelInvoke() with no name drops every pending BPlay, so hits within 0.09 s share the
        // first one.
        CancelInvoke ();
    }

    void Update()
    {
    }
}
