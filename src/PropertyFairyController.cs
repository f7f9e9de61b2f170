/*
 * Stats panel for the pet with id 1003. Awake blocks TouchMove input and loads the user's pet plus
 * its base row and bonus rows from the local database. Start sizes the scroll content, adds one
 * ExtraBonuseCell per bonus row and then fills the text through setPro. CloseUI destroys the
 * panel, shows the FirstBG panel again and unloads unused assets, and OnDestroy re-enables touch
 * input.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

//小精灵面板
public class PropertyFairyController : MonoBehaviour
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
    /// Pet id passed to DataPort.pet; the database queries then use the returned pet's p_id.
    /// </summary>
    private int iid = 1003;

    void Awake()
    {
        TouchMove.isCanTouch = false;
        userPet = DataPort.pet.GetUserPetWithPid(iid);
        // Matches both p_id and the current level, so the name comes from the row for the level
        // the pet has now.
        basePet = Singleton.Instance.DBH.SelectFirstDB<Base_pet>("base_pet", "iid=" + userPet.p_id + " and lv =" + userPet.lv);
        basePetBonus = Singleton.Instance.DBH.SelectDB<Base_pet_bonus>("base_pet_bonus", "iid=" + userPet.p_id);
    }

    void Start()
    {
        
        int bpbNum = basePetBonus.Count;

        // Content height is the fixed block plus the level block, with the width kept as it is.
        float cHeight = scrollChildren.GetComponent<RectTransform>().rect.height + lvPro.GetComponent<RectTransform>().rect.height;
        float width = scrollViewC.GetComponent<RectTransform>().rect.width;

        scrollViewC.GetComponent<RectTransform>().sizeDelta = new Vector2(width, cHeight);
        GameObject dynamicCloneObject;
        for (int i = 0; i < bpbNum; i++)
        {
            dynamicCloneObject = Instantiate(cell) as GameObject;
            // Each cell needs BasePetBonus and curLv before setPro; SetParent with false keeps the
            // prefab's local layout instead of its world position.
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
        // Combat figures come from the pet's id and level; ratios are multiplied by 100 for the
        // percent lines.
        Fight_pet fPet = DataPort.pet.getPetData(userPet.p_id, userPet.lv);

        txtTop[0].text = "Lv." + userPet.lv;
        txtTop[1].text = basePet.name;
        // The labels use the PropertyTowerController language keys 1 to 6, the same keys the tower
        // panel uses.
        txtMiddle[0].text = Language.Get("PropertyTowerController.1")+ Func.NumAddUint(fPet.damageBasic) + 
            "\n"+ Language.Get("PropertyTowerController.2")+ Func.NumAddUint(fPet.damageBonus * 100) + "%" +
            "\n"+ Language.Get("PropertyTowerController.3")+ Func.NumAddUint(fPet.damageNormal);
        
        txtMiddle[1].text = Language.Get("PropertyTowerController.4")+ Func.NumAddUint(fPet.atkSpeedAdd * 100) + "%" +
            "\n"+ Language.Get("PropertyTowerController.5")+ Func.NumAddUint(fPet.atkSpeedSecond);
        txtMiddle[2].text = Language.Get("PropertyTowerController.6")+ Func.NumAddUint(fPet.damageAverageSecond);

        headPic.sprite = Func.getResourcesImage("icon/pet/fairy");
    }


    public void CloseUI()
    {
        if (SoundManage.single)
        {
            SoundManage.single.PlaySoundEF(SoundManage.NAME_EF_BACK);
        }
        // Destroy takes effect at the end of the frame, so the lines below still run.
        Destroy(gameObject);
        if (FirstBG.single)
        {
            FirstBG.single.hideOrShowPanel(true);
        }
        // Runs after the panel is released so its icon sprite can be freed.
        Resources.UnloadUnusedAssets();
    }

    /// <summary>
    /// Counterpart to CloseUI: hides the FirstBG panel, which CloseUI shows again.
    /// </summary>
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
        // Dropping the sprite reference lets the later asset unload free it.
        headPic.sprite = null;
    }
}
