/*
 * Draws a character's look from the equipment of the pet fetched with GetUserPetBuyPID(1001). Each
 * of six ICO_LOAD slots gets a texture under player_part/, taken from the equipped item's showType
 * folder, or from the p_bai folder when that item is missing. Awake hides the particles,
 * subscribes to DataPort.pet.onValueChanged and draws once. Every later pet change redraws and
 * replays the particles, and OnDestroy removes the subscription.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 更改UI，如果宠物装备装备的话注意修改下相应代码
/// </summary>
public class HeroUIChange : MonoBehaviour {

    [SerializeField]
    ICO_LOAD head;//头
    [SerializeField]
    ICO_LOAD body;//身体
    [SerializeField]
    ICO_LOAD shouL;//左手
    [SerializeField]
    ICO_LOAD shouR;//右手
    [SerializeField]
    ICO_LOAD wuqi;//武器
    [SerializeField]
    ICO_LOAD dun;//盾牌
    [SerializeField]
    GameObject lvUpParticles;//粒子效果
    
    private void Awake()
    {
        lvUpParticles.gameObject.SetActive(false);
        // The subscription is made before the first draw so that later pet changes reach
        // setIcoEvent; it is paired with the removal in OnDestroy.
        DataPort.pet.onValueChanged += setIcoEvent;
        changeEquip();
    }

    private void setIcoEvent(User_pet pet)
    {
        changeEquip();
        lvUpParticles.gameObject.SetActive(false);
        // Turning the particle object off and back on restarts it, so each pet update shows the
        // effect again even if it was still active.
        lvUpParticles.gameObject.SetActive(true);
    }
    private void changeEquip()
    {
        // Each lookup returns null when the pet has nothing of that type, which sends the slot to
        // the p_bai default below.
        User_equip shield = DataPort.pet.GetUserPetBuyPID(1001).getUserEquipBuyType(Base_equip.TYPE_SHIELD);//盾牌
        User_equip weapon = DataPort.pet.GetUserPetBuyPID(1001).getUserEquipBuyType(Base_equip.TYPE_WEAPON);//武器
        User_equip clothes = DataPort.pet.GetUserPetBuyPID(1001).getUserEquipBuyType(Base_equip.TYPE_CLOTHES);//衣服
        string pz = "player_part/";
        // There is one flag per slot, recording whether an equipped item supplied its texture; any
        // slot still false falls back to p_bai.
        bool isChange = false;
        bool isChange2 = false;
        bool isChange3 = false;
        if (shield != null)
        {
            // For a showType of abc this loads player_part/abc/w_idle.
            wuqi.loadTexture(pz+shield.BaseEquip.showType+ "/w_idle");//武器
            isChange3 = true;
        }
        if (weapon != null)
        {
            dun.loadTexture(pz + weapon.BaseEquip.showType+ "/shield");//盾牌
            isChange2 = true;
        }
        if (clothes != null)
        {
            setBody(clothes);//更改身体
            isChange = true;
        }

        if (isChange3 == false)
        {
            wuqi.loadTexture(pz + "p_bai/w_idle");//武器
        }
        if (isChange2 == false)
        {
            dun.loadTexture(pz+ "p_bai/shield");//盾牌
        }
        if (isChange == false) {
            // A null item makes setBody take head, body and both hands from the p_bai folder.
            setBody(null);//更改身体
        }
    }

    /// <summary>
    /// 修改身体的部分
    /// </summary>
    /// <param name="equip"></param>
    private void setBody(User_equip equip)
    {
        string pz = "player_part/";
        // Both branches load the same four file names and only the folder differs, so a clothing
        // item's showType folder must hold h_idle, body, lh and rh.
        if (equip!=null)
        {
            pz = pz + equip.BaseEquip.showType + "/";
            head.loadTexture(pz + "h_idle");//头
            body.loadTexture(pz + "body");//身体
            shouL.loadTexture(pz + "lh");//左手
            shouR.loadTexture(pz + "rh");//右手
        }
        else
        {
            pz = pz + "p_bai/";
            head.loadTexture(pz + "h_idle");//头
            body.loadTexture(pz + "body");//身体
            shouL.loadTexture(pz + "lh");//左手
            shouR.loadTexture(pz + "rh");//右手
        }
    }
    

    private void OnDestroy()
    {
        // Without this, the pet event would keep a reference to this component after it is
        // destroyed and call into it on the next change.
        DataPort.pet.onValueChanged -= setIcoEvent;
    }
}
