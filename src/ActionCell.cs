/*
 * Shows one purchasable action entry in a list and carries out its purchase. Assigning BaseCostGet
 * runs setPro, which picks one of three layouts from isVideo: a video-ad button (1), a priced
 * charge package with a cooldown countdown (2), or a purchase paid in spar (any other value). A
 * spar purchase sends the record id over the socket in buyAction. A charge package goes through
 * the SDK Purchase call, then ItemBuy.getSpar in buyBack. Both paths end in onItemBuy, which shows
 * the prize panel. The per-second timer handler added for isVideo 2 is removed in OnDestroy, using
 * bc as the sign that it was added.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using SimpleSQL;
using LitJson;
using UI;

public class ActionCell : MonoBehaviour
{
    /// <summary>
    /// Record shown by this cell. Assign it through the BaseCostGet property so the view is
    /// rebuilt.
    /// </summary>
    public Base_cost_get baseCostGet;
    public Image itemPic;
    public Text titleName;
    public Text timeCD;

    public Text txtBtnBuyValue;
    public Text txtActionNum;
    public Text txtBuyValueRMB;
    public Button btnVideo;
    public GameObject buyOBj;
    public GameObject buyOBjGems;

    public Image bestImg;
    public Image hotImg;
    /// <summary>
    /// Loaded only in the isVideo 2 branch. Its price is shown, and its fpid is used by
    /// buyActionGems.
    /// </summary>
    private Base_charge bc;
    void Start()
    {
        timeCD.text = string.Empty;
    }


    public Base_cost_get BaseCostGet
    {
        get
        {
            return baseCostGet;
        }
        set
        {
            baseCostGet = value;
            // Every assignment reruns setPro for the new record.
            setPro();
        }
    }
    private void setPro()
    {
        timeCD.text = string.Empty;
        titleName.text = baseCostGet.name;

        // isVideo 1 shows only the video button. A GetActionButton is added to it, and a click
        // calls that component's ShowAd.
        if (baseCostGet.isVideo == 1)
        {
            buyOBj.gameObject.SetActive(false);
            buyOBjGems.gameObject.SetActive(false);
            btnVideo.gameObject.SetActive(true);

            GetActionButton getCoin = btnVideo.gameObject.AddComponent<GetActionButton>();
            Button mbtn = btnVideo.gameObject.GetComponent<Button>();
            mbtn.onClick.AddListener(() =>
            {
                getCoin.ShowAd();
            });

            // StartInit receives this cell so the added component can refer back to it.
            btnVideo.gameObject.GetComponent<GetActionButton>().StartInit(this);
        }
        else if (baseCostGet.isVideo == 2)
        {
            buyOBj.gameObject.SetActive(false);
            buyOBjGems.gameObject.SetActive(true);
            btnVideo.gameObject.SetActive(false);
            // Subscribes to the global per-second tick so changeActiveTime can refresh the
            // countdown. The matching removal is in OnDestroy.
            TimerGlobal.single.onTimerSecond += changeActiveTime;
            Debuger.Log(DataPort.user.data.actionDay+","+TimerGlobal.SEVER_TIME);
            // An actionDay later than server time means the package is still on cooldown, so its
            // button is made non-interactive.
            if ( DataPort.user.data.actionDay > TimerGlobal.SEVER_TIME)
            {
                buyOBjGems.GetComponent<Button>().interactable = false;
            }
            // Loads the base_charge row whose id equals chargeId.
            bc = Singleton.Instance.DBH.SelectFirstDB<Base_charge>("base_charge", "id = " + baseCostGet.chargeId, string.Empty);
            txtBuyValueRMB.text = bc.price.ToString();
        }
        else
        {
            buyOBj.gameObject.SetActive(true);
            btnVideo.gameObject.SetActive(false);
            buyOBjGems.gameObject.SetActive(false);
            txtBtnBuyValue.text = baseCostGet.cost + string.Empty;
            timeCD.text = baseCostGet.info;
        }
		// A get value of "0" shows no count. Any other value is shown as text.
		txtActionNum.text = baseCostGet.get.Equals("0")?string.Empty : baseCostGet.get+string.Empty;
		itemPic.sprite = Func.getResourcesImage("icon/cost/"+baseCostGet.urlPic);


        // Both badges are hidden first: status 1 shows best, status 2 shows hot, and any other
        // status shows neither.
        bestImg.gameObject.SetActive(false);
        hotImg.gameObject.SetActive(false);
        if (baseCostGet.status == 1)
        {
            bestImg.gameObject.SetActive(true);
        }
        if (baseCostGet.status == 2)
        {
            hotImg.gameObject.SetActive(true);
        }
    }
    private int sec;
    /// <summary>
    /// Runs every second. sec is the gap between actionDay and server time, e.g. 3725 when
    /// actionDay is 3725 seconds ahead, formatted by Func.dateFormat. Once the cooldown ends, the
    /// text is no longer updated.
    /// </summary>
    private void changeActiveTime(UnityEngine.Object obj = null)
    {
        if (DataPort.user.data.actionDay > TimerGlobal.SEVER_TIME)
        {
            sec = (int)(DataPort.user.data.actionDay - TimerGlobal.SEVER_TIME);
            timeCD.text = string.Empty + Func.dateFormat("xx:xx:xx", sec);
        }
    }

    public void buyAction()
    {
        if (SoundManage.single)
            SoundManage.single.PlaySoundEF(SoundManage.NAME_EF_GETITEM);
        
        // With less spar than cost, the BuyGems screen opens under CanvasUI2/container and no
        // request is sent.
        if (DataPort.user.data.spar < baseCostGet.cost)
        {
            SystemOpen.SelectType(SystemOpen.SystemType.BuyGems, GameObject.Find("CanvasUI2").transform.FindChild("container").gameObject);
            return;
        }
        JsonData jd = new JsonData();
        jd["id"] = baseCostGet.id;
        // Only the record id is sent. The reply goes to onItemBuy.
        SocketController.api("ItemBuy.buyAction", jd, onItemBuy);
    }
    public void buyActionGems()
    {
        if (SoundManage.single)
            SoundManage.single.PlaySoundEF(SoundManage.NAME_EF_GETITEM);

		JsonData userInfo = new JsonData();
		userInfo["uid"] = DataPort.user.data.uid;
		userInfo["zoneid"] = UserVO.zoneid;
		userInfo["channelid"] = UserVO.channelid;
		userInfo["time"] = GameVO.TIME_SERVER_TIMESTAMP;
		userInfo["version"] = Application.version;
		// The token is an MD5 of the zoneid, channelid, uid and time pairs joined with &, followed
		// directly by version and GameVO.paysecret with no separator.
		userInfo["token"] = Func.StrToMD5("zoneid="+userInfo["zoneid"]+"&channelid="+userInfo["channelid"]+"&uid="+userInfo["uid"]+"&time="+userInfo["time"]+userInfo["version"]+GameVO.paysecret);
		VelvaRaSDK.Instance.Purchase(bc.fpid+"",userInfo.ToJson(), buyBack);
    }

    /// <summary>
    /// msg is not read. The result is fetched from the server through ItemBuy.getSpar instead.
    /// </summary>
    private void buyBack(string msg)
    {
        
        JsonData jd = new JsonData();
        SocketController.api("ItemBuy.getSpar", jd, onItemBuy);
    }
    private void onItemBuy(JsonData obj)
    {
        // Only a reply with ok equal to 1 counts as success. A null reply shows nothing.
        if (obj != null && (int)obj["ok"] == 1)
        {

            // A charge package shows a fixed text and disables its button. Other types show the
            // num amount from the reply.
            if (baseCostGet.isVideo == 2)
            {
                PanelGetPrize.ShowGetPrize(Language.Get("GetActionButton.1"), "icon/cost/" + baseCostGet.urlPic, Language.Get("ActionCell.1"));
                buyOBjGems.GetComponent<Button>().interactable = false;
            }
            else
                PanelGetPrize.ShowGetPrize(Language.Get("GetActionButton.1"), "icon/cost/" + baseCostGet.urlPic, (int)obj["num"]);
        }
    }
    public void watchVideo()
    {
	}
	void OnDestroy()
	{
		if (btnVideo)
		{
			Button mbtn = btnVideo.gameObject.GetComponent<Button>();
			mbtn.onClick.RemoveAllListeners();
		}
        // bc is set only in the isVideo 2 branch, the same branch that subscribed
        // changeActiveTime, so it decides whether to unsubscribe.
        if (bc != null)
        {
            TimerGlobal.single.onTimerSecond -= changeActiveTime;
        }
		itemPic.sprite = null;
	}
}
