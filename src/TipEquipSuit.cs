/*
 * Shows a popup for an activated equipment suit, filled from the suit's database row by id or from
 * a row passed in. Show destroys any popup tracked in single, instantiates the prefab under
 * CanvasUI2 and calls setinfo, which leads to setinfoFunc. Both buttons play the back sound and
 * destroy the popup; OnClickLook also opens the equipment bag.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
/// <summary>
/// 激活装备套装
/// </summary>
public class TipEquipSuit : MonoBehaviour {
    public static int activationId;
    [SerializeField] private HeroSuitChange hero;
    [SerializeField] private Text txt_name;
    [SerializeField] private Text txt_title;
    [SerializeField] private Text txt_info;
    public GameObject txt1;
    void Start() { txt1.GetComponent<Text>().text = Language.Get("TipEquipSuit.4");
        // single is set here rather than in Show and is cleared in OnDestroy.
        single = this;
    }
    /// <summary>
    /// 通过id
    /// </summary>
    /// <param name="_id"></param>
    private void setinfo(int _id) {
        // Reads the first base_equipSuit row with this id; if none is found, setinfoFunc destroys
        // the popup.
        Base_equipSuit data = Singleton.Instance.DBH.SelectFirstDB<Base_equipSuit>("base_equipSuit", "id=" + _id, string.Empty);
        setinfoFunc(data);
    }
    /// <summary>
    /// 直接数据
    /// </summary>
    /// <param name="data"></param>
    private void setinfo(Base_equipSuit data) {
        setinfoFunc(data);
    }
    /// <summary>
    /// 主要数据
    /// </summary>
    /// <param name="data"></param>
    private void setinfoFunc(Base_equipSuit data) {
        if (data == null) {
            Destroy(gameObject);
            return;
        }
        SoundManage.single.PlaySoundEF(SoundManage.NAME_EF_GETITEM);
        // The hero preview uses the first id of the suit's comma-separated eids, passing its
        // showType to all three setIco slots.
        Base_equip data_1 = Singleton.Instance.DBH.SelectFirstDB<Base_equip>("base_equip", "id=" + data.eids.Split(',')[0], string.Empty);
        hero.setIco(data_1.showType, data_1.showType, data_1.showType);

        //名称
        txt_name.text = data.name;
        //称号赏
        txt_title.text = Language.Get("TipEquipSuit.1", "<color=yellow>" + data.name + "</color>");
        //属性					
        txt_info.text = DataPort.equip.getEquipSuitProperty(data.id, 0);
    }
    /// <summary>
    /// 点击关闭按钮
    /// </summary>
    public void OnClickClose() {
        SoundManage.single.PlaySoundEF(SoundManage.NAME_EF_BACK);
        Destroy(gameObject);
    }
    /// <summary>
    /// 点击查看
    /// </summary>
    public void OnClickLook() {
        SoundManage.single.PlaySoundEF(SoundManage.NAME_EF_BACK);
        Destroy(gameObject);
        PanelEquipBag.ShowPanel(4);//4是套装分类
    }

    private static TipEquipSuit single=null;

    void OnDestroy() {
        single = null;
    }
    /// <summary>
    /// 显示，通过id
    /// </summary>
    /// <param name="_id"></param>
    public static void Show(int _id) {
        if (single) {//防止出现多个
            Destroy(single.gameObject);
            single = null;
        }

        GameObject g = Resources.Load<GameObject>("prefab/firstPanel/TipEquipSuit");
        if (g) {
            GameObject go = GameObject.Instantiate(g);
            // Passing false keeps the prefab's local layout under the canvas.
            go.gameObject.transform.SetParent(GameObject.Find("CanvasUI2").gameObject.transform, false);
            go.GetComponent<TipEquipSuit>().setinfo(_id);
        }
    }
    /// <summary>
    /// 显示，直接数据
    /// </summary>
    /// <param name="data"></param>
    public static void Show(Base_equipSuit data) {
        if (single) {//防止出现多个
            Destroy(single.gameObject);
            single = null;
        }

        GameObject g = Resources.Load<GameObject>("prefab/firstPanel/TipEquipSuit");
        if (g) {
            GameObject go = GameObject.Instantiate(g);
            go.gameObject.transform.SetParent(GameObject.Find("CanvasUI2").gameObject.transform, false);
            go.GetComponent<TipEquipSuit>().setinfo(data);
        }
    }
}
