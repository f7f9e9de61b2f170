/*
 * Replaces this enemy's death with a split. When no kill-all is running, it pauses the AI, stops
 * the body, moves it to the "Temp" layer and asks EnemyCreater.AddCreater for two "2003" enemies.
 * The creator callback sets each spawn up as a 0.7-scale copy with half of this enemy's fullHP and
 * no coins. This enemy is removed through base.Die only once the creator destroys itself, so it
 * stays in the scene until both children have been spawned.
 */
using UnityEngine;

public class EnemyControl2003 : EnemyController
{
    protected override void Die()
    {
        // The original layer is kept so that each child can be put back on it 0.3 s after
        // spawning.
        var tempLayer = this.gameObject.layer;

        this.gameObject.layer = LayerMask.NameToLayer("Temp");
        
        this.GetComponent<AI_Base>().AI_Pause();

        Rigidbody2D r = this.GetComponent<Rigidbody2D>();
        r.velocity = Vector2.zero;

        if (!GameGlobal.isKillAll)
        {
            Debug.Log("[" + gameObject.GetInstanceID() + "]2003 die!");
            // Arguments: two enemies, blood coefficient 1, 0.05 s between spawns, spawned at this
            // enemy's position (refpos is zero), and launched upward at 20 units/s.
            EnemyCreater ec = EnemyCreater.AddCreater(this.gameObject, "2003", 2, 1f, 0.05f, Vector3.zero, Vector2.up * 20f, (GameObject go) =>
            {
                EnemyController template = go.GetComponent<EnemyController>();
                // The child gets a plain EnemyController, whose Die does not split. Fields are
                // copied from the controller already on the prefab, and that controller is
                // destroyed at the end of this callback.
                EnemyController ec2003 = go.AddComponent<EnemyController>();
                AI_Base ai = go.GetComponent<AI_Base>();

                Vector3 s = go.transform.localScale;
                s *= 0.7f;
                ai.scalevalue = s.y;
                go.transform.localScale = s;

                ec2003.blood_Slider = template.blood_Slider;
                ec2003.shadow = template.shadow;
                ec2003.lvc = template.lvc;
                ec2003.continueHitDelay = template.continueHitDelay;
                // hp sets both fullHP and currentHP, so a parent with fullHP 100 gives each child
                // 50. This replaces the database hp that Create set, because createAction runs
                // last in Create.
                ec2003.hp = this.fullHP * 0.5f;
                ec2003.winTime = template.winTime;
                ec2003.isBoss = false;
                ec2003.crash = template.crash;
                ec2003.tomb = template.tomb;
                ec2003.coinNum = 0;
                // Unity's == reports a destroyed component as null, so the temporary layer is
                // applied only while this enemy still exists.
                if (this != null)
                {
                    go.layer = LayerMask.NameToLayer("Temp");
                    // The restore is scheduled with the child controller as the DelayRun host, not
                    // with this enemy.
                    GameUtils.DelayRun(ec2003, 0.3f, () =>
                    {
                        go.layer = tempLayer;
                    });
                }
                else
                {
                    Debug.Log("^^^ No Set Layer EnemyControl2003 is null");
                }

                ai.enemyCtrl = ec2003;
                // If a kill-all started while the creator was still spawning, the child is killed
                // at once with its full currentHP.
                if (GameGlobal.isKillAll)
                {
                    ec2003.Kill();
                }

                Destroy(template);
            });
            // DestroyCreater runs this after the last child is created, and only then is this
            // enemy removed through the base Die.
            ec.createrDestroy = (EnemyCreater creater) =>
            {
                if (this == null)
                {
                    Debug.Log("^^^ Don't remove EnemyControl2003 because is null");
                }
                else
                {
                    base.Die();
                }
            };
        }
        else
        {
            base.Die();
        }
    }  
}
