/*
 * Shows one equipped item's stats, name, icon and quality frame, with actions to switch to the bag
 * at that item's type or to take the item off through the server. ShowPanel keeps a single
 * instance under CanvasUI2 through the static single field. Each closing path destroys the object
 * and clears both baseData and single.
 */
using UnityEngine;
using LitJson;
using UnityEngine.UI;

public class PanelEquipProperty : MonoBehaviour
{
    [SerializeField]
    Text txt_Info;          
    [SerializeField]
    Text txt_nameEquip;     
    [SerializeField]
    ICO_LOAD icoLoad;   
    [SerializeField]
    ICO_LOAD icoLoad_jy;

    User_equip baseData;    

    static PanelEquipProperty single;

    public GameObject txt1;

    void Awake()
    {
        txt_Info.text = string.Empty;
        single = this;
    }

    void Start()
    {
        txt1.GetComponent<Text>().text = Language.Get("PanelEquipProperty.1");
    }
    /// <summary>
    /// baseData must not be null. The stat text comes from DataPort.equip by the item's id, and the
    /// frame path uses the quality number, so quality 2 loads icon/equip/quality2.
    /// </summary>
    public void showInfo(User_equip _baseData)
    {
        baseData = _baseData;
        txt_Info.text = DataPort.equip.getEquipProperty(baseData.id);
        txt_nameEquip.text = baseData.BaseEquip.name;
        icoLoad.loadTexture("icon/equip/" + baseData.BaseEquip.urlPic);
        icoLoad_jy.loadTexture("icon/equip/quality"+ baseData.BaseEquip.quality);
    }
    public void OnClickChange()
    {
        //切换装备，类型
        PanelEquipBag.ShowPanel(baseData.BaseEquip.type);
        Destroy(this.gameObject);
        baseData = null; 
        single = null;
    }
    public void OnClickTakeOff()
    {
        JsonData data = new JsonData();
        // The server identifies the item by its user equipment id under the key uEid.
        data["uEid"] = baseData.id;
        SocketController.api("Equip.takeOff", data, CallBack);
    }

    void CallBack(JsonData p)
    {
        // A null response leaves the panel open.
        if(p==null)
        {
            return;
        }
        SoundManage.single.PlaySoundEF(SoundManage.NAME_EF_FAILURE);
        Destroy(this.gameObject);
        baseData = null;
        single = null;
    }
    public void OnClickClose()
    {
        SoundManage.single.PlaySoundEF(SoundManage.NAME_EF_BACK);
        Destroy(this.gameObject);
        baseData = null;
        single = null;
    }

    public static void ShowPanel(User_equip _baseData)
    {
        if (single)
        {
            // The old panel's GameObject is destroyed along with its component.
            Destroy(single.gameObject);
            single = null;
        }

        GameObject prefab = Resources.Load<GameObject>("prefab/firstPanel/PanelEquipProperty");
        if (prefab)
        {
            GameObject obj = Instantiate(prefab);
            obj.gameObject.transform.SetParent(GameObject.Find("CanvasUI2").gameObject.transform, false);
            obj.GetComponent<PanelEquipProperty>().showInfo(_baseData);
        }
    }
}
