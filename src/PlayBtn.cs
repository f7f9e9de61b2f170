/*
 * Shows the play, lock, heart, close and share buttons for one of four menu modes, and turns
 * clicks into sounds, panel messages, a server fight request and a scene change behind a loading
 * screen. SetType stores the mode, works out heart availability from the user's action data, and
 * calls one of btnType1 to btnType4 to toggle children found by name. A once-a-second settime poll
 * redraws through setStatus when heart availability changes. ClickPlay may load an asset bundle
 * before fightControl sends a socket request, and its callback starts LoadLevel on
 * LoadManager.Instance.
 */
using UnityEngine;
using System.Collections;

using UnityEngine.UI;
using System.Collections.Generic;
using LitJson;
using AssetBundles;
using System;

public class PlayBtn : MonoBehaviour
{
    //PanelMain
    [SerializeField]
    private GameObject play1StarGame;
    [SerializeField]
    private GameObject play2StarGame;
    [SerializeField]
    private GameObject Share;
    [SerializeField]
    private GameObject closeL;
    [SerializeField]
    private GameObject closeR;
    [SerializeField]
    private GameObject upDown;
    [SerializeField]
    private Text upDownTxt;
    private int upDownType;

    //type
    public int typeMenu = 1;
    public bool isCanClick = true;
    public bool isSelectCopy = true;
    [SerializeField]
    private int T_Type = 1;

    //参数
    public static int TypeSelectCopy = 1;
    public static int TypeProperty = 2;
    public static int TypeProtertyLost = 3;
    public static int TypeShare = 4;
    /// <summary>
    /// Static, so the loading-background rotation carries on across instances and scene loads.
    /// </summary>
    public static int loadingIndex = 1;

    public static string token = string.Empty;

    /// <summary>
    /// Changed only through setStatus and read by every btnType method.
    /// </summary>
    private bool isLock;
    private bool isHasHeart = true;
    void Awake()
    {
        gameObject.SetActive(true);
        // After a loss the screen opens in mode 2 with the panel already up.
        if (MainSelectCopy.isLose)
        {
            T_Type = 2;
            isUp = true;
        }
        this.SetType(T_Type);
        blueBtnName = new string[] { "a" };
        // Polls heart availability every second, starting at once; OnDestroy cancels it.
        InvokeRepeating("settime", 0,1);
    }

    /// <summary>
    /// Panel position, flipped by ClickUpDownC and ClickCloseRLose; setUpDown reads it to pick the
    /// label.
    /// </summary>
    bool isUp = false;
    string[] blueBtnName;
    void Start()
    {
    }
    /// <summary>
    /// No heart means user data exists, action is below 1 and actionDay is before server time, e.g.
    /// action 0, actionDay 100, time 200. Missing data counts as having a heart. A redraw happens
    /// only when the flag changes, not every second.
    /// </summary>
    void settime()
    {
        if (DataPort.user.data != null&&DataPort.user.data.action<1 &&DataPort.user.data.actionDay<TimerGlobal.SEVER_TIME)
        {
            if(isHasHeart)
            {
                isHasHeart = false;
                // Reapplies the current lock so SetType redraws the current mode.
                setStatus(isLock);
            }
                
        }
        else
        {
            if (!isHasHeart)
            {
                isHasHeart = true;
                setStatus(isLock);
            }
                
        }
    }
    void OnDestroy()
    {
        // Clears the sprite on each child Image. Each child has its own try block, so one failure
        // does not stop the rest.
        List<GameObject> lis = Func.getAllChild(gameObject);
        for (int i = 0; i < lis.Count; i++)
        {
            try
            {
                Image image = lis[i].GetComponent<Image>();
                if (image)
                    image.sprite = null;
            } catch (Exception) { }
        }
        lis = null;
        CancelInvoke("settime");
    }

    /// <summary>
    /// Only public way to change isLock; it redraws in the current mode.
    /// </summary>
    public void setStatus(bool _isLock)
    {
        isLock = _isLock;
        SetType(typeMenu);
    }

    public void SetType(int _type)
    {
        // True when action is above 0 or actionDay is after server time.
        isHasHeart = (DataPort.user.data.action > 0 || DataPort.user.data.actionDay > TimerGlobal.SEVER_TIME) ? true : false;
        typeMenu = _type;
        // Mode 1 sets this true again, but in modes 1 and 3 setUpDown then sets it from isUp.
        isSelectCopy = false;
        if (_type == 1)
        {
            isSelectCopy = true;
            btnType1();
        }
        else if (_type == 2)
        {
            btnType2();
        }
        else if (_type == 3)
        {
            btnType3();
        }
        else if (_type == 4)
        {
            btnType4();
        }
    }

    /// <summary>
    /// Select mode. In each btnType method Play shows when there is a heart and no lock, Lock when
    /// locked, and Heart when there is no heart and no lock, so at most one of these three is
    /// visible.
    /// </summary>
    public void btnType1()
    {
        closeL.gameObject.SetActive(false);
        closeR.gameObject.SetActive(false);
        play1StarGame.gameObject.SetActive(true);
        play2StarGame.gameObject.SetActive(false);
        Share.gameObject.SetActive(false);

        Transform transportsPlay = play1StarGame.transform.FindChild("ButtonPlay");
        transportsPlay.gameObject.SetActive(isHasHeart&&!isLock);

        Transform transportsLock = play1StarGame.transform.FindChild("ButtonLock");
        transportsLock.gameObject.SetActive(isLock);

        Transform transportsHeart = play1StarGame.transform.FindChild("ButtonHeart");
        transportsHeart.gameObject.SetActive(!isHasHeart && !isLock);
        
        setUpDown(true);
    }

    /// <summary>
    /// Bag mode: shows only the right close button, and hides the up/down toggle.
    /// </summary>
    private void btnType2()
    {
        closeL.gameObject.SetActive(false);
        closeR.gameObject.SetActive(true);
        play1StarGame.gameObject.SetActive(true);
        play2StarGame.gameObject.SetActive(false);
        upDown.gameObject.SetActive(false);
        Share.gameObject.SetActive(false);

        Transform transportsPlay = play1StarGame.transform.FindChild("ButtonPlay");
        transportsPlay.gameObject.SetActive(isHasHeart && !isLock);

        Transform transportsLock = play1StarGame.transform.FindChild("ButtonLock");
        transportsLock.gameObject.SetActive(isLock);

        Transform transportsHeart = play1StarGame.transform.FindChild("ButtonHeart");
        transportsHeart.gameObject.SetActive(!isHasHeart && !isLock);
    }

    /// <summary>
    /// Uses the second play group. Here Play depends only on isHasHeart.
    /// </summary>
    private void btnType3()
    {
        closeL.gameObject.SetActive(true);
        closeR.gameObject.SetActive(false);
        play1StarGame.gameObject.SetActive(false);
        play2StarGame.gameObject.SetActive(true);
        upDown.gameObject.SetActive(true);
        Share.gameObject.SetActive(false);

        Transform transportsPlay = play2StarGame.transform.FindChild("ButtonPlay");
        transportsPlay.gameObject.SetActive(isHasHeart);

        Transform transportsLock = play1StarGame.transform.FindChild("ButtonLock");
        transportsLock.gameObject.SetActive(isLock);

        Transform transportsHeart = play2StarGame.transform.FindChild("ButtonHeart");
        transportsHeart.gameObject.SetActive(!isHasHeart && !isLock);
        setUpDown(true);
    }

    private void btnType4()
    {
        // Forcing a heart here means mode 4 never shows the Heart button, and Play depends only on
        // the lock.
        isHasHeart = true;

        closeL.gameObject.SetActive(false);
        closeR.gameObject.SetActive(false);
        play1StarGame.gameObject.SetActive(true);
        play2StarGame.gameObject.SetActive(false);
        upDown.gameObject.SetActive(false);
        Share.gameObject.SetActive(true);

        Transform transportsPlay = play1StarGame.transform.FindChild("ButtonPlay");
        transportsPlay.gameObject.SetActive(isHasHeart && !isLock);

        Transform transportsLock = play1StarGame.transform.FindChild("ButtonLock");
        transportsLock.gameObject.SetActive(isLock);

        Transform transportsHeart = play1StarGame.transform.FindChild("ButtonHeart");
        transportsHeart.gameObject.SetActive(!isHasHeart && !isLock);
    }

    /// <summary>
    /// isSelectCopy always ends as the opposite of isUp.
    /// </summary>
    private void setUpDown(bool bisible)
    {
        upDown.gameObject.SetActive(bisible);
        if (isUp)
        {
            upDownTxt.text = Language.Get("PlayBtn.1");
            isSelectCopy = false;
        }
        else
        {
            upDownTxt.text = Language.Get("PlayBtn.2");
            isSelectCopy = true;
        }
    }

    //1
    public void ClickUpDown()
    {
        // Lowering the panel works in any mode, but raising it again is allowed only in mode 1.
        if (!isCanClick)
            return;
        if (isUp != true) {
			ClickUpDownC ();
		} else {
			//不是翅膀结算界面
            if (typeMenu == 1)
            {
                ClickUpDownC();
            }
		}
    }

    private IEnumerator GetTexture()
    {
        ScreenShots.Instance.CaptureScreenshot();
        // Yielding once lets a frame pass between the capture call and the toggle.
        yield return 1;
        ClickUpDownC();
    }

    private void ClickUpDownC()
    {
        // From here on every click handler returns early; within this class only the field
        // initializer sets this true.
        isCanClick = false;
        isUp = !isUp; 
        setUpDown(true);
        //播放音效Click
        if (isUp)
        {
            // GameObject.Find returns null when no FirstBG object exists, so SendMessage would
            // throw here.
            GameObject.Find("FirstBG").SendMessage("getFirstBGEvent", "up");
            if (SoundManage.single)
                SoundManage.single.PlaySoundEF(SoundManage.NAME_EF_CLICK);
        }
        else
        {
            GameObject.Find("FirstBG").SendMessage("getFirstBGEvent", "down");
            if (SoundManage.single)
                SoundManage.single.PlaySoundEF(SoundManage.NAME_EF_CLICK);
        }
    }

    //2
    public void ClickCloseR()
    {
        if (!isCanClick)
            return;
		//背包界面
        if (typeMenu == 2)
        {
            // After a loss, closing goes through ClickCloseRLose, which also lowers the panel and
            // clears isLose.
            if (MainSelectCopy.isToProperty)
            {
                ClickCloseRLose();
            }
            else
            {
                // Clicks are ignored while FirstBG.isTween is set.
                if (FirstBG.isTween)
                    return;
                //播放音效Click
                if (SoundManage.single)
                    SoundManage.single.PlaySoundEF(SoundManage.NAME_EF_CLICK);
                // FirstBG closes the property view, this component goes back to mode 1, and the
                // hero, tower and pet displays are hidden.
                GameObject.Find("FirstBG").SendMessage("OnClickCloseForProterty");
                SetType(1);
                if (FirstBG.single)
                {
                    FirstBG.single.Hero.setShow(false);
                    FirstBG.single.Tower.setShow(false);
                    FirstBG.single.Pet.setShow(false);

                }
            }
        }
    }

    //同上使用翅膀结算
    public void ClickCloseRLose()
    {
        // Same steps as the normal close, then also lowers the panel.
        if (!isCanClick)
            return;
		//背包界面
        if (typeMenu == 2)
        {
            if (FirstBG.isTween)
                return;
            //播放音效Click
            if (SoundManage.single)
                SoundManage.single.PlaySoundEF(SoundManage.NAME_EF_CLICK);
            MainSelectCopy.single.firstBG.OnClickCloseForProterty(true);
            // SetType(1) first draws the label with the old isUp. The flip below redraws it, e.g.
            // true becomes false, giving the PlayBtn.2 label and isSelectCopy true.
            SetType(1);
            if (FirstBG.single)
                {
                    FirstBG.single.Hero.setShow(false);
                    FirstBG.single.Tower.setShow(false);
                    FirstBG.single.Pet.setShow(false);

                }

            isUp = !isUp;
            setUpDown(true);
            GameObject.Find("FirstBG").SendMessage("getFirstBGEvent", "down");
            // Clearing this makes later closes take the normal ClickCloseR path.
            MainSelectCopy.isLose = false;
        }
    }

    //3
    public void ClickCloseL()
    {
        if (!isCanClick)
            return;
        // Only plays the click sound.
        if (typeMenu == 3)
        {
            //播放音效Click
            if (SoundManage.single)
                SoundManage.single.PlaySoundEF(SoundManage.NAME_EF_CLICK);
        }
    }

    //4
    public void ClickShare()
    {
        if (!isCanClick)
            return;
        if (typeMenu == 4)
        {
            // Share clicks are ignored while PanelRelicBag.isTween is set.
            if (PanelRelicBag.isTween == true)
                return;
            if (SoundManage.single)
                SoundManage.single.PlaySoundEF(SoundManage.NAME_EF_CLICK);
            GameObject prefab = Resources.Load<GameObject>("prefab/ShareCompCanvas");
            // If the prefab cannot be loaded, the click does nothing beyond the sound.
            if (prefab)
            {
                GameObject gg = Instantiate(prefab) as GameObject;
                SharePanel shareP = gg.transform.FindChild("ShareComp").GetComponent<SharePanel>();
                // Offsets the copy number by 1000, e.g. copy 3 gives share ID 1003.
                shareP.CopyID = MainSelectCopy.CurrOldCopyNum + 1000;
            }
        }
    }

    public void ClickHeart()
    {
        if (!isCanClick)
            return;
        // A locked stage plays the failure sound and opens nothing.
        if (isLock)
        {
            if (SoundManage.single)
                SoundManage.single.PlaySoundEF(SoundManage.NAME_EF_FAILURE);
            return;
        }

        if (SoundManage.single)
            SoundManage.single.PlaySoundEF(SoundManage.NAME_EF_CLICK);

        // In share mode the purchase panel goes under this object's grandparent, otherwise under
        // CanvasUI2/container.
        if (typeMenu == 4)
        {
            SystemOpen.SelectType(SystemOpen.SystemType.BuyAction, this.transform.parent.transform.parent.gameObject);
        }else
            SystemOpen.SelectType(SystemOpen.SystemType.BuyAction, GameObject.Find("CanvasUI2").transform.FindChild("container").gameObject);
    }

    public void ClickPlay()
    {
        if (!isCanClick)
            return;

        if (isLock)
        {
            if (SoundManage.single)
                SoundManage.single.PlaySoundEF(SoundManage.NAME_EF_FAILURE);
            return;
        }
        // Copies above 4 need the enemys2 bundle, e.g. 5 waits for the bundle and 4 fights at
        // once. fightControl runs only in the completion callback, and the cancel handler is
        // empty, so a cancelled download starts no fight.
        if(MainSelectCopy.COPY_Num>4)
        {
            AssetBundleUpdate abu = LoadManager.LoadAssetBundle(new string[] { "enemys2" }, "fight", null, null, new Action<AssetBundleUpdate, string[]>((arg1, arg2) =>
            {
                fightControl();
            }));
            abu.OnNetDownloadCancel += new Action<AssetBundleUpdate, string[], string>((arg1, arg2, key) =>
            {
                
            });
        }
        else
        {
            fightControl();
        }
    }
    void fightControl()
    {
        // Share mode sends goFight1 with an empty payload, while other modes send the current copy
        // ID to goFight.
        if (typeMenu == 4)
        {
            if (PanelRelicBag.isTween == true)
                return;
            if (SoundManage.single)
                SoundManage.single.PlaySoundEF(SoundManage.NAME_EF_STARTFIGHT);
            JsonData jd2 = new JsonData();
            SocketController.api("Copy.goFight1", jd2, goFight1, true);
        }
        else
        {
            SystemOpen.cleanObj();
            //播放音效Click
            if (SoundManage.single)
                SoundManage.single.PlaySoundEF(SoundManage.NAME_EF_STARTFIGHT);

            JsonData jd = new JsonData();
            jd["cid"] = MainSelectCopy.COPY_ID;
            SocketController.api("Copy.goFight", jd, cbJS, true);
        }
    }

    private void goFight1(JsonData p)
    {
        // Copy 9 returns to Scene_MainCopy after the win data; other copies continue through
        // cbFightWinJS.
        if (MainSelectCopy.CurrOldCopyNum == 9)
        {
            GameUtils.WinData(() =>
             {
                 Application.LoadLevel("Scene_MainCopy");
             });
        }
        else
        {
            GameUtils.WinData(cbFightWinJS, false);
        }
    }

    private void cbJS(JsonData p)
    {
        // Only a reply with ok equal to 1 proceeds; any other reply leaves the screen as it is.
        if (p != null && (int)p["ok"] == 1)
        {
            MainSelectCopy.isLose = false;
            // Tutorial mode is on only while the user's tutorial step is one of the two
            // first-fight steps.
            TeachInit.isTeach = (DataPort.user.data.teachID == TeachManager.DOINGID_FirstFight || DataPort.user.data.teachID == TeachManager.DOINGID_SecondFigh) ? true : false;
            Resources.UnloadUnusedAssets();
            // Runs on LoadManager.Instance, so the coroutine is tied to that object's lifetime
            // rather than this component's.
            LoadManager.Instance.StartCoroutine(LoadLevel());
        }
    }

    protected IEnumerator LoadLevel()
    {
        LoadManager.Instance.LoadResourcesUI.Begin();
        LoadManager.Instance.LoadResourcesUI.StartProgress();

        LoadingProgressInfo info = LoadManager.Instance.LoadResourcesUI.AddHandle(LoadingProgressInfo.ProgressType.Custom, null, null, 1.5f);
        // The check comes before use, so backgrounds cycle loading1, loading2, loading3, then back
        // to loading1.
        if (loadingIndex > 3)
            loadingIndex = 1;
        LoadManager.Instance.LoadResourcesUI.SetBackground("loading" + loadingIndex);
        loadingIndex++;

        LoadingProgressInfo info2 = LoadManager.Instance.LoadResourcesUI.AddHandle(LoadingProgressInfo.ProgressType.Level, null, null, 1);

        // Adds Time.fixedDeltaTime once per rendered frame, so the wait counts frames rather than
        // real time; e.g. with a step of 0.02 and a maximum of 1.5 it lasts 75 frames.
        while (info.customProgress < info.maxProgress)
        {
            info.customProgress += Time.fixedDeltaTime;
            yield return null;
        }
        // The Battle load starts only after the custom bar fills, and info2 follows its progress.
        AsyncOperation async = LoadManager.LoadLevelAsyncN("Battle", null, false);
        info2.levelAsync = async;
        yield return async;
        // Closes the loading UI only after the async load has finished.
        LoadManager.Instance.LoadResourcesUI.EndBegin();
    }

    private void cbFightWinJS(JsonData p)
    {

        if (p != null && (int)p["ok"] == 1)
        {
            // Tutorial mode is on only when the user's tutorial ID is 0.
            TeachInit.isTeach = (DataPort.user.data.teachID == 0) ? true : false;
            Resources.UnloadUnusedAssets();
            LoadManager.Instance.StartCoroutine(LoadLevel());
        }
    }

}
