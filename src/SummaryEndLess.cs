/*
 * Runs the summary shown after an endless-mode wave: the wave reached, the best wave and the gain
 * over the previous best, with continue and back buttons. A heart image replaces the play image
 * while the player has fewer than 2 action points and actionDay is behind TimerGlobal.SEVER_TIME;
 * Start sets this state and settime checks it again every second. Continue first reports the
 * result through GameUtils.WinData; if the server answers with actionErr, isHasAction turns false
 * and the next continue calls Copy.goFightEndLess instead. A successful server answer either loads
 * the Battle scene through LoadLevel or returns to Scene_MainCopy.
 */
using UnityEngine;
using System.Collections;
using LitJson;
using UnityEngine.UI;

public class SummaryEndLess : MonoBehaviour
{
    [SerializeField]
    private GameObject  btn_play;
    [SerializeField]
    private GameObject  btn_share;
    [SerializeField]
    private Text        txt_currWave;
    [SerializeField]
    private Text        txt_topWave;
    [SerializeField]
    private Text        txt_Spar;

    [SerializeField]
    private Image img_heart;
    [SerializeField]
    private Image img_play;
    /// <summary>
    /// Decides through setStatus whether img_heart or img_play is visible.
    /// </summary>
    bool isHasHeart = true;
    /// <summary>
    /// Decides whether continue reports the win first or calls Copy.goFightEndLess directly.
    /// </summary>
    bool isHasAction = true;

    private void Start()
    {
        isHasAction = true;
        if (DataPort.user.data.action > 0 || DataPort.user.data.actionDay > TimerGlobal.SEVER_TIME)
        {
            isHasHeart = true;
        }
        else
        {
            isHasHeart = false;
        }
        setStatus();
        // Polls every second from here on; OnDestroy stops it.
        InvokeRepeating("settime",0,1);
    }
    void settime()
    {
        // setStatus runs only when the state changes, not on every tick.
        if (DataPort.user.data != null && DataPort.user.data.action < 2 && DataPort.user.data.actionDay < TimerGlobal.SEVER_TIME)
        {
            if (isHasHeart)
            {

                isHasHeart = false;
                setStatus();
            }
        }
        else
        {
            if (isHasHeart == false)
            {
                isHasHeart = true;
                setStatus();
            }
        }
    }
    void setStatus()
    {
        if (isHasHeart)
        {
            img_heart.gameObject.SetActive(false);
            img_play.gameObject.SetActive(true);
        }
        else
        {
            img_heart.gameObject.SetActive(true);
            img_play.gameObject.SetActive(false);
        }
    }

    public void setInfo(int _currWave)
    {
        txt_currWave.text = Language.Get("SummaryEndLess.1",_currWave.ToString());

        int spar = 0;
        int top = DataPort.user.data.waveNum;
        // Spar is how far the wave passes the stored best. A best of 10 and a wave of 14 give +4
        // and a best of 14; a wave of 8 gives +0 and the best stays 10.
        if (_currWave > top)
        {
            spar = _currWave - top;
            if (spar < 0) {
                spar = 0;
            }
            top = _currWave;
        }
        txt_Spar.text = "+"+ spar;
        txt_topWave.text= Language.Get("SummaryEndLess.2", top.ToString());
    }

    public void onClickPlayGoOn()
    {
        // This is the same condition settime uses for the heart image, and in that case only the
        // failure sound plays.
        if (DataPort.user.data.action < 2 && DataPort.user.data.actionDay < TimerGlobal.SEVER_TIME)
        {
            SoundManage.single.PlaySoundEF(SoundManage.NAME_EF_FAILURE);
        } else {

            if (isHasAction == true)
            {
                // The two WinData calls differ in this flag and in their callback: continue passes
                // true, back passes false.
                GameUtils.WinData(cbFightWinJS, true);//胜利后的
            }
            else
            {
                GameGlobal.mode = GameMode.All;
                LitJson.JsonData senddata = new LitJson.JsonData();
                SocketController.api("Copy.goFightEndLess", senddata, cbFightGoOnJS, true);
            }

        }
    }

    public void onClickShare()
    {
          
    }

    public void onClickBack()
    {
        GameUtils.WinData(cbBackJS, false);
    }
    void cbFightWinJS(JsonData p)
    {
        if (p != null)
        {
            // Only an ok value of 1 acts; any other value leaves the screen as it is.
            int ok = (int)p["ok"];
            if (ok == 1)
            {
                // When actionErr is present, the tip's callback returns to Scene_MainCopy and
                // later continues go through Copy.goFightEndLess.
                if (((IDictionary)p).Contains("actionErr"))
                {
                    TipPanel.showTip(Language.Get("SummaryEndLess.3"), toSceneMainCopy);
                    isHasAction = false;
                }
                else
                {
                    isHasAction = true;
                    GameGlobal.mode = GameMode.All;
                    // The coroutine runs on LoadManager.Instance, so it is not tied to this
                    // summary object.
                    LoadManager.Instance.StartCoroutine(LoadLevel());
                }
            }
        }
    }

    void cbFightGoOnJS(JsonData p)
    {
        if (p != null)
        {
            int ok = (int)p["ok"];
            if (ok == 1)
            {
                GameGlobal.mode = GameMode.All;
                LoadManager.Instance.StartCoroutine(LoadLevel());
            }
        }
    }

    void cbBackJS(JsonData p)
    {
        if (p != null)
        {
            int ok = (int)p["ok"];
            if (ok == 1)
            {
                toSceneMainCopy();
            }
        }
    }


    void toSceneMainCopy()
    {
        Resources.UnloadUnusedAssets();
        Application.LoadLevel("Scene_MainCopy");
    }

    /// <summary>
    /// Shows the loading UI, waits for a custom progress handle to fill, then loads Battle
    /// asynchronously and ends the loading UI once that finishes.
    /// </summary>
    protected IEnumerator LoadLevel()
    {
        LoadManager.Instance.LoadResourcesUI.Begin();
        LoadManager.Instance.LoadResourcesUI.StartProgress();
        LoadingProgressInfo custom = LoadManager.Instance.LoadResourcesUI.AddHandle(LoadingProgressInfo.ProgressType.Custom,  null, null, 1.5f);
        // loadingIndex cycles from 1 to 3: at 3 the screen shows loading3 and the index becomes 4,
        // so the next load resets it to 1 first.
        if (PlayBtn.loadingIndex > 3)
        {
            PlayBtn.loadingIndex = 1;
        }
        LoadManager.Instance.LoadResourcesUI.SetBackground("loading" + PlayBtn.loadingIndex);
        PlayBtn.loadingIndex++;
        LoadingProgressInfo level = LoadManager.Instance.LoadResourcesUI.AddHandle(LoadingProgressInfo.ProgressType.Level, null, null, 1.0f);
        //等待一小段时间
        while (custom.customProgress < custom.maxProgress)
        {
            // Adds fixedDeltaTime once per rendered frame, so the wait depends on the frame rate
            // and on the maximum set when the handle was added.
            custom.customProgress += Time.fixedDeltaTime;
            yield return null;
        }
        AsyncOperation asy = LoadManager.LoadLevelAsyncN("Battle", null, false);
        // Linking the operation lets the level handle follow the scene's loading progress.
        level.levelAsync = asy;
        yield return asy;
        LoadManager.Instance.LoadResourcesUI.EndBegin();
    }

    private void OnDestroy()
    {
        CancelInvoke("settime");
    }

}
