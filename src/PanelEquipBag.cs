/*
 * Lists the player's equipment in a TableView by tab. The three single-item tabs filter
 * DataPort.equip's items by type and order them by quality and then star, while the suit tab reads
 * the rows of base_equipSuit from the database. ShowPanel replaces any open panel under CanvasUI2
 * and calls init, which hands the four tab handlers and the starting type to BtnArrSwitch.
 * currentType remembers the tab, so a pet data change redraws that same tab without the click
 * sound. Each tab handler empties one of the two data lists, and which list holds data decides the
 * kind of cell the table builds.
 */
using UnityEngine;
using System.Collections.Generic;
using SimpleSQL;
using System.Linq;

public class PanelEquipBag : MonoBehaviour
{
    [SerializeField]
    GameObject[]            btnArr;
    System.Action[]         btnArrAction;
    BtnArrSwitch            btnArrSwitch;

    [SerializeField]
    GameObject move;

    /// <summary>
    /// 正常数据
    /// </summary>
    public TableView        tbView;  
    List<GameObject>        listCell;                       
    List<User_equip>        listDataEquipSingle;            

    /// <summary>
    /// 套装数据
    /// </summary>
    List<Base_equipSuit>    listDataEquipSuit;


    GameObject              resourceEquipSingle;
    GameObject resourceEquipSuit;
    /// <summary>
    /// 当前按钮选择。1武器，2盾牌，3衣服，4套装
    /// </summary>
    int currentType;
    /// <summary>
    /// Points at the open panel so that ShowPanel can destroy it before opening a new one.
    /// </summary>
    static PanelEquipBag    single;

    void Awake()
    {
        single = this;

        listCell = new List<GameObject>();
        listDataEquipSingle = new List<User_equip>();
        listDataEquipSuit = new List<Base_equipSuit>();

        // Unsubscribed in OnDestroy.
        DataPort.pet.onValueChanged += updataEvent;
    }


    /// <summary>
    /// Re-runs the handler for the remembered tab with the sound off, so the list picks up
    /// equipment changes made elsewhere; for example, currentType 3 reloads the TYPE_CLOTHES items.
    /// </summary>
    void updataEvent(User_pet pet)
    {
        if (currentType == 1)
        {
            ClickBtnWQ2(false);
        }
        else if(currentType == 2)
        {
            ClickBtnDun2(false);
        }
        else if (currentType == 3)
        {
            ClickBtnYF2(false);
        }
        else if (currentType == 4)
        {
            ClickBtnTZ2(false);
        }
    }
    void init(int _type)
    {
        // The handlers are listed as weapon, shield, clothes and suit and are given to
        // BtnArrSwitch together with btnArr; _type picks the first selection through initSelect.
        btnArrAction = new System.Action[] {
            ClickBtnWQ,
            ClickBtnDun,
            ClickBtnYF,
            ClickBtnTZ
        };
        btnArrSwitch = new BtnArrSwitch(btnArr, btnArrAction);
        btnArrSwitch.initSelect(_type);
    }

    /// <summary>
    /// 武器
    /// </summary>
    void ClickBtnWQ()
    {
        // Button handlers take no arguments, so each one wraps its ...2 version, which plays the
        // click sound by default.
        ClickBtnWQ2();
    }

    void ClickBtnWQ2(bool isPlaySoundEff = true)
    {
        // currentType is set before loading so that updataEvent can repeat this tab later.
        currentType = 1;
        setEquipSingleData(Base_equip.TYPE_SHIELD);
        if (isPlaySoundEff)
            SoundManage.single.PlaySoundEF(SoundManage.NAME_EF_CLICK);
    }
    /// <summary>
    /// 盾牌
    /// </summary>
    void ClickBtnDun()
    {
        ClickBtnDun2();
    }

    void ClickBtnDun2(bool isPlaySoundEff = true)
    {
        currentType = 2;
        setEquipSingleData(Base_equip.TYPE_WEAPON);
        if (isPlaySoundEff)
            SoundManage.single.PlaySoundEF(SoundManage.NAME_EF_CLICK);
    }
    /// <summary>
    /// 衣服
    /// </summary>
    void ClickBtnYF()
    {
        ClickBtnYF2();
    }

    void ClickBtnYF2(bool isPlaySoundEff = true)
    {
        currentType = 3;
        setEquipSingleData(Base_equip.TYPE_CLOTHES);
        if (isPlaySoundEff)
            SoundManage.single.PlaySoundEF(SoundManage.NAME_EF_CLICK);
    }
    /// <summary>
    /// 套装
    /// </summary>
    void ClickBtnTZ()
    {
        ClickBtnTZ2();
    }
    void ClickBtnTZ2(bool isPlaySoundEff = true)
    {
        currentType = 4;
        if (isPlaySoundEff)
            SoundManage.single.PlaySoundEF(SoundManage.NAME_EF_CLICK);
        // Emptying the single list means updataSingleUI builds only suit cells.
        listDataEquipSingle = new List<User_equip>();
        listDataEquipSuit = Singleton.Instance.DBH.SelectDB<Base_equipSuit>("base_equipSuit",string.Empty,string.Empty);
        updataSingleUI();
    }



    /// <summary>
    /// Rebuilds the single list from every owned item whose type matches, and empties the suit list
    /// so that only single cells are shown.
    /// </summary>
    void setEquipSingleData(int type)
    {
       List<User_equip> allEquip = DataPort.equip.GetAllUserEquip();
        listDataEquipSingle = new List<User_equip>();
        listDataEquipSuit = new List<Base_equipSuit>();
        for (int i = 0; i < allEquip.Count; i++)
        {
            if (allEquip[i].type == type)
            {
                listDataEquipSingle.Add(allEquip[i]);
            }
        }
        listDataEquipSingle = softArr(listDataEquipSingle);
        updataSingleUI();
    }

    /// <summary>
    /// Destroys the tracked cells and then points the table at whichever list has data; when both
    /// lists are empty the table is cleared instead of reloaded.
    /// </summary>
    void updataSingleUI()
    {
        for (int i = 0; i < listCell.Count; i++) {
            Destroy(listCell[i].gameObject);
        }
        listCell = new List<GameObject>();

        if (listDataEquipSingle.Count>0)
        {
            setViewSingle(listDataEquipSingle.Count);
        }

        if (listDataEquipSuit.Count > 0)
        {
            setViewSuit(listDataEquipSuit.Count);
        }

        if (listDataEquipSuit.Count == 0 && listDataEquipSingle.Count == 0)
        {
            tbView.clearAllCell();
        }
    }

    /// <summary>
    /// Installs the table delegates for single items. The row count is fixed when this method runs
    /// and every row is 262 high. Each row reuses a dequeued cell when one is available; otherwise
    /// it instantiates the CellEquipSingle prefab, which is loaded from Resources once and then
    /// cached in resourceEquipSingle.
    /// </summary>
    void setViewSingle(int count)
    {
        tbView.delegateNumberOfCells = (t) => {
            return count;
        };

        tbView.delegateSizeOfIndex = (t, i) => {
            return 262;
        };

        tbView.delegateTransformOfIndex = (t, i) => {
            // Returns no cell if the delegate is called after the list has been emptied.
            if (listDataEquipSingle.Count == 0) {
                return null;
            }
            RectTransform rTran = t.DequeueReusabelCell();
            CellEquipSingle cell;
            if (rTran == null)
            {
                if (resourceEquipSingle == null)
                {
                    resourceEquipSingle = Resources.Load<GameObject>("prefab/cell/CellEquipSingle");
                }
                cell = Instantiate(resourceEquipSingle).gameObject.GetComponent<CellEquipSingle>();
                rTran = cell.GetComponent<RectTransform>();
            }
            else
            {
                cell = rTran.GetComponent<CellEquipSingle>();
            }
            
            // This runs for both new and reused cells, so every row is bound to the item at its
            // own index.
            cell.init(listDataEquipSingle[i]);
            return rTran;
        };

        tbView.ReloadData(-2);//刷新表
    }


    /// <summary>
    /// Follows the same pattern as setViewSingle, binding CellEquipSuit cells to the suit rows and
    /// caching that prefab in resourceEquipSuit.
    /// </summary>
    void setViewSuit(int count)
    {
        tbView.delegateNumberOfCells = (t) => {
            return count;
        };

        tbView.delegateSizeOfIndex = (t, i) => {
            return 262;
        };

        tbView.delegateTransformOfIndex = (t, i) => {
            if (listDataEquipSuit.Count == 0) {
                return null;
            }
            RectTransform rTran = t.DequeueReusabelCell();
            CellEquipSuit cell;
            if (rTran == null)
            {
                if (resourceEquipSuit == null)
                {
                    resourceEquipSuit = Resources.Load<GameObject>("prefab/cell/CellEquipSuit");
                }
                cell = Instantiate(resourceEquipSuit).gameObject.GetComponent<CellEquipSuit>();
                rTran = cell.GetComponent<RectTransform>();
            }
            else
            {
                cell = rTran.GetComponent<CellEquipSuit>();
            }
            cell.init(listDataEquipSuit[i]);
            return rTran;
        };

        tbView.ReloadData(-2);//刷新表
    }

    /// <summary>
    /// Returns the quality 1 items followed by the quality 2 items, each group sorted by ascending
    /// star; items of any other quality are not in the result. For example, the (quality, star)
    /// pairs (2,1), (1,3), (1,2) come out as (1,2), (1,3), (2,1).
    /// </summary>
    List<User_equip> softArr(List<User_equip> listIn)
    {
        List<User_equip> newList = new List<User_equip>();
        List<User_equip> list1 = new List<User_equip>();
        List<User_equip> list2 = new List<User_equip>();
        for (int i = 0; i < listIn.Count; i++)
        {
            if (listIn[i].BaseEquip.quality == 1)
            {
                list1.Add(listIn[i]);
            }
            else if (listIn[i].BaseEquip.quality == 2)
            {
                list2.Add(listIn[i]);
            }
        }

        softStar(list1);
        softStar(list2);

        newList.AddRange(list1);
        newList.AddRange(list2);

        return newList;
    }

    /// <summary>
    /// An in-place bubble sort by ascending star that swaps only when the left star is strictly
    /// greater, so equal stars keep their order. Stars [3,1,2] become [1,3,2] after pass 0 and
    /// [1,2,3] after pass 1.
    /// </summary>
    void softStar(List<User_equip> list)
    {
        for (int i = 0; i < list.Count; i++)
        {
            for (int j = list.Count - 1; j > i; j--)
            {
                if (list[j - 1].BaseEquip.star > list[j].BaseEquip.star)
                {
                    User_equip temp = list[j - 1];
                    list[j - 1] = list[j];
                    list[j] = temp;
                }
            }
        }

    }
    #region 接口

    public void OnClickClose()
    {
        SoundManage.single.PlaySoundEF(SoundManage.NAME_EF_BACK);
        // The FirstBG panel is shown again only when no PropertyRoleController is open; hidePanel
        // hides it under the same condition.
        if (FirstBG.single && PropertyRoleController.single == null)
        {
            FirstBG.single.hideOrShowPanel(true);
        }
        Destroy(this.gameObject);
        // Clearing single stops a later ShowPanel from trying to destroy this panel again.
        single = null;
    }

    public static void ShowPanel(int _type)
    {
        if (single)
        {
            // This destroys the old panel's GameObject together with the component.
            Destroy(single.gameObject);
            single = null;
        }

        GameObject prefab = Resources.Load<GameObject>("prefab/firstPanel/PanelEquipBag");
        if (prefab)
        {
            GameObject obj = Instantiate(prefab);
            // The panel is placed under the object named CanvasUI2 without keeping its world
            // position, so it takes on that canvas's layout.
            obj.gameObject.transform.SetParent(GameObject.Find("CanvasUI2").gameObject.transform, false);
            // init has to run here, because Awake leaves the tab handlers and BtnArrSwitch unset.
            obj.GetComponent<PanelEquipBag>().init(_type);
        }
    }
    #endregion

    public void hidePanel()
    {
        if (FirstBG.single && PropertyRoleController.single == null) {
            FirstBG.single.hideOrShowPanel(false);
        }
    }

    private void OnDestroy()
    {
        // Releases the tab switcher before dropping the other references, then unsubscribes from
        // pet changes.
        if (btnArrSwitch != null) {
            btnArrSwitch.onRemove();
            btnArrSwitch = null;
        }
        btnArrAction = null;
        btnArr = null;
        listCell = null;
        listDataEquipSingle = null;
        resourceEquipSingle = null;

        DataPort.pet.onValueChanged -= updataEvent;
    }
}
