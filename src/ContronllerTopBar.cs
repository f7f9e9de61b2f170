/*
 * Keeps the top bar's gold, gem and action counters in step with the user's data, and shows a
 * countdown to the next action point until the count reaches 10. Awake subscribes to user changes
 * and to a per-second timer, and decides whether the gold tip may show. Start pushes the current
 * user data once and applies that tip flag. changeUserMoney caches the action count, which
 * changeActiveTime reads on every tick. The three buy handlers play a click and open a purchase
 * window inside the "container" object under "CanvasUI2", and OnDestroy removes both
 * subscriptions.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Advertisements;
using LitJson;

public class ContronllerTopBar : MonoBehaviour {

	public Text txtGold;
	public Text txtGems;
    public Text txtAction;
    public Text txtActionNum;
    public GameObject goldTip;
    public bool isShowGoldTip = true;

    /// <summary>
    /// Action count cached by changeUserMoney so the per-second handler can decide between "Max"
    /// and the countdown; it holds 0 until the first changeUserMoney call.
    /// </summary>
    private int action;

	void Awake () {
		DataPort.user.onValueChanged += 	changeUserMoney;
		TimerGlobal.single.onTimerSecond += 	changeActiveTime;

        // Reads entry 0 of the ad queue, so the queue must not be empty; a positive difference
        // means the gold time is still after the server time.
        long num = DataPort.ads.queueNotSort[0].goldCurrTime - TimerGlobal.SEVER_TIME;
        // The tip shows only when that time has passed, the gold amount is above zero and the ad
        // zone reports ready; any one failing hides it.
        if(num > 0 || DataPort.ads.queueNotSort[0].goldNum <= 0f  || !Advertisement.IsReady(GetCoinsButton.zoneID))
        {
            isShowGoldTip = false;
        }else
        {
            isShowGoldTip = true;
        }
	}

    private void changeActiveTime(Object obj = null)
    {
        // At 10 or more actions the countdown is replaced by "Max" and the count label is
        // refreshed on each tick.
        if(action >= 10)
        {
            txtActionNum.text = string.Empty + Func.NumAddUint(action);
            txtAction.text = "Max";
            return;
        }

        if (action < 10)
        {
            long curretNum = TimerGlobal.SEVER_TIME;
            long remainNum = DataPort.user.data.actionTime;

            // Seconds left until the stored action time, for example 1000 - 940 = 60; a time
            // already passed gives a negative span, which is clamped to 0 before formatting.
            int activeTime = (int)(remainNum - curretNum);
            if (activeTime < 0)
            {
                activeTime = 0;
            }
            txtAction.text = string.Empty + Func.dateFormat("xx:xx", activeTime);
        } else if (txtAction.text != "1")
        {
            txtAction.text = action + string.Empty;
        }
    }
	/// <summary>
	/// Called with the user object on every change and once from Start; below 10 actions it leaves
	/// txtAction to the per-second countdown.
	/// </summary>
	private void changeUserMoney(User obj){
		
		txtGold.text = string.Empty+Func.NumAddUint(obj.gold);
		txtGems.text = string.Empty+Func.NumAddUint(obj.spar);
        action = obj.action;
        txtActionNum.text = string.Empty + Func.NumAddUint(action);
        if (action >= 10)
        {
            txtAction.text = "Max";
        }


    }
	void Start(){

		changeUserMoney (DataPort.user.data);
        // Applied here from the flag Awake computed, so the inspector value of isShowGoldTip is
        // overwritten before use.
        goldTip.SetActive(isShowGoldTip);
		
	}

	//购买金币
	public void OnBuyGold(GameObject objParent){
		// The gold button also reports its teaching step as done before the purchase window opens.
		TeachManager.finshMission (TeachManager.BtnAddGold, false);
        if (SoundManage.single)
        {
            SoundManage.single.PlaySoundEF(SoundManage.NAME_EF_CLICK);

        }
        SystemOpen.SelectType(SystemOpen.SystemType.BuyGold, GameObject.Find("CanvasUI2").transform.FindChild("container").gameObject);
    }

	//购买宝石
	public void OnBuyGems(GameObject objParent){
        if (SoundManage.single)
        {
            SoundManage.single.PlaySoundEF(SoundManage.NAME_EF_CLICK);

        }
        SystemOpen.SelectType (SystemOpen.SystemType.BuyGems,GameObject.Find("CanvasUI2").transform.FindChild ("container").gameObject);
	}

	//购买体力
	public void OnBuyAction(GameObject objParent){
        if (SoundManage.single)
        {
            SoundManage.single.PlaySoundEF(SoundManage.NAME_EF_CLICK);

        }
        SystemOpen.SelectType (SystemOpen.SystemType.BuyAction,GameObject.Find("CanvasUI2").transform.FindChild ("container").gameObject);
    }

    void OnDestroy()
    {
        // Unsubscribing stops DataPort and the timer from calling handlers on this destroyed bar.
        DataPort.user.onValueChanged -= changeUserMoney;
        TimerGlobal.single.onTimerSecond -= changeActiveTime;
    }
}
