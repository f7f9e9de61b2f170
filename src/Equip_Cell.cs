/*
 * Fills one equipment cell from a PanelGetEquip_VO in one of four ways. With no VO it shows a
 * default slot icon. With isUser and no owned item it shows a placeholder. With isUser it shows
 * the player's current item and infoUser. Otherwise it shows the offered base item and infoNew. VO
 * returns whatever init last stored.
 */
using UnityEngine;
using UnityEngine.UI;

public class Equip_Cell : MonoBehaviour
{
    //VO
    PanelGetEquip_VO vo;
    [SerializeField]
    Star5Comp star5Comp;
    [SerializeField]
    ICO_LOAD icoLoad;
    [SerializeField]
    ICO_LOAD icoLoad_jy;
    [SerializeField]
    Text txt_name;
    [SerializeField]
    Text txt_info;
    /// <param name="eType">1-3 默认装备icon</param>
    public void init(PanelGetEquip_VO _vo,bool isUser,int eType =1)
    {
        this.vo = _vo;
        if (vo == null)   //显示默认图标
        {
            Debuger.Log("显示默认图标" + eType);
            icoLoad.loadTexture(Func.getResourcesImage("icon/equip/base" + eType));
            txt_info.gameObject.SetActive(false);
            txt_name.gameObject.SetActive(false);
            star5Comp.gameObject.SetActive(false);
        }
        else
        {
            if(isUser)
            {
                // The placeholder uses the base equipment's type as its icon number. The early
                // return skips the icon activation at the end and leaves txt_name as it was.
                if (vo.voUserEquip==null)
                {
                    icoLoad.loadTexture(Func.getResourcesImage("icon/equip/base" + vo.voBaseEquip.type));
                    txt_info.gameObject.SetActive(false);
                    star5Comp.gameObject.SetActive(false);
                    return;
                }
                icoLoad.loadTexture(Func.getResourcesImage("icon/equip/" + vo.voUserEquip.urlPic));
                icoLoad_jy.loadTexture(Func.getResourcesImage("icon/equip/quality" + vo.voUserEquip.quality));
                txt_info.text = vo.infoUser;
                print("txt_info.text" + txt_info.text);
                // The star value is doubled, as in EquipBox.
                star5Comp.setNum(vo.voUserEquip.quality, vo.voUserEquip.star * 2,5);
                txt_name.text = vo.voUserEquip.name;
            }
            else
            {
                icoLoad.loadTexture(Func.getResourcesImage("icon/equip/" + vo.voBaseEquip.urlPic));
                icoLoad_jy.loadTexture(Func.getResourcesImage("icon/equip/quality" + vo.voBaseEquip.quality));
                txt_info.text = vo.infoNew;
                star5Comp.setNum(vo.voBaseEquip.quality, vo.voBaseEquip.star * 2, 5);
                txt_name.text = vo.voBaseEquip.name;
            }
            // Reached only by the two filled branches.
            icoLoad.gameObject.SetActive(true);
        }


    }
    public PanelGetEquip_VO VO
    {
        get
        {
            return vo;
        }
    }
}
