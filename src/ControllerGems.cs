/*
 * Runs the charge-package store. Awake renames the object to "buyGems" and loads every base_charge
 * row with showPos 0. Start creates a GemsCell per row whose click calls OnClick with that row.
 * OnClick keeps the row in curBc and starts the SDK purchase. buyBack and onItemBuy then read
 * curBc to decide what to claim and show. After a money or goldEquip purchase the store closes
 * itself; other packages leave it open.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;
using UI;
using LitJson;
using System;

public class ControllerGems : MonoBehaviour
{
    public GameObject cell;
    public GameObject addParent;

    public GameObject txt1;
	/// <summary>
	/// Package of the purchase in progress. It is set by OnClick and read in buyBack and onItemBuy,
	/// so a later click replaces it before an earlier reply arrives.
	/// </summary>
	private Base_charge curBc;
    void Awake()
    {
        gameObject.name = "buyGems";
        // Replaces the empty list from the bc field initializer, which runs before Awake.
        bc = Singleton.Instance.DBH.SelectDB<Base_charge>("base_charge", "showPos = 0", string.Empty);
    }
    private List<Base_charge> bc = new List<Base_charge>();
    void Start()
    {
        txt1.GetComponent<Text>().text = Language.Get("buySpar.1");
        int length = bc.Count;

        GameObject ob;
        for (int i = 0; i < length; i++)
        {
            ob = UnityEngine.Object.Instantiate(cell) as GameObject;

            ob.GetComponent<GemsCell>().BaseCharge = bc[i];
            // Each cell gets a delegate that forwards whichever row it is given to OnClick.
            ob.GetComponent<GemsCell>().func = delegate(Base_charge _bc)
           {
               OnClick(_bc);
           };
            ob.transform.SetParent(addParent.transform, false);
        }
        ob = null;
    }


    void OnClick(Base_charge bc = null)
    {
        if (SoundManage.single)
            SoundManage.single.PlaySoundEF(SoundManage.NAME_EF_GETITEM);

		curBc = bc;
		Debuger.Log(bc.fpid);
		JsonData userInfo = new JsonData();
		userInfo["uid"] = DataPort.user.data.uid;
		userInfo["zoneid"] = UserVO.zoneid;
		userInfo["channelid"] = UserVO.channelid;
		userInfo["time"] = GameVO.TIME_SERVER_TIMESTAMP;
		userInfo["version"] = Application.version;
		// Same token scheme as ActionCell.buyActionGems: an MD5 of the zoneid, channelid, uid and
		// time pairs followed by version and paysecret.
		userInfo["token"] = Func.StrToMD5("zoneid="+userInfo["zoneid"]+"&channelid="+userInfo["channelid"]+"&uid="+userInfo["uid"]+"&time="+userInfo["time"]+userInfo["version"]+GameVO.paysecret);
        VelvaRaSDK.Instance.Purchase(curBc.fpid.ToString(),userInfo.ToJson(), buyBack);
    }

    private void buyBack(string msg)
    {
		// For goldEquip packages, DataPort.equip checks firtPrize before the result is requested.
		if(curBc.picid == "goldEquip")
		{
			DataPort.equip.checkBuyHaveEquipSuit(curBc.firtPrize);
		}
        JsonData jd = new JsonData();
        SocketController.api("ItemBuy.getSpar", jd, onItemBuy, true);
    }
	void LoadedProducts( string msg )
	{
        Debuger.Log(msg);
        TipPanel.showTip(msg);
	}

	void LoadedProductsFailed( string msg )
	{
        Debuger.Log(msg);
        TipPanel.showTip(msg);
	}
    
    private void onItemBuy(JsonData obj)
    {
        if (obj != null && (int)obj["ok"] == 1)
        {
            if (curBc.picid == "money")
            {
                // firtPrize is a comma-separated list of key:value pairs, and each value goes into
                // moneyArr in order. For example, "a:100,b:20,c:5" gives {100,20,5}. moneyArr has
                // three slots, so at most three pairs fit.
                string[] arr = curBc.firtPrize.Split(new char[] { ',' });
                int len = arr.Length;
                string[] arrStr;
                int[] moneyArr = new int[3];
                for (int i =0; i < len; i++)
                {
                    arrStr = arr[i].Split(new char[] { ':' });
                    moneyArr[i] = int.Parse(arrStr[1]);
                }
                PanelGetPrize.ShowGetPrize(Language.Get("ControllerGems.1"), "icon/cost/money", moneyArr);
                Destroy(gameObject);
            }
            else if (curBc.picid == "goldEquip")
            {
				// The prize panel gets showEquipSuit as a callback in place of amounts.
				PanelGetPrize.ShowGetPrize(Language.Get("ControllerGems.2"), "icon/cost/goldEquip",null,showEquipSuit);
                Destroy(gameObject);
            }
            else
            {
				// Other packages show the num from the reply and keep the store open.
				PanelGetPrize.ShowGetPrize(Language.Get("ControllerGems.3"), "icon/cost/spar6", (int)obj["num"]);
            }
        }
    }
	void showEquipSuit(){
		// The suit tip appears only when a non-zero activation id has been set.
		if(TipEquipSuit.activationId != 0){
			TipEquipSuit.Show(TipEquipSuit.activationId);
		}
	}
    public void CloseUI()
    {
        if (SoundManage.single)
            SoundManage.single.PlaySoundEF(SoundManage.NAME_EF_BACK);
        Destroy(gameObject);

        Resources.UnloadUnusedAssets();
    }
    void OnDestroy()
    {
        if (SystemOpen.currOpen == gameObject)
        {
            SystemOpen.currOpen = null;
            SystemOpen.isOpenType = SystemOpen.TYPE_NORMAL;
        }
    }
}
