/*
 * Stats panel for the pet with id 1002, using the same flow as the fairy panel. Awake blocks
 * TouchMove input and loads the pet, its level row and its bonus rows from the local database.
 * Start sizes the scroll content, creates one ExtraBonuseCell per bonus row and writes the attack
 * and speed figures. CloseUI destroys the panel and shows the FirstBG panel again, and OnDestroy
 * re-enables touch input and drops the icon.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

//防御塔属性面板
public class PropertyTowerController : MonoBehaviour
{
    public GameObject cell;
    public GameObject addParent;
    public GameObject scrollViewC;
    public GameObject scrollChildren;
    public GameObject lvPro;

    public Image headPic;

    public Text[] txtTop;
    public Text[] txtMiddle;

    private Base_pet basePet;
    private User_pet userPet;
    private List<Base_pet_bonus> basePetBonus;

    /// <summary>
    /// Pet id used for the DataPort lookup; the database queries then key on the returned pet's
    /// p_id.
    /// </summary>
    private int iid = 1002;

    void Awake()
    {
        TouchMove.isCanTouch = false;
        userPet = DataPort.pet.GetUserPetWithPid(iid);
        // Filters on both p_id and the current level, so the name shown is that level's row.
        basePet = Singleton.Instance.DBH.SelectFirstDB<Base_pet>("base_pet", "iid=" + userPet.p_id + " and lv =" + userPet.lv);
        basePetBonus = Singleton.Instance.DBH.SelectDB<Base_pet_bonus>("base_pet_bonus", "iid=" + userPet.p_id);
    }

    void Start()
    {

        int bpbNum = basePetBonus.Count;

        // Scroll content height is the fixed stats block plus the level block; the width is left
        // unchanged.
        float cHeight = scrollChildren.GetComponent<RectTransform>().rect.height + lvPro.GetComponent<RectTransform>().rect.height;
        float width = scrollViewC.GetComponent<RectTransform>().rect.width;

        scrollViewC.GetComponent<RectTransform>().sizeDelta = new Vector2(width, cHeight);
        GameObject dynamicCloneObject;
        for (int i = 0; i < bpbNum; i++)
        {
            dynamicCloneObject = Instantiate(cell) as GameObject;
            // Each cell gets its bonus row and the pet's level before setPro; SetParent with false
            // keeps the prefab's local layout.
            dynamicCloneObject.GetComponent<ExtraBonuseCell>().BasePetBonus = basePetBonus[i];
            dynamicCloneObject.GetComponent<ExtraBonuseCell>().curLv = userPet.lv;
            dynamicCloneObject.GetComponent<ExtraBonuseCell>().setPro();
            dynamicCloneObject.transform.SetParent(addParent.transform, false);
        }
        dynamicCloneObject = null;

        setPro();
    }

    private void setPro()
    {
        // Figures are looked up by the pet's id and level; damageBonus and atkSpeedAdd are ratios,
        // multiplied by 100 for display.
        Fight_pet fPet = DataPort.pet.getPetData(userPet.p_id, userPet.lv);

        txtTop[0].text = "Lv." + userPet.lv;
        txtTop[1].text = basePet.name;
        txtMiddle[0].text = Language.Get("PropertyTowerController.1")+ Func.NumAddUint(fPet.damageBasic) + 
            "\n"+ Language.Get("PropertyTowerController.2")+ Func.NumAddUint(fPet.damageBonus * 100) + "%" + 
            "\n"+ Language.Get("PropertyTowerController.3")+ Func.NumAddUint(fPet.damageNormal);
        
        txtMiddle[1].text = Language.Get("PropertyTowerController.4")+ Func.NumAddUint(fPet.atkSpeedAdd * 100) + "%" +
            "\n"+ Language.Get("PropertyTowerController.5")+ Func.NumAddUint(fPet.atkSpeedSecond);
        txtMiddle[2].text = Language.Get("PropertyTowerController.6")+ Func.NumAddUint(fPet.damageAverageSecond);

        // The tower icon is reloaded on each setPro call and released in OnDestroy.
        headPic.sprite = Func.getResourcesImage("icon/pet/tower");
    }


    public void CloseUI()
    {
        if (SoundManage.single)
        {
            SoundManage.single.PlaySoundEF(SoundManage.NAME_EF_BACK);
        }
        // Destroy is deferred to the end of the frame, so the FirstBG call and asset unload below
        // still run.
        Destroy(gameObject);
        if (FirstBG.single)
        {
            FirstBG.single.hideOrShowPanel(true);
        }
        // Frees assets no longer referenced once the panel and its sprite are released.
        Resources.UnloadUnusedAssets();
    }

    public void hidePanel()
    {
        if (FirstBG.single)
        {
            FirstBG.single.hideOrShowPanel(false);
        }
    }

    private void OnDestroy()
    {
        TouchMove.isCanTouch = true;
        // Clearing the sprite lets it be unloaded after the panel is gone.
        headPic.sprite = null;
    }
}
