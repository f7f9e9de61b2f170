/*
 * Persistent per-second ticker: Start schedules settime once a second. Each tick raises
 * onTimerSecond, may ask the server to add action points, sends a keep-alive call when server time
 * is a multiple of 100, and counts up LeaveTimeRun. SEVER_TIME estimates the current server time
 * from the last value set plus the real seconds elapsed since. COINLEAVE_TIME stores a per-user
 * timestamp in PlayerPrefs, and focus changes and OnDestroy restart it unless the time gone since,
 * minus LeaveTimeRun, has reached GetCoinLeave.time1.
 */
using UnityEngine;
using System.Collections;
using LitJson;

public class TimerGlobal : MonoBehaviour
{
    public delegate void OnTimerEvent(UnityEngine.Object obj=null);
    public OnTimerEvent onTimerSecond;


    void Awake() {
        DontDestroyOnLoad(this.gameObject);
        this.gameObject.SetActive(true);

        LeaveTimeRun = (int)Time.realtimeSinceStartup;
        TimerGlobal.single = this;
    }

    void Start() {
        InvokeRepeating("settime",0, 1);
    }

    /// <summary>
    /// Starts false and flips on every focus callback, so the first callback takes the else branch
    /// and later ones alternate.
    /// </summary>
    static bool isFocus = false;
    void OnApplicationFocus() {
        
        if (isFocus) {
            if (FirstBG.single) {
                FirstBG.single.onActivity();
            }
        }else{

            if (DataPort.user != null && DataPort.user.data !=null) {
                // Example: COINLEAVE_TIME 1000, SEVER_TIME 5000 and LeaveTimeRun 200 give 3800. If
                // that is at least GetCoinLeave.time1, nothing changes; otherwise the count
                // restarts from now.
                if (COINLEAVE_TIME != 0 && SEVER_TIME - COINLEAVE_TIME - LeaveTimeRun >= GetCoinLeave.time1) {
                    // do nothing ~
                }else{
                    LeaveTimeRun = 0;
                    COINLEAVE_TIME = SEVER_TIME;
                }
            }
        }
        isFocus = !isFocus;
    }

    void settime(){
        if (onTimerSecond != null) {
            onTimerSecond();
        }

        actionFunc();

        if (SEVER_TIME % 100 == 0) {
            JsonData _data = new JsonData();

            SocketController.api("Main.socket_hold_link", _data);
        }
        LeaveTimeRun++;//静态时间相加
    }
    public static TimerGlobal single;

    void actionFunc() {
        if (DataPort.user != null && DataPort.user.data != null) {
            int _action = DataPort.user.data.action;
            // Runs only while action is below 10 and no request is pending.
            if (_action < 10 && !toAddAction) {
                long _actionTime = DataPort.user.data.actionTime;

                if (SEVER_TIME - _actionTime > 0) {
                    // With actionUpdataTime 900 and SEVER_TIME at least 1 past actionTime, temp is
                    // at least 901, so temp1 is at least 1 and the request goes out as soon as
                    // server time passes actionTime.
                    long temp = SEVER_TIME - (_actionTime - actionUpdataTime);
                    int temp1 = (int)(temp / actionUpdataTime);
                    if (temp1 > 0) {
                        print("访问后台加体力");

                        // toAddAction blocks repeat requests; stopDelay clears it after 8 s unless
                        // a non-null reply in cbSever clears it first.
                        toAddAction = true;
                        StartCoroutine("stopDelay");

                        addAction();
                    }
                }

                
            }
        }
    }

    IEnumerator stopDelay() {
        yield return new WaitForSeconds(8);
        toAddAction = false;
    }
    private int actionUpdataTime = 900;
    private bool toAddAction = false;

    void addAction() {
        JsonData _data = new JsonData();
        SocketController.api("ItemBuy.actionAddAuto", _data, cbSever);
    }

    void cbSever(JsonData p) {
        if (p == null) {
            return; 
        }

        try {
            StopCoroutine("stopDelay");
        } catch (System.Exception e) {
        }

        toAddAction = false;
    }


    void OnDestroy() {

        if (COINLEAVE_TIME != 0 && SEVER_TIME - COINLEAVE_TIME - LeaveTimeRun >= GetCoinLeave.time1) {
            // do nothing ~
        }else{
            LeaveTimeRun = 0;
            COINLEAVE_TIME = SEVER_TIME;
        }
    }






    static long _realtimeSinceStartup;
    /// <summary>
    /// -1 until SEVER_TIME is first set.
    /// </summary>
    static long _curServerTime = -1;

    public static long LeaveTimeRun = 0; //离开时间长度
    /// <summary>
    /// Stored under "coinLeaveTime" plus the uid. Without user data, the setter drops the value and
    /// the getter returns 0, and a stored string that is not a number makes long.Parse throw.
    /// </summary>
    public static long COINLEAVE_TIME { //领取离线金币开始计时时间
        set {
            if (DataPort.user != null && DataPort.user.data != null) {
                PlayerPrefs.SetString("coinLeaveTime"+DataPort.user.data.uid, value.ToString());
            }
        }
        get {
            if (DataPort.user != null && DataPort.user.data != null) {
                return  long.Parse(PlayerPrefs.GetString("coinLeaveTime"+DataPort.user.data.uid, "0"));
            }
            return 0;
        }
    }


     public static long SEVER_TIME {
        set {
            // Real time is truncated to whole seconds both here and in the getter. Example: set to
            // 1000 at 12.7 s stores 12, and a read at 20.2 s gives 1000 + 20 - 12 = 1008.
            _realtimeSinceStartup = (int)Time.realtimeSinceStartup;
            _curServerTime = value;
        }

        get {
            return _curServerTime + (int)Time.realtimeSinceStartup - _realtimeSinceStartup;
        }
    }
}
