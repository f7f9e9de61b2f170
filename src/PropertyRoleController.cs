/*
 * Hero stats panel for the pet with id 1001. It also lists equipment through RoleEquip and
 * refreshes when DataPort reports a pet change. Awake sets single, subscribes to pet changes and
 * loads the pet, its base row and its bonus rows. Start hands the pet to RoleEquip, places the
 * level-bonus block below the equipment, resizes the scroll, builds the bonus cells and fills the
 * text. updateData repeats the equipment, layout and text steps for the same pet, and OnDestroy
 * undoes the touch block, the single reference and the subscription.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;
using LitJson;

//英雄属性界面
public class PropertyRoleController : MonoBehaviour
{
    /// <summary>
    /// Points at the open hero panel and is reset to null in OnDestroy.
    /// </summary>
    public static PropertyRoleController single;

    public GameObject cell;
    public GameObject addParent;
    public GameObject scrollAll;
    public GameObject baseProperty;
    public GameObject userEquip;
    public GameObject lvPro;
    public Image headPic;

    public Text[] txtTop;
    public Text[] txtMiddle;

    private Base_pet basePet;
    private User_pet userPet;
    private List<Base_pet_bonus> basePetBonus;

    private int iid = 1001;
    /// <summary>
    /// Y position of the level-bonus block indexed by how many items are equipped, for example 2
    /// items gives -1637; the four entries cover equipNum 0 to 3.
    /// </summary>
    private int[] lvProPointArr = new int[] { -1379, -1486, -1637, -1779 };
    void Awake()
    {
        TouchMove.isCanTouch = false;
        single = this;

        // Subscribed in Awake so changes arriving before Start also reach updateData.
        DataPort.pet.onValueChanged += updateData;

        userPet = DataPort.pet.GetUserPetWithPid(iid);

        basePet = Singleton.Instance.DBH.SelectFirstDB<Base_pet>("base_pet", "iid=" + userPet.p_id + " and lv =" + userPet.lv);
        basePetBonus = Singleton.Instance.DBH.SelectDB<Base_pet_bonus>("base_pet_bonus", "iid=" + userPet.p_id);
    }

    void Start()
    {
        // UserPet must be set before initUI, because initUI reads the pet's equip slots.
        userEquip.GetComponent<RoleEquip>().UserPet = userPet;
        userEquip.GetComponent<RoleEquip>().initUI();

        int equipNum = userEquip.GetComponent<RoleEquip>().equipNum;
        // Read after initUI so equipNum matches the slots just rebuilt.
        lvPro.transform.localPosition = new Vector3(lvPro.transform.localPosition.x, lvProPointArr[equipNum], lvPro.transform.localPosition.z);
        
        GameObject dynamicCloneObject;

        int bpbNum = basePetBonus.Count;

        // Total height is the equipment background (taken from RoleEquip's table for equipNum),
        // the base block, the level block and 20 units of padding; for example 1 item adds 240.
        float allHight = userEquip.GetComponent<RoleEquip>().curHeight() + baseProperty.GetComponent<RectTransform>().rect.height + lvPro.GetComponent<RectTransform>().rect.height+20;
        float width = scrollAll.GetComponent<RectTransform>().rect.width;
        scrollAll.GetComponent<RectTransform>().sizeDelta = new Vector2(width, allHight);

        for (int i = 0; i < bpbNum; i++)
        {
            dynamicCloneObject = Instantiate(cell) as GameObject;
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
        Fight_pet fPet = DataPort.pet.getPetData(userPet.p_id, userPet.lv);

        txtTop[0].text = "Lv." + userPet.lv;
        txtTop[1].text = basePet.name;
        txtMiddle[0].text = Language.Get("PropertyRoleController.1") + Func.NumAddUint(fPet.damageBasic) +
            "\n" + Language.Get("PropertyRoleController.2") + Func.NumAddUint(fPet.damageBonus * 100) + "%" +
            "\n" + Language.Get("PropertyRoleController.3") + Func.NumAddUint(fPet.damageNormal);

        // Crit ratio and crit damage add are shown as percents, while crit damage is shown
        // unscaled.
        txtMiddle[1].text = Language.Get("PropertyRoleController.4") + Func.NumAddUint(fPet.critRatio * 100) + "%" +
            "\n" + Language.Get("PropertyRoleController.5") + Func.NumAddUint(fPet.critDamageAdd * 100) + "%" +
            "\n" + Language.Get("PropertyRoleController.6") + Func.NumAddUint(fPet.critDamage);
        txtMiddle[2].text = Language.Get("PropertyRoleController.7") + Func.NumAddUint(fPet.damageAverage);

        // The icon is loaded only while empty, so later setPro calls from updateData reuse it.
        if (headPic.sprite == null)
        {
            headPic.sprite = Func.getResourcesImage("icon/pet/hero");
        }
            
    }

    /// <summary>
    /// Ignores changes for other pets. Only the equipment, layout and text are redone here; the
    /// bonus cells and basePet keep what Start and Awake set.
    /// </summary>
    public void updateData(User_pet _userPet)
    {
        if (_userPet.p_id != userPet.p_id) return;
        userPet = _userPet;

        userEquip.GetComponent<RoleEquip>().UserPet = userPet;
        userEquip.GetComponent<RoleEquip>().initUI();
        int equipNum = userEquip.GetComponent<RoleEquip>().equipNum;
        // Same lookup as in Start; the index must stay within the four entries of lvProPointArr.
        lvPro.transform.localPosition = new Vector3(lvPro.transform.localPosition.x, lvProPointArr[equipNum], lvPro.transform.localPosition.z);
        GameObject dynamicCloneObject;

        int bpbNum = basePetBonus.Count;

        float allHight = userEquip.GetComponent<RoleEquip>().curHeight() + baseProperty.GetComponent<RectTransform>().rect.height + lvPro.GetComponent<RectTransform>().rect.height + 20;
        float width = scrollAll.GetComponent<RectTransform>().rect.width;
        scrollAll.GetComponent<RectTransform>().sizeDelta = new Vector2(width, allHight);
        
        setPro();
    }


    private void testCallBack1(JsonData obj)
    {
    }


    public void CloseUI()
    {
        if (SoundManage.single)
        {
            SoundManage.single.PlaySoundEF(SoundManage.NAME_EF_BACK);
        }
        // Destroy is deferred to the end of the frame, so the FirstBG call and the unload below
        // still run.
        Destroy(gameObject);
        if (FirstBG.single)
        {
            FirstBG.single.hideOrShowPanel(true);
        }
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
        // Clearing single stops other code from reaching this destroyed panel through it.
        single = null;
        headPic.sprite = null;
        // Removes the handler so later pet changes do not call a destroyed panel.
        DataPort.pet.onValueChanged -= updateData;
    }
}
