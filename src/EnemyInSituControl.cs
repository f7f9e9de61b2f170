/*
 * Plays the hit animation in place. Once that clip's length has passed, it hands back to
 * ani_action, or to ani_idle if none is set.
 */
using UnityEngine;

public class EnemyInSituControl : EnemyController
{

    public override void ani_hit()
    {

        StopAllCoroutines();
        animator.CrossFade("hit", 0.1f, 0, 0.0f);
        GameUtils.DelayFrameRun(this, () =>
        {
            // Clip info is read one frame after CrossFade; an empty array here throws.
            AnimatorClipInfo _AnimatorClipInfo = animator.GetCurrentAnimatorClipInfo(0)[0];
            GameUtils.DelayRun(this, _AnimatorClipInfo.clip.length, () =>
            {
                if (ani_action != null)
                {
                    ani_action();
                }
                else
                {
                    ani_idle();
                }
            });
        });
    }
}
