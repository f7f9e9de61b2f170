/*
 * One second after start, fetches the level manager and the player, then every 0.2 s picks a
 * random enemy and attacks toward its side. It attacks right when that enemy is to the right, and
 * left otherwise, including when both share the same x.
 */
using UnityEngine;

public class PlayerAI : MonoBehaviour {

    LevelCreater lc;
    PlayerController player;

    float delaytime = 0.2f;
    void Start()
    {
        GameUtils.DelayRun(this, 1, () =>
        {
            lc = GameUtils.GetManager();
            player = GameUtils.GetPlayer();
            InvokeRepeating("AutoAttack", delaytime, delaytime);
        });
    }

    void AutoAttack()
    {
        GameObject[] enemies = lc.GetEnemyList();
        if (enemies == null || enemies.Length == 0)
            return;
        GameObject t = enemies[Random.Range(0, enemies.Length)];
        // Negative only when the target's x is greater than this object's x.
        float dis = transform.position.x - t.transform.position.x;
        if (dis < 0)
        {
            player.RightAttack(false);
        }
        else
        {
            player.LeftAttack(false);
        }
    }
}
