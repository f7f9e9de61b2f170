/*
 * Drives the castle tower. On Start it copies the fire interval and damage from LevelDataInit into
 * the bullet creator, turns firing off if the level disables the tower, and unlights the tower.
 * Game_Over plays the shake animation and removes the light and fire object. About one clip length
 * later, it makes the girl jump, plays an explosion effect and sound, and spawns the dragon if one
 * loaded. In normal mode it then waits 4.7 s before covering the level, showing a teaching dialog
 * first on the first teaching step.
 */
using UnityEngine;


public class TowerScript : MonoBehaviour{
    public GameObject normal_girl;
    public GameObject tower_light;
    public GameObject fireObject;
    public BulletCreater bc;

    bool isActive = false;

    void Start(){
        InitTowerVars();
        TowerLight(false);
    }

    public void TowerLight(bool isLight){
        if(isLight){
            // Lighting an already lit tower returns early so the effect does not replay. Turning
            // the light off always applies.
            if(isActive)
                return;
            isActive = isLight;
            if(tower_light!=null)
                tower_light.SetActive(isLight);
            GameUtils.PlayEffect(tower_light);
        }else{
            if(tower_light!=null)
                tower_light.SetActive(isLight);
            isActive = isLight;
        }
    }

    void InitTowerVars(){
        bc.fireTime = LevelDataInit.towerTime;
        bc.bulletDamage = LevelDataInit.towerDamage;
        if(!LevelDataInit.towerSwitch){
            bc.enabled = false;
            fireObject.SetActive(false);
        }
    }

    public void StopTowerBullet(){
        bc.Game_Over();
    }

    public void Game_Over()
    {
        Animator ani = gameObject.GetComponent<Animator>();
        ani.CrossFade("yao",0.1f);
        // Fallback delay used when no clip named p_chengbao_yao exists. Otherwise the delay is
        // that clip's length minus 0.2 s, so a 1.5 s clip gives 1.3 s.
        float yaoTime = 0.1f;
        Destroy(tower_light);
        fireObject.SetActive(false);

        // The dragon load starts now, before the animation delay. The callback instantiates it
        // only if asset is non-null.
        ResourceRequest resDragonFly =Resources.LoadAsync<GameObject>("items/dragon_fly");

        var animationClipArray = ani.runtimeAnimatorController.animationClips;
        foreach (AnimationClip ac in animationClipArray)
        {
            if (ac.name == "p_chengbao_yao")
            {
                yaoTime = ac.length - 0.2f;
                Debuger.Log("tower yao time : " + ac.length);
                break;
            }
        }

        GameUtils.DelayRun(this,yaoTime,()=>{
            Debuger.Log("^^^ girl jump animation");
            normal_girl.GetComponent<GirlScript>().ani_jump();

            GameObject efe = (GameObject)GameGlobal.res_manager.Load("items/fx_tower_explode");
            GameObject fe = GameObject.Instantiate(efe);
            GameObject.Destroy(fe,GameUtils.GetEffectTime(fe));

            AudioClip clip = (AudioClip)GameGlobal.res_manager.Load("sndfx/tower_explode");
            if (clip != null)
                GameUtils.PlayAudioClip (clip);
            
            if(resDragonFly.asset!=null)
            {
                GameObject dragonFly = (GameObject)Instantiate(resDragonFly.asset);
            }

            if (GameGlobal.mode == GameMode.Normal)
            {
                DelayRun.GameOverDelay(4.7f, () => {

                    if (TeachInit.isTeach && LevelDataInit.teachIndex == 0)
                    {
                        // The dialog's finishAction clears this flag and then covers the level.
                        TeachDialog.isLoseDialog = true;

                        GameObject dialog = Resources.Load<GameObject>("uiitem/ui_teach_dialog");
                        if (dialog)
                        {
                            GameObject dialogObj = GameObject.Instantiate<GameObject>(dialog);
                            dialogObj.GetComponent<TeachDialog>().finishAction = () =>
                            {
                                TeachDialog.isLoseDialog = false;
                                GameUtils.LevelCover();
                            };
                        }
                        else
                        {
                            GameUtils.LevelCover();
                        }
                    }else
                    {
                        GameUtils.LevelCover();
                    }
                });
            }
        });
    }
}
