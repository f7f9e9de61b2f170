/*
 * One equipped item: setPro looks up the user's equipment by id, writes its property text, then
 * uses the base_equip row for its icon and quality frame. openEquip shows the detail panel for
 * that equipment.
 */
using UnityEngine;
using UnityEngine.UI;

//英雄用户装备Cell
public class UserEquipCell : MonoBehaviour
{
    public Image imageEquip;
    public Image qualityEquip;
    public Text txtProperty;

    private Base_equip baseEquip;
    private User_equip userEquip;


    // Use this for initialization
    void Start()
    {

    }

    public void setPro(int id, int index)
    {
        userEquip = DataPort.equip.GetUserEquip(id);
        txtProperty.text = DataPort.equip.getEquipProperty(id, string.Empty);
        baseEquip = Singleton.Instance.DBH.SelectFirstDB<Base_equip>("base_equip", "id=" + userEquip.e_id);
        imageEquip.sprite = Func.getResourcesImage("icon/equip/" + baseEquip.urlPic);
        qualityEquip.sprite = Func.getResourcesImage("icon/equip/quality" + baseEquip.quality);
    }

    /// <summary>
    /// Depends on setPro having run first, because userEquip is only set there.
    /// </summary>
    public void openEquip()
    {
        PanelEquipProperty.ShowPanel(userEquip);
    }
}
