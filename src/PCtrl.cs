/*
 * Keyboard test control. The left and right arrows cross-fade to the attack state, set the
 * horizontal velocity to -35 or 35, and face the sprite by setting the sign of localScale.x. Once
 * the attack state has played past its full length, it switches to "p_bai_hx".
 */
using UnityEngine;

public class PCtrl : MonoBehaviour {
    public Animator animator;
    private Rigidbody2D rigid;
    /// <summary>
    /// The starting x scale, so facing is always set from it and never flips twice. With 2, left
    /// gives -2 and right gives 2.
    /// </summary>
    private float localScaleX;
    private Vector3 orginLocalScale;

    void Start()
    {
        rigid = gameObject.GetComponent<Rigidbody2D>();
        localScaleX = transform.localScale.x;
        orginLocalScale = transform.localScale;
    }


    void Update()
    {

        if (Input.GetKeyDown(KeyCode.LeftArrow))
        {
            LeftAttack();
        }
        else if (Input.GetKeyDown(KeyCode.RightArrow))
        {
            RightAttack();
        }

        AnimatorStateInfo current = animator.GetCurrentAnimatorStateInfo(0);
        // A normalizedTime above 1.0 means the state has run past one full length of its clip.
        if (current.IsName("p_bai_attack 1") && current.normalizedTime > 1.0f)
        {
            animator.Play("p_bai_hx");
        }

    }

    private void LeftAttack()
    {
        // 停止播放当前正在播放的动画 
        animator.CrossFade("p_bai_attack 1", 0.1f);
        rigid.velocity = new Vector2(-35f, 0f);
        orginLocalScale.x = localScaleX * -1;
        transform.localScale = orginLocalScale;
    }

    private void RightAttack()
    {
        // 停止播放当前正在播放的动画 
        animator.CrossFade("p_bai_attack 1", 0.1f);
        rigid.velocity = new Vector2(35f, 0f);
        orginLocalScale.x = localScaleX;
        transform.localScale = orginLocalScale;
    }
}
