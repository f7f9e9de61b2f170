/*
 * Drives a tinted player clone that dashes and attacks on its own. Start sets the layer, physics
 * and colour, derives damage and thump, and picks max. CopyMove then runs every 0.12 s and dashes
 * left or right at speed 160 with the attack animation. Collisions with enemies deal damage, and
 * collisions with objects named "L" or "R" record the last wall hit in IsLR. Update returns the
 * clone to idle once an attack animation ends.
 */
using UnityEngine;

public class SkillCopyTrigger : MonoBehaviour {

    private float damage = 10f;
    private float thump = 20f;
    private float thumpRate = 0.1f;

    private Animator animator;
    private ChangeBodyPart change_body_part = null;
    private Rigidbody2D rigid;
    private float initlocalScaleX;
    public  bool isAttack;
    private Vector2 speedL;
    private Vector2 speedR;
    float speed = 10;
    private float initY;
    private Transform transf;
    private Rigidbody2D _rigidbody2D;

    private bool isPlay = true;
    private int ones = 0;

    private Transform CopyPalyer;

    private int IsLR;
    /// <summary>
    /// Set in Start: the clone does 2-9 moves one way before turning back.
    /// </summary>
    private int max;

    void Start () 
    {
        gameObject.layer = LayerMask.NameToLayer("Player");
        gameObject.GetComponent<Rigidbody2D>().constraints = RigidbodyConstraints2D.FreezePositionY | RigidbodyConstraints2D.FreezeRotation;

        // Needs child "player" with grandchild "p_new", which holds the Animator and
        // ChangeBodyPart.
        CopyPalyer = gameObject.transform.FindChild("player").transform.FindChild("p_new");

        gameObject.GetComponent<Rigidbody2D>().gravityScale = 10f;

        animator = CopyPalyer.GetComponent<Animator>();
        change_body_part = CopyPalyer.GetComponent<ChangeBodyPart>();

        ChagneColor();

        initlocalScaleX = Mathf.Abs(transform.localScale.x);
        transf = transform;
        speedL = new Vector2(-160, 0);
        speedR = new Vector2(160, 0);

        initY = transform.position.y;

        rigid = gameObject.GetComponent<Rigidbody2D>();

        // Player value × (1 + addPerValue): playerDamage 100 with addPerValue 0.5 gives 150.
        damage = LevelDataInit.playerDamage + FightData.GetSkillData(103).addPerValue() * LevelDataInit.playerDamage;
        thump = LevelDataInit.playerThump + FightData.GetSkillData(103).addPerValue() * LevelDataInit.playerThump;

        max = Random.Range(2, 10);
        Invoke("CopyMove", 0.1f);
    }

    void ChagneColor()
    {
        change_body_part.head.color = new Color(0.89f, 0.268f, 0.487f, 1);
        change_body_part.body.color = new Color(0.89f, 0.268f, 0.487f, 1);
        change_body_part.lhand.color = new Color(0.89f, 0.268f, 0.487f, 1);
        change_body_part.rhand.color = new Color(0.89f, 0.268f, 0.487f, 1);
        change_body_part.weapon.color = new Color(0.89f, 0.268f, 0.487f, 1);
        change_body_part.shield.color = new Color(0.89f, 0.268f, 0.487f, 1);
        gameObject.transform.rotation = Quaternion.Euler(new Vector3(0, 0, 0));
        gameObject.transform.position = new Vector3(gameObject.transform.position.x, 0.87f, 0);
    }

    void Update()
    {
        AnimatorStateInfo _state = animator.GetCurrentAnimatorStateInfo(0);
        if (_state.IsName("Attack"))
        {
            if (_state.normalizedTime > 1.0f)
            {
                ani_idle();
                isAttack = false;
            }
        }
        // Pins the real player's height, not the clone's, while the player is dizzy.
        if (FightData.PlayerDizzy)
        {
            FightData.GetPlayer().transform.position = new Vector3(FightData.GetPlayer().transform.position.x, 0.8650523f, 0);
        }
    }

    void LeftAttack(bool isEffect)
    {
        // Stops any running coroutines before each dash.
        StopAllCoroutines ();
        if (!isPlay) return;
        Vector3 temp = transform.localScale;
        // initlocalScaleX is the absolute value, so the sign alone sets facing: negative faces
        // left.
        temp.x = initlocalScaleX * -1;
        transform.localScale = temp;
        ani_attack();
        rigid.velocity = speedL;
        isAttack = true;
    }

    void RightAttack(bool isEffect)
    {
        StopAllCoroutines ();
        if (!isPlay) return;
        Vector3 temp = transform.localScale;
        temp.x = initlocalScaleX;
        transform.localScale = temp;
        ani_attack();
        rigid.velocity = speedR;
        isAttack = true;
    }

    void OnCollisionEnter2D(Collision2D collision)
    {
        if(collision.gameObject.tag == "enemy")
        {
            collision.gameObject.GetComponent<EnemyController>().DelHP((long)damage);
        }
        if(collision.gameObject.name == "L")
        {
            // 1 means "L" was hit last and 2 means "R"; 0 means no wall has been hit yet.
            IsLR = 1;
        }
        else if(collision.gameObject.name == "R")
        {
            IsLR = 2;
        }
    }

    public void ani_attack()
    {
        animator.Play("Attack");
        change_body_part.ani_attack();
    }

    public void ani_idle()
    {
        animator.Play("Idle");
    }

    private void CopyMove()
    {
        // With max 3, ones 0 to 3 take the second branch, moving away from the last wall and going
        // left when IsLR is 0. Ones 4 to 7 reverse direction. At 7 the count resets to 0, and the
        // increment makes it 1.
        if (ones > max)
        {
            if (IsLR == 2)
            {
                LeftAttack(true);
            }
            else
            {
                RightAttack(true);
            }
            if (ones > 2 * max)
            {
                ones = 0;
            }
        }
        else
        {
            if (IsLR == 1)
            {
                RightAttack(true);
            }
            else
            {
                LeftAttack(true);
            }
        }
        ones++;
        // Clears pending calls so that only one CopyMove is ever queued.
        CancelInvoke();
        Invoke("CopyMove", 0.12f);
    }
}
