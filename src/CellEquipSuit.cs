/*
 * Shows one three-piece equipment suit: its property text, the title with an owned count, and an
 * icon, quality frame and stars for each of three slots. init splits the suit's comma-separated
 * eids. upDataUI then counts how many listed pieces the user owns and how many the pet fetched
 * with ID 1001 wears, and greys the icons of slots with no owned piece. These two counts set the
 * title colour and decide whether OnClickPutOn sends "Equip.putOnSuit". upDataUI resets all
 * counters and flags first, so it can be run again.
 */
using System;
using System.Collections.Generic;
using LitJson;
using UnityEngine;
using UnityEngine.UI;

public class CellEquipSuit : MonoBehaviour
{
    [SerializeField]
    private Text txt_title;
    [SerializeField]
    private Text txt_base;
    [SerializeField]
    private ICO_LOAD ico_wq;
    [SerializeField]
    private ICO_LOAD ico_dun;
    [SerializeField]
    private ICO_LOAD ico_yf;
    [SerializeField]
    private ICO_LOAD ico_wq_jy;
    [SerializeField]
    private ICO_LOAD ico_dun_jy;
    [SerializeField]
    private ICO_LOAD ico_yf_jy;
    [SerializeField]
    private Star5Comp star_wq;
    [SerializeField]
    private Star5Comp star_dun;
    [SerializeField]
    private Star5Comp star_yf;

    [SerializeField]
    private GameObject btn_buy;

    [SerializeField]
    private GameObject tip_comp;
    /// <summary>
    /// isHasWQ is set by TYPE_SHIELD pieces and isHasDun by TYPE_WEAPON pieces. This is the same
    /// slot mapping used below when the icons are loaded.
    /// </summary>
    private bool isHasWQ = false;
    private bool isHasDun = false;
    private bool isHasYF = false;

    /// <summary>
    /// Number of suit pieces the pet currently wears; 3 means the whole suit is on.
    /// </summary>
    private int putOnCount = 0;

    /// <summary>
    /// Number of distinct suit pieces the user owns, out of 3.
    /// </summary>
    private int iHasCount = 0;

    private Base_equipSuit data;
    private string[] strs;

    private void Awake()
    {
        btn_buy.SetActive(false);
        tip_comp.SetActive(false);
    }

    public void init(Base_equipSuit _data)
    {
        data = _data;
        // eids is a comma-separated list of base equipment ids, and each entry is looked up on its
        // own below.
        strs = data.eids.Split(new char[] { ',' });

		txt_base.text = DataPort.equip.getEquipSuitProperty(data.id, 1);



        upDataUI();

    }

    private void upDataUI()
    {
        iHasCount = 0;
        putOnCount = 0;
        isHasWQ = false;
        isHasDun = false;
        isHasYF = false;

        Base_equip baseEquip;
        List<User_equip> list = DataPort.equip.GetAllUserEquip();

        // Collects the base ids (e_id) of the owned items whose user id is in the pet's equip
        // list, so they can be matched against the suit's eids.
        List<int> listPutOn = new List<int>();
        User_pet pet = DataPort.pet.GetUserPetBuyPID(1001);
        for (int j = 0; j < list.Count; j++)
        {
            for (int k = 0; k < pet.equip.Length; k++)
            {
                if (list[j].id.ToString() == pet.equip[k])
                {
                    listPutOn.Add(list[j].e_id);
                }
            }

        }

        for (int i = 0; i < strs.Length; i++)
        {

            // Each matching entry in listPutOn adds one, so two worn items with the same base id
            // count twice.
            for (int j = 0; j < listPutOn.Count; j++)
            {
                if (listPutOn[j].ToString() == strs[i])
                {
                    putOnCount++;
                }
            }

            int equipId;
            // TryParse leaves 0 when the text cannot be parsed, and that 0 then goes into the
            // query as id=0.
            int.TryParse(strs[i], out equipId);
            baseEquip = Singleton.Instance.DBH.SelectFirstDB<Base_equip>("base_equip", "id=" + equipId, string.Empty);

            for (int j = 0; j < list.Count; j++)
            {
                // One increment per piece: the loop stops at the first owned copy, so duplicates
                // of one piece are counted once.
                if (list[j].e_id == baseEquip.id)
                {
                    iHasCount++;
                    if (baseEquip.type == Base_equip.TYPE_SHIELD)
                    {
                        isHasWQ = true;
                    }
                    else if (baseEquip.type == Base_equip.TYPE_WEAPON)
                    {
                        isHasDun = true;
                    }
                    else if (baseEquip.type == Base_equip.TYPE_CLOTHES)
                    {
                        isHasYF = true;
                    }
                    break;
                }
            }
            // Icons are loaded for every listed piece, whether owned or not; slots with no owned
            // piece are greyed afterwards.
            if (baseEquip.type == Base_equip.TYPE_SHIELD)
            {
                ico_wq.loadTexture("icon/equip/" + baseEquip.urlPic);
                ico_wq_jy.loadTexture("icon/equip/quality" + baseEquip.quality);
                star_wq.setNum(baseEquip.quality, baseEquip.star * 2, 5);
            }
            else if (baseEquip.type == Base_equip.TYPE_WEAPON)
            {
                ico_dun.loadTexture("icon/equip/" + baseEquip.urlPic);
                ico_dun_jy.loadTexture("icon/equip/quality" + baseEquip.quality);
                star_dun.setNum(baseEquip.quality, baseEquip.star * 2, 5);
            }
            else if (baseEquip.type == Base_equip.TYPE_CLOTHES)
            {
                ico_yf.loadTexture("icon/equip/" + baseEquip.urlPic);
                ico_yf_jy.loadTexture("icon/equip/quality" + baseEquip.quality);
                star_yf.setNum(baseEquip.quality, baseEquip.star * 2, 5);
            }

        }

        // A slot with no owned piece keeps its icon but gets the grey material.
        if (!isHasWQ)
        {
            ico_wq.setMaterial(Resources.Load<Material>("GreyMaterial"));
        }
        if (!isHasDun)
        {
            ico_dun.setMaterial(Resources.Load<Material>("GreyMaterial"));
        }
        if (!isHasYF)
        {
            ico_yf.setMaterial(Resources.Load<Material>("GreyMaterial"));
        }

        // The tip marks a fully worn suit, so two worn pieces leave it hidden.
        tip_comp.SetActive((putOnCount == 3));

        // The title shows owned/3, with the count red below 3 and green at 3. For example, 2 owned
        // gives name(<color=red>2</color>/3).
        string str = "<color=red>" + iHasCount + "</color>";
        if (iHasCount == 3)
        {
            str = "<color=green>" + iHasCount + "</color>";
        }

        txt_title.text = data.name + "(" + str + "/3)";
    }

    public void OnClickPutOn()
    {
        // The request is refused when the suit is already fully worn or any piece is missing.
        if (putOnCount == 3 || iHasCount < 3)
        {
            SoundManage.single.PlaySoundEF( SoundManage.NAME_EF_FAILURE );
            return;
        }

        SoundManage.single.PlaySoundEF( SoundManage.NAME_EF_CLICK );
        JsonData data = new JsonData();
        // this.data is needed because the local JsonData named data hides the field.
        data["eSuitID"] = this.data.id;
        SocketController.api("Equip.putOnSuit", data, CallBack);
    }

    private void CallBack(JsonData p)
    {
        if (p == null)
            return;

        SoundManage.single.PlaySoundEF( SoundManage.NAME_EF_GETITEM );

    }

    private void OnDestroy()
    {
        data = null;
        strs = null;
    }

}
