/*
 * BulletCreater for the tower. It fires only while enemies remain and plays a muzzle effect first.
 * It creates the real bullet a quarter of the way through that effect, then passes it the girl and
 * calls Init to aim it.
 */
using UnityEngine;

public class TowerBulletCreater : BulletCreater
{

    public GirlScript girl;
    protected override bool CanFire(){
        return GameUtils.GetManager().EnemyCount() > 0;
    }

    protected override GameObject Fire(){
        GameObject tower_fire = (GameObject)GameGlobal.res_manager.Load("items/tower_begin_fire");
        GameObject bullet = null;
        if (tower_fire != null)
        {
            GameObject objbf = Instantiate(tower_fire);
            float totaltime = GameUtils.GetEffectTime(objbf);
            // With a 2 s effect, the bullet spawns after 0.5 s and the effect is destroyed 1.5 s
            // after that, so the effect still lasts its full length.
            float timepart = totaltime / 4;
            GameUtils.DelayRun(this, timepart, () => {
                Destroy(objbf, totaltime - timepart);

                bullet = base.Fire();
                TowerBulletMove tbm = bullet.GetComponent<TowerBulletMove>();
                tbm.girl = girl;
                tbm.Init();
                GameUtils.PlayAudioClipUnLimit((AudioClip)GameGlobal.res_manager.Load("sndfx/tower_fire"), transform.position);

            });
        }
        return bullet;
    }

    public override void Game_Win()
    {
        StopAllCoroutines();
        base.Game_Win();
    }

    public override void Game_Over()
    {
        StopAllCoroutines();
        base.Game_Over();
    }

}
