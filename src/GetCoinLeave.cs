/*
 * Shows an offline-coin reward badge in one of three sizes, chosen by an elapsed value built from
 * TimerGlobal, and claims the reward from the server. show() computes that value and picks partS,
 * partM or partB. ClickGetCoin sends the same value in an ItemBuy.getCoinLeave request. A reply
 * with ok equal to 1 shows the prize, hides the badge and zeroes the TimerGlobal counters, so
 * show() stops passing its check.
 */
using UnityEngine;
using UnityEngine.UI;
using LitJson;
public class GetCoinLeave : MonoBehaviour
{
    public static int time1 = 60;
    [SerializeField]
    private GameObject partS;
    [SerializeField]
    private GameObject partM;
    [SerializeField]
    private GameObject partB;
    private long coinNum;
    private bool isShowFast = false;
    private int time2 = 7200;
    private int time3 = 21600;

    /// <summary>
    /// show() sets isShowFast before activating the object. If that activation is the object's
    /// first, Awake runs during it, and this flag stops Awake from hiding what show() just turned
    /// on.
    /// </summary>
    private void Awake()
    {
        if (!isShowFast)
        {
            partS.gameObject.SetActive(false);
            partM.gameObject.SetActive(false);
            partB.gameObject.SetActive(false);
            gameObject.SetActive(false);
        }
    }

    // Use this for initialization
    void Start()
    {

    }

    public void show()
    {
        isShowFast = true;
        gameObject.SetActive(false);
        partS.gameObject.SetActive(false);
        partM.gameObject.SetActive(false);
        partB.gameObject.SetActive(false);
        if (DataPort.user != null
            && DataPort.user.data != null
            && TimerGlobal.COINLEAVE_TIME != 0
            && TimerGlobal.SEVER_TIME - DataPort.user.data.coinLeaveTime > time1)
        {
            // Worked ranges: 500 shows partS (61 to 7200), 10000 shows partM (7201 to 21600) and
            // 30000 shows partB. A value of 60 or less leaves everything hidden even though the
            // outer check passed.
            long time = TimerGlobal.SEVER_TIME - TimerGlobal.COINLEAVE_TIME - TimerGlobal.LeaveTimeRun;

            if (time > time1 && time <= time2)
            {
                gameObject.SetActive(true);
                partS.gameObject.SetActive(true);
            }
            else if (time > time2 && time <= time3)
            {
                gameObject.SetActive(true);
                partM.gameObject.SetActive(true);
            }
            else if (time > time3)
            {
                gameObject.SetActive(true);
                partB.gameObject.SetActive(true);
            }
            Debuger.Log("离线时间:" + time);
        }
    }

    public void ClickGetCoin()
    {
        SoundManage.single.PlaySoundEF(SoundManage.NAME_EF_CLICK);
        JsonData req = new JsonData();
        req["leaveTime"] = TimerGlobal.SEVER_TIME - TimerGlobal.COINLEAVE_TIME - TimerGlobal.LeaveTimeRun;

        SocketController.api("ItemBuy.getCoinLeave", req, toJAVA, true);
    }

    private void toJAVA(JsonData p)
    {
        if ((int)p["ok"] == 1)
        {
            PanelGetPrize.ShowGetPrize(Language.Get("GoldCell.1"), "icon/cost/gold1", (int)p["num"]);
            partS.gameObject.SetActive(false);
            partM.gameObject.SetActive(false);
            partB.gameObject.SetActive(false);
            gameObject.SetActive(false);
            // Zeroing COINLEAVE_TIME makes the COINLEAVE_TIME != 0 test in show() fail until it is
            // set again, so the claimed badge does not reappear.
            TimerGlobal.LeaveTimeRun = 0;
            TimerGlobal.COINLEAVE_TIME = 0;
        }
    }

    public void remove()
    {
        partS.gameObject.SetActive(false);
        partM.gameObject.SetActive(false);
        partB.gameObject.SetActive(false);
        gameObject.SetActive(false);
    }
}
