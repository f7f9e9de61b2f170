/*
 * Shows one item that can be bought, taken from a Vo_ItemBuyBar, and handles its buy button. init
 * loads the icon and texts, then setBtn shows either the bought state or the buy button with its
 * currency type and price. When the user cannot afford the item, the "btn_Enabled" overlay is
 * shown on the button. OnClickBuy repeats the level, bought and money checks, opens the gold or
 * gems purchase screen on a shortfall, and otherwise sends "ItemBuy.buy". moneyType 1 is checked
 * against gold and 2 against spar; any other type skips the money check.
 */
using System;
using LitJson;
using UnityEngine;
using UnityEngine.UI;

public class ITEM_BUY_BAR : MonoBehaviour
{
    [SerializeField]
    private ICO_LOAD loadIco;
    [SerializeField]
    private Text txt_name;
    [SerializeField]
    private Image img_new;
    [SerializeField]
    private Button btn_buy = null;
    [SerializeField]
    private Button btn_buyEnd = null;
    [SerializeField]
    private Text txt_info;
    [HideInInspector]
    public Vo_ItemBuyBar vo = null;
    private ItemSprite itemParent = null;

    private void Awake()
    {
        btn_buyEnd.gameObject.SetActive(false);
    }

    public void init(Vo_ItemBuyBar _vo, ItemSprite _skillParent = null)
    {
        vo = _vo;
        itemParent = _skillParent;

        loadIco.loadTexture(Func.getResourcesImage("icon/sparBuy/" + vo.urlPic));

        txt_name.text = vo.name;
        txt_info.text = vo.info;
        img_new.gameObject.SetActive(false);

        setBtn(vo);
    }

    private void setBtn( Vo_ItemBuyBar _vo )
    {
        if ( _vo.isBuy ) {
            btn_buy.gameObject.SetActive( false );
            btn_buyEnd.gameObject.SetActive( true );
        }
        else {
            btn_buyEnd.gameObject.SetActive( false );
            btn_buy.gameObject.SetActive( true );

            // The child paths "Comp_Money/Gold_Spar", "Comp_Money/txt_money" and "btn_Enabled"
            // must exist under btn_buy. The overlay is hidden first and shown only on a shortfall.
            btn_buy.transform.Find("Comp_Money/Gold_Spar").GetComponent<Gold_Spar>().setType(_vo.moneyType);

            GameObject bt = btn_buy.transform.Find("btn_Enabled").gameObject;
            Text txt_gold = btn_buy.transform.Find("Comp_Money/txt_money").GetComponent<Text>();
            bt.gameObject.SetActive(false);
            txt_gold.text = _vo.moneyLvUp + string.Empty;

            // With moneyType 1, a price of 500 and 300 gold, the overlay is shown. With exactly
            // 500 gold it stays hidden, because the test is strictly greater than.
            if (_vo.moneyType == 1)
            {
                if ( _vo.moneyLvUp > DataPort.user.data.gold )
                {
                    bt.gameObject.SetActive(true);
                }
            }
            else if (_vo.moneyType == 2)
            {
                if ( _vo.moneyLvUp > DataPort.user.data.spar )
                {
                    bt.gameObject.SetActive(true);
                }
            }
        }
    }

    public void OnClickBuy()
    {
        // openLV is compared with the role level from DataPort.pet. A locked or already bought
        // item only plays the failure sound.
        if ( vo.openLV > DataPort.pet.GetRoleLv() || vo.isBuy ) {
            // Every sound call first checks SoundManage.single, so buying still works without a
            // sound manager.
            if (SoundManage.single)
            {
                SoundManage.single.PlaySoundEF( SoundManage.NAME_EF_FAILURE );
            }
            return;
        }

        if (vo.moneyType == 1)
        {
            if (DataPort.user.data.gold < vo.moneyLvUp)
            {
                Debuger.Log("没有足够的金币");
                if (SoundManage.single)
                {
                    SoundManage.single.PlaySoundEF(SoundManage.NAME_EF_FAILURE);
                }
                // On a gold shortfall, the gold purchase screen opens under the "container" child
                // of the CanvasUI2 object, so both must exist in the scene.
                SystemOpen.SelectType(SystemOpen.SystemType.BuyGold, GameObject.Find("CanvasUI2").transform.FindChild("container").gameObject);
                return;
            }
        }
        else if (vo.moneyType == 2)
        {
            if (DataPort.user.data.spar < vo.moneyLvUp)
            {
                Debuger.Log("没有足够的钻石");
                if (SoundManage.single)
                {
                    SoundManage.single.PlaySoundEF(SoundManage.NAME_EF_FAILURE);
                }
                SystemOpen.SelectType(SystemOpen.SystemType.BuyGems, GameObject.Find("CanvasUI2").transform.FindChild("container").gameObject);
                return;
            }

        }

        if (SoundManage.single)
        {
            SoundManage.single.PlaySoundEF(SoundManage.NAME_EF_CLICK);
        }
        JsonData data = new JsonData();
        data["itemid"] = vo.id;
        // vo.isBuy is not changed here; the row's buttons change only if init is called again.
        SocketController.api("ItemBuy.buy", data, cbLvUp);
    }

    private void cbLvUp(JsonData p)
    {
        if (p == null)
            return;

        if (SoundManage.single)
        {
            SoundManage.single.PlaySoundEF(SoundManage.NAME_EF_GETITEM);
        }
        if (PanelPro.single)
        {
            // After a non-null reply, the refresh is requested with a null argument.
            PanelPro.single.onUpDataPanelEvent(null);
        }
    }
}
