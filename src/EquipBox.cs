/*
 * Keeps an equipment screen in step with player data. It shows two chests, one paid in gold and
 * one in spar, and three gear slots for the pet with ID 1001 (shield, weapon and clothes). Start
 * subscribes to the user, equip and pet change events, and every event redraws the whole screen
 * through upDataUI; OnDestroy removes the same handlers. Clicking a chest checks the balance, then
 * opens a PanelGetEquip built with the same price table. Clicking a slot opens either the item's
 * property panel or the bag for that slot type.
 */
using UnityEngine.UI;
using UnityEngine;
using UnityEngine.Events;

public class EquipBox : MonoBehaviour
{
    [SerializeField]
    Chest chest1;
    [SerializeField]
    Chest chest2;
    GameObject resources;
    //装备栏柜子
    [SerializeField]
    GameObject equip1;
    [SerializeField]
    GameObject equip2;
    [SerializeField]
    GameObject equip3;

    /// <summary>
    /// Gold chest price table, indexed by the number of copies from DataPort.copy minus one,
    /// clamped at zero. For example, 3 copies gives index 2, which is 1582; 0 or 1 copies gives
    /// 478. Both onClickBox and upDataUI use the same index, so the panel price matches the price
    /// shown on chest1.
    /// </summary>
    private int[] goldArr = new int[] { 478, 998, 1582, 5190, 18161, 66190, 217114, 506432, 1107454 };

    /// <summary>
    /// Holds the most recently opened purchase panel; each click replaces it with a new instance.
    /// </summary>
    PanelGetEquip panel;
    // Use this for initialization
	void Start () {
        // The subscriptions come before the first draw, so a change that arrives right after Start
        // still triggers a refresh.
        DataPort.user.onValueChanged += updataUser;
        DataPort.equip.onValueChanged += updataEquip;
        DataPort.pet.onValueChanged += updataPet;
        upDataUI();
    }
    void updataUser(User obj =null)
    {
        upDataUI();
    }
    void updataEquip(User_equip obj = null)
    {
        upDataUI();
    }
    void updataPet(User_pet obj = null)
    {
        upDataUI();
    }
    void updataEvent(Object obj = null)
    {
        upDataUI();
    }
    /// <summary>
    /// 点击宝箱
    /// </summary>
    public void onClickBox(Chest chect)
    {
        // When the player is short, this opens the matching buy screen under CanvasUI2/container,
        // plays the failure sound and returns before any panel is created. Type 1 is compared with
        // gold and type 2 with spar.
        if (chect.VO.typeMoney == 1)    //金币
        {
            if (chect.VO.needMoney>DataPort.user.data.gold)
            {
                SystemOpen.SelectType(SystemOpen.SystemType.BuyGold, GameObject.Find("CanvasUI2").transform.FindChild("container").gameObject);
                if (SoundManage.single)
                {
                    SoundManage.single.PlaySoundEF(SoundManage.NAME_EF_FAILURE);
                }
                return;
            }
        }
        if (chect.VO.typeMoney == 2)    //钻石
        {
            if (chect.VO.needMoney > DataPort.user.data.spar)
            {
                SystemOpen.SelectType(SystemOpen.SystemType.BuyGems, GameObject.Find("CanvasUI2").transform.FindChild("container").gameObject);
                if (SoundManage.single)
                {
                    SoundManage.single.PlaySoundEF(SoundManage.NAME_EF_FAILURE);
                }
                return;
            }
        }
        // The prefab is loaded only once and kept in resources, so later clicks reuse it. If
        // loading fails, the click does nothing further.
        if (resources==null)
        {
            resources = Resources.Load("prefab/firstPanel/PanelGetEquip") as GameObject;
        }
        if (resources)
        {
            if (SoundManage.single)
            {
                SoundManage.single.PlaySoundEF(SoundManage.NAME_EF_CLICK);
            }
            panel =Instantiate( resources).gameObject.GetComponent<PanelGetEquip>();
            // Passing false keeps the prefab's local layout instead of keeping its world position
            // under the canvas.
            panel.transform.SetParent(GameObject.Find("CanvasUI2").transform, false);
            PanelGetEquip_VO vo = new PanelGetEquip_VO();
            // typeBox and starType both take the chest's money type, and the branch below tests
            // starType.
            vo.typeBox = chect.VO.typeMoney;
            vo.starType = chect.VO.typeMoney;
            print(vo.starType);
            if (vo.starType == 1)
            {
                int copyIndex = DataPort.copy.GetCopyAll().Count-1;
                vo.needMoney = goldArr[copyIndex < 0 ? 0 : copyIndex];
                int cout = DataPort.copy.GetCopyAll().Count;
                // Copy count maps to a star level: 0–2 gives 1, 3–4 gives 2, 5 gives 3, 6 gives 4,
                // and 7 or more gives 5. The value is doubled, so 4 copies gives 2 and then 4.
                int starNum = 5;
                if (cout <= 2)
                {
                    starNum = 1;
                }
                else if (cout > 2 && cout <= 4)
                {
                    starNum = 2;
                }else if (cout == 5)
                {
                    starNum = 3;
                }
                else if (cout == 6)
                {
                    starNum = 4;
                }
                vo.starNum = starNum*2;
            }
            else
            {
                vo.needMoney = 150;
                vo.starNum = 10;
            }
            print("evo" + vo);
            panel.upDataUI(vo);
        }
    }
    /// <summary>
    /// 更新UI
    /// </summary>
    public void upDataUI()
    {
        Chest_VO vo = new Chest_VO();//金币箱子开启的vo
        vo.typeMoney = 1;
        int copySum = DataPort.copy.GetCopyAll().Count-1;
        copySum = copySum < 0 ? 0 : copySum;
        vo.needMoney = goldArr[copySum];
        vo.openLv = 5;
        chest1.upDataUI(vo);
        Chest_VO vo2 = new Chest_VO();//钻石箱子开启的vo
        vo2.typeMoney = 2;
        vo2.needMoney = 150;
        vo2.openLv = 5;
        chest2.upDataUI(vo2);
        //获取装备
        Star5Comp comp1 = equip1.transform.FindChild("Star5Comp").gameObject.GetComponent<Star5Comp>();
        ICO_LOAD load = equip1.transform.FindChild("loadIco").transform.FindChild("ICO_LOAD").gameObject.GetComponent<ICO_LOAD>();
        ICO_LOAD load1 = equip1.transform.FindChild("loadIco").transform.FindChild("ICO_LOAD_JY").gameObject.GetComponent<ICO_LOAD>();
        Star5Comp comp2 = equip2.transform.FindChild("Star5Comp").gameObject.GetComponent<Star5Comp>();
        ICO_LOAD load2 = equip2.transform.FindChild("loadIco").transform.FindChild("ICO_LOAD").gameObject.GetComponent<ICO_LOAD>();
        ICO_LOAD load3 = equip2.transform.FindChild("loadIco").transform.FindChild("ICO_LOAD_JY").gameObject.GetComponent<ICO_LOAD>();
        Star5Comp comp3 = equip3.transform.FindChild("Star5Comp").gameObject.GetComponent<Star5Comp>();
        ICO_LOAD load4 = equip3.transform.FindChild("loadIco").transform.FindChild("ICO_LOAD").gameObject.GetComponent<ICO_LOAD>();
        ICO_LOAD load5 = equip3.transform.FindChild("loadIco").transform.FindChild("ICO_LOAD_JY").gameObject.GetComponent<ICO_LOAD>();
        bool isE3=false;
        bool isE2 = false;
        bool isE1 = false;
        // A null result means nothing of that type is equipped; the matching slot is drawn empty
        // further down.
        User_equip equ1 = DataPort.pet.GetUserPetBuyPID(1001).getUserEquipBuyType(Base_equip.TYPE_SHIELD);
        User_equip equ2 = DataPort.pet.GetUserPetBuyPID(1001).getUserEquipBuyType(Base_equip.TYPE_WEAPON);
        User_equip equ3 = DataPort.pet.GetUserPetBuyPID(1001).getUserEquipBuyType(Base_equip.TYPE_CLOTHES);
        //盾牌
        if (equ1 != null)
        {
            // The star value is doubled before it is passed, as in onClickBox, with 5 as the last
            // argument.
            comp1.setNum(equ1.BaseEquip.quality, equ1.BaseEquip.star*2, 5);
            // Listeners are cleared before one is added, because upDataUI runs on every data
            // event; without this, one click would open a panel once per past refresh.
            equip1.GetComponent<Button>().onClick.RemoveAllListeners();
            equip1.GetComponent<Button>().onClick.AddListener(()=> { onClickIco(equ1); });
            load.loadTexture(Func.getResourcesImage("icon/equip/" + equ1.BaseEquip.urlPic));
            load1.loadTexture(Func.getResourcesImage("icon/equip/quality"+ equ1.BaseEquip.quality));
            load1.gameObject.SetActive(true);
            isE1 = true;
        }
        if (equ2 != null)
        {
            equip2.GetComponent<Button>().onClick.RemoveAllListeners();
            equip2.GetComponent<Button>().onClick.AddListener(() => { onClickIco(equ2); });
            comp2.setNum(equ2.BaseEquip.quality, equ2.BaseEquip.star*2, 5);
            load2.loadTexture(Func.getResourcesImage("icon/equip/" + equ2.BaseEquip.urlPic));
            load3.loadTexture(Func.getResourcesImage("icon/equip/quality" + equ2.BaseEquip.quality));
            load3.gameObject.SetActive(true);
            isE2 = true;
        }
        if (equ3 != null)
        {
            equip3.GetComponent<Button>().onClick.RemoveAllListeners();
            equip3.GetComponent<Button>().onClick.AddListener(() => { onClickIco(equ3); });
            comp3.setNum(equ3.BaseEquip.quality, equ3.BaseEquip.star*2, 5);
            load4.loadTexture(Func.getResourcesImage("icon/equip/" + equ3.BaseEquip.urlPic));
            load5.loadTexture(Func.getResourcesImage("icon/equip/quality" + equ3.BaseEquip.quality));
            load5.gameObject.SetActive(true);
            isE3 = true;
        }
        // Empty slots get the default icon base1–3, a click that opens the bag for slot type 1–3,
        // and star values 1 and 0.
        if (!isE1)
        {
            equip1.GetComponent<Button>().onClick.RemoveAllListeners();
            equip1.GetComponent<Button>().onClick.AddListener(() => { onClickIco(null,1); });
            comp1.setNum(1, 0, 5);
            load.loadTexture(Func.getResourcesImage("icon/equip/base1"));
            // The quality frame is hidden for an empty slot and turned back on when
            // equipment is filled later.
            load1.gameObject.SetActive(false);
        }
        if (!isE2)
        {
            equip2.GetComponent<Button>().onClick.RemoveAllListeners();
            equip2.GetComponent<Button>().onClick.AddListener(() => { onClickIco(null, 2); });
            comp2.setNum(1, 0, 5);
            load2.loadTexture(Func.getResourcesImage("icon/equip/base2"));
            load3.gameObject.SetActive(false);
        }
        if (!isE3)
        {
            equip3.GetComponent<Button>().onClick.RemoveAllListeners();
            equip3.GetComponent<Button>().onClick.AddListener(() => { onClickIco(null, 3); });
            comp3.setNum(1, 0, 5);
            load4.loadTexture(Func.getResourcesImage("icon/equip/base3"));
            load5.gameObject.SetActive(false);
        }
    }
    /// <summary>
    /// A null item opens the equipment bag filtered by slot type. Otherwise it opens the property
    /// panel for that item. type defaults to -1 and is only used on the null path.
    /// </summary>
    void onClickIco(User_equip _data,int type=-1)
    {
        SoundManage.single.PlaySoundEF(SoundManage.NAME_EF_CLICK);
        if (_data == null)
        {
            PanelEquipBag.ShowPanel(type);
        }
        else
        {
            PanelEquipProperty.ShowPanel(_data);
        }
    }
    void OnDestroy()
    {
        // Only equip1 is checked before the listeners are cleared on all three slot buttons.
        if (equip1)
        {
            equip1.GetComponent<Button>().onClick.RemoveAllListeners();
            equip2.GetComponent<Button>().onClick.RemoveAllListeners();
            equip3.GetComponent<Button>().onClick.RemoveAllListeners();
        }
        // Unsubscribing stops DataPort events from calling upDataUI on a destroyed object.
        DataPort.user.onValueChanged -= updataUser;
        DataPort.pet.onValueChanged -= updataPet;
        DataPort.equip.onValueChanged -= updataEquip;
        
    }
}
