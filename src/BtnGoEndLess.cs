/*
 * Shows, greys out or hides an entry button based on how many records DataPort.copy.GetCopyAll
 * returns, and starts the endless-fight flow when it is clicked. More than 3 records makes the
 * object visible, and more than 5 removes the grey material and plays the "btn_EndLess" animation.
 * A click checks the count and the user's action values, then loads the "enemys2" asset bundle and
 * calls "Copy.goFightEndLess" on the server from the load callback. A reply with ok equal to 1
 * sets the game mode and starts a coroutine that shows the loading screen and loads the "Battle"
 * scene.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using LitJson;


public class BtnGoEndLess : MonoBehaviour
{
    [SerializeField]
    private GameObject btn = null;

    /// <summary>
    /// -1 means the count has not been read yet. Start always rereads it, while OnEnable1 reads it
    /// only while it is still -1, so later calls reuse the cached count.
    /// </summary>
    private int count = -1;

    void Awake()
    {
    }

    void Start()
    {
        count = DataPort.copy.GetCopyAll().Count;
        OnEnable1();
    }

    public void OnEnable1()
    {
        if (count == -1)
        {
            count = DataPort.copy.GetCopyAll().Count;
        }

        // 3 or fewer records hides the object. 4 or 5 shows it grey with the animation stopped,
        // and 6 or more shows it in full colour and animated.
        if (count > 3)
        {
            base.gameObject.SetActive(true);
            if (count > 5)
            {
                btn.gameObject.GetComponent<Image>().material =  null;
                btn.gameObject.GetComponent<Animator>().Play( "btn_EndLess" );
            }
            else
            {
                btn.gameObject.GetComponent<Animator>().Stop();
                btn.gameObject.GetComponent<Image>().material = Resources.Load<Material>("GreyMaterial"); ;
            }
        }
        else
        {
            base.gameObject.SetActive(false);
        }
    }

    public void onClickCycle()
    {

        // Uses the same threshold as the coloured state in OnEnable1: fewer than 6 records fails
        // with a tip.
        if (count < 6)
        {
            SoundManage.single.PlaySoundEF(SoundManage.NAME_EF_FAILURE);
            TipPanel.showTip(Language.Get("BtnGoEndLess.1"));
            return;
        }

        // The click is blocked only when both hold: action is below 2 and actionDay is earlier
        // than TimerGlobal.SEVER_TIME.
        if (DataPort.user.data.action < 2 && DataPort.user.data.actionDay < TimerGlobal.SEVER_TIME)
        {
            TipPanel.showTip(Language.Get("BtnGoEndLess.2"));
            SoundManage.single.PlaySoundEF(SoundManage.NAME_EF_FAILURE);
            return;
        }

        // The server request is sent from the callback passed to LoadAssetBundle, not right away.
        AssetBundles.AssetBundleUpdate asset = LoadManager.LoadAssetBundle(new string[] { "enemys2" }, "fight", null, null, (arg1, arg2) =>
          {
              SoundManage.single.PlaySoundEF(SoundManage.NAME_EF_CLICK);

              JsonData data = new JsonData();
              SocketController.api("Copy.goFightEndLess", data, cbGoFightEndLessJS);
          });

        asset.OnNetDownloadCancel += delegate (AssetBundles.AssetBundleUpdate arg1, string[] arg2, string key)
        {
        };
    }

    public void cbGoFightEndLessJS(JsonData p)
    {
        if (p != null)
        {
            if ((int)p["ok"] == 1)
            {
                // The mode is set before the coroutine starts the scene load.
                GameGlobal.mode = GameMode.All;

                Resources.UnloadUnusedAssets();

                // The coroutine belongs to LoadManager.Instance, so disabling or destroying this
                // button does not stop it.
                LoadManager.Instance.StartCoroutine(LoadLevel());
            }
        } 
    }

    protected IEnumerator LoadLevel()
    {
        LoadManager.Instance.LoadResourcesUI.Begin();
        LoadManager.Instance.LoadResourcesUI.StartProgress();

        LoadingProgressInfo custom = LoadManager.Instance.LoadResourcesUI.AddHandle(LoadingProgressInfo.ProgressType.Custom, null, null, 1.5f);

        // loadingIndex cycles through 1, 2 and 3. A value above 3 wraps to 1 before use and is
        // then incremented, so backgrounds loading1 to loading3 take turns across loads.
        if (PlayBtn.loadingIndex > 3)
        {
            PlayBtn.loadingIndex = 1;
        }
        LoadManager.Instance.LoadResourcesUI.SetBackground("loading" + PlayBtn.loadingIndex);
        PlayBtn.loadingIndex++;

        LoadingProgressInfo level = LoadManager.Instance.LoadResourcesUI.AddHandle(LoadingProgressInfo.ProgressType.Level, null, null, 1f);

        // Advances the custom handle by Time.fixedDeltaTime once per frame, not by real elapsed
        // time, before the scene load starts. With 0.02 per step and a maxProgress of 1.5, that
        // takes about 75 frames.
        while (custom.customProgress < custom.maxProgress)
        {
            custom.customProgress += Time.fixedDeltaTime;
            yield return null;
        }
        AsyncOperation asy = LoadManager.LoadLevelAsyncN("Battle", null, false);
        level.levelAsync = asy;
        // Yielding the AsyncOperation suspends the coroutine until the Battle scene has loaded;
        // EndBegin is called after that.
        yield return asy;

        LoadManager.Instance.LoadResourcesUI.EndBegin();
    }

}
