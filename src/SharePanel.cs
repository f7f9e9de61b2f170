/*
 * Shares a screenshot and promotional text to Facebook, Twitter or WeChat Moments through
 * ShareSDK, then asks the server for a diamond reward. Awake loads the localized texts and picks
 * random text indices. Setting CopyID then picks either a general share (copyID -1, captured
 * screenshot, user-level counters) or a stage share (stage picture, per-stage counters). Each
 * share button records its platform and refuses a second claim before handing this panel to
 * InitShareSDK.TryShareMessage. ShareResultHandler takes the outcome, and on success addSharePrize
 * and shareCallBack claim the reward and show it.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using cn.sharesdk.unity3d;
public class SharePanel : MonoBehaviour {
    [SerializeField]
    private GameObject                      bg_alpha;
    [SerializeField]
    private GameObject                      comp;
    [SerializeField] private Image          screenshot;
    [SerializeField] private Text           getSpar;
    public GameObject title_txt;

    private Image                           imgSpar1;
    private Image                           imgSpar2;
    private Image                           imgSpar3;
    private Text                            txtMoney1;
    private Text                            txtMoney2;
    private Text                            txtMoney3;
    [HideInInspector]
    private int                             copyID = -1;
    /// <summary>
    /// Static flag set in Awake and cleared in onClickClose, so other code can tell whether a share
    /// panel exists.
    /// </summary>
    public static bool isCreated = false;
    /// <summary>
    /// Platform of the last button pressed (0 Facebook, 1 Twitter, 2 WeChat Moments), sent to the
    /// server by addSharePrize.
    /// </summary>
    private int                             index;
    private int contentIndex;
    private int contentIndex1;
    private int getNum;
    /// <summary>
    /// Awake overwrites these texts, the two titles, copyTitleStr and stageTitleStr with localized
    /// strings; only urlCopyStr and urlStageStr keep their initial values.
    /// </summary>
    string[] noFight =
    {
             "玩《圣剑之守护》，随音乐疯狂点击，技能爽快好刺激！",
             "简单而疯狂！《圣剑之守护》随时随地带给你极致快感！",
             "《圣剑之守护》分享送钻石，不用花钱玩，官方壕任性！",
             "《圣剑之守护》简单策略轻手游，男神女神都爱玩！"
    };
    string[] Fight =
    {
             "音乐塔防策略新玩法，炫酷技能狂甩，《圣剑之守护》让人停不下来！",
             "玩《圣剑之守护》，体验横扫千军的快感！",
             "《圣剑之守护》疯狂音乐塔防手游！头脑与指尖的激情风暴！",
             "玩《圣剑之守护》，体验超强打击感，让你嗨翻天！"
    };
    string noFightTitle="二次元音乐塔防超体验";
    string fightTitle = "首创音乐塔防新玩法";

    string[] copyTitleStr =
    {
             "2016猴年最火爆塔防手游，还不来玩你就OUT了！",
             "我都快通关了，获得【击败全球90%玩家】的成就，来挑战我啊~",
             "据说10个人有9个都赢不了，我是第10个，你是第几个？",
             "不说空话，用手速和头脑来证明谁更厉害，你能赢我吗？",

             "我都快通关了，获得【击败全球90%玩家】的成就，来挑战我啊~",
             "据说10个人有9个都赢不了，我是第10个，你是第几个？",
             "不说空话，用手速和头脑来证明谁更厉害，你能赢我吗？",
             "2016猴年最火爆塔防手游，还不来玩你就OUT了！",
             "我消灭了最终Boss，获得【拯救世界】称号，你们打不赢的来膜拜我吧~"
    };

    /// <summary>
    /// One link per stage, in the same order as copyTitleStr.
    /// </summary>
    string[] urlCopyStr =
    {
             "http://share.example/share/01.html",
             "http://share.example/share/02.html",
             "http://share.example/share/03.html",
             "http://share.example/share/04.html",
             "http://share.example/share/05.html",
             "http://share.example/share/06.html",
             "http://share.example/share/07.html",
             "http://share.example/share/08.html",
             "http://share.example/share/09.html"
    };
    string[] stageTitleStr =
    {
             "2016猴年最火爆塔防手游，还不来玩你就OUT了！",
             "据说10个人有9个都赢不了这关，我是第10个，你是第几个？",
             "我都快通关了，获得【击败全球90%玩家】的成就，来挑战我啊~"
    };
    string urlStageStr= "http://share.example/share/00.html";
    void Awake() {
        noFight =
         new string[] {
             Language.Get("SharePanel.1"),Language.Get("SharePanel.2"),
            Language.Get("SharePanel.3") ,Language.Get("SharePanel.4")
        };
        Fight = new string[] {
              Language.Get("SharePanel.5") ,Language.Get("SharePanel.6") ,
             Language.Get("SharePanel.7") ,Language.Get("SharePanel.8")
        };
        noFightTitle = Language.Get("SharePanel.9");
        fightTitle = Language.Get("SharePanel.10");
        copyTitleStr = new string[]{Language.Get("SharePanel.11"),Language.Get("SharePanel.12"),

             Language.Get("SharePanel.13"), Language.Get("SharePanel.14"), 
             Language.Get("SharePanel.15"), Language.Get("SharePanel.16"),

             Language.Get("SharePanel.17"), Language.Get("SharePanel.18"),
             Language.Get("SharePanel.19")
};
        stageTitleStr = new string[]{Language.Get("SharePanel.20"), Language.Get("SharePanel.21"),
           Language.Get("SharePanel.22") };
        title_txt.GetComponent<Text>().text = Language.Get("SharePanel.23");
        // Renaming the parent lets shareCallBack find it with GameObject.Find to parent the prize
        // popup.
        transform.parent.name = "ShareCompCanvas";
       // The float Random.Range includes both ends, so num lies in [0, 3.9] and the int cast
       // truncates it to 0–3, valid for the four-entry noFight and Fight; for example 3.9 becomes
       // 3. The second draw gives 0–2 for the three-entry stageTitleStr.
       float num= UnityEngine.Random.Range(0, 3.9f);
        contentIndex = (int)num;
        num = UnityEngine.Random.Range(0, 2.9f);
        contentIndex1 = (int)num;
        isCreated = true;
    }
    /// <summary>
    /// 代表通关分享
    /// </summary>
    public int CopyID {
        get {
            return copyID;
        }
        // Setting the id immediately refreshes the picture and the reward label, so assign it once
        // the id is final.
        set {
            copyID = value;
            initUI();
        }
    }
    /// <summary>
    /// panel中的camera分享
    /// </summary>
    public void setCamera() {
        transform.parent.gameObject.GetComponent<Canvas>().renderMode = RenderMode.ScreenSpaceCamera;
        transform.parent.gameObject.GetComponent<Canvas>().worldCamera = Camera.main;
    }
    private void initUI() {
        // The label shows 30 while the first-share flag is still 0 and 5 afterwards: shareCity for
        // the general share, isFirst of the stage record otherwise.
        if (copyID == -1) {
            bgTweenIn();
            getSpar.text = DataPort.user.data.shareCity==0?"30":"5";
        }
        else {
            bgTweenIn2();
            User_copy user = DataPort.copy.GetSection(copyID);
                getSpar.text = user.isFirst == 0?"30":"5";
        }
    }
    /// <summary>
    /// 分享截屏
    /// </summary>
    private void bgTweenIn() {

        // Without a ScreenShots instance the prefab's image stays; otherwise the whole captured
        // texture becomes a centre-pivoted sprite.
        if (ScreenShots.Instance) {
            Sprite sprite = Sprite.Create(ScreenShots.Instance.screenShot, new Rect(0, 0, ScreenShots.Instance.screenShot.width, ScreenShots.Instance.screenShot.height), new Vector2(0.5f, 0.5f));
            screenshot.sprite = sprite;
        }
    }
    /// <summary>
    /// 关卡分享截屏
    /// </summary>
    private void bgTweenIn2() {
        // For example copyID 1003 loads icon/screenshot/1003.
        Sprite sprite = Func.getResourcesImage("icon/screenshot/"+copyID);
        Debuger.Log(sprite+","+copyID);
        screenshot.sprite = sprite;
    }

    /// <summary>
    /// Coroutine that loads ScreenshotDefend.jpg from persistentDataPath and cuts a band sized from
    /// the screen. The general share starts at 30% of the height and takes 55%; on a
    /// 1920-pixel-high screen that is y 576, height 1056. A stage share starts at 35% and takes
    /// 50%.
    /// </summary>
    private IEnumerator WaitLoad() {
        WWW wwwTexture = new WWW("file:///" + Application.persistentDataPath + "/ScreenshotDefend.jpg");
        yield return wwwTexture;
        Rect re;
        if (copyID == -1) {
            re= new Rect(0, Screen.height*0.3f, Screen.width, Screen.height*0.55f);
        }else {
            re = new Rect(0, Screen.height*0.35f, Screen.width, Screen.height*0.5f);
        }
        Sprite sp = Sprite.Create(wwwTexture.texture, re, new Vector2(0.5f, 0.5f));
        screenshot.sprite = sp;
        Destroy(sp);
        sp = null;
        wwwTexture.Dispose();
    }
    public void onClickClose() {
        if (SoundManage.single) {
            SoundManage.single.PlaySoundEF(SoundManage.NAME_EF_BACK);
        }
        // Destroy takes effect at the end of the frame, so the following lines still run.
        Destroy(transform.parent.gameObject);
        screenshot.sprite = null;
        isCreated = false;
    }
	
	public void onClickShare1(){
        if (SoundManage.single) {
            SoundManage.single.PlaySoundEF(SoundManage.NAME_EF_CLICK);
        }
        index = 0;
        if (copyID == -1) {
            // A general share is refused once any of the user's shareNum counters is 1 or more.
            if (shareComplete(DataPort.user.data.shareNum)) {
                TipPanel.showTip(Language.Get("SharePanel.24"));
                return;
            }
            InitShareSDK.TryShareMessage(PlatformType.Facebook, null, noFightTitle, this,copyID);
        }else {
            User_copy copy = DataPort.copy.GetSection(copyID);
            if (shareComplete(copy.shareArr)) {
                TipPanel.showTip(Language.Get("SharePanel.25"));
                return;
            }
            InitShareSDK.TryShareMessage(PlatformType.Facebook, null, fightTitle, this, copyID);
        }
	}
	public void onClickShare2(){
        if (SoundManage.single) {
            SoundManage.single.PlaySoundEF(SoundManage.NAME_EF_CLICK);
        }
        index = 1;
        if (copyID == -1) {
            if (shareComplete(DataPort.user.data.shareNum)) {
                TipPanel.showTip(Language.Get("SharePanel.24"));
                return;
            }
            InitShareSDK.TryShareMessage(PlatformType.Twitter, noFight[contentIndex], noFightTitle, this, copyID);
        }else {
            User_copy copy = DataPort.copy.GetSection(copyID);
            if (shareComplete(copy.shareArr)) {
                TipPanel.showTip(Language.Get("SharePanel.25"));
                return;
            }
            InitShareSDK.TryShareMessage(PlatformType.Twitter, Fight[contentIndex], fightTitle, this, copyID);
        }
	}
	public void onClickShare3(){
        if (SoundManage.single) {
            SoundManage.single.PlaySoundEF(SoundManage.NAME_EF_CLICK);
        }
        index = 2;
        if (copyID == -1) {
            if (shareComplete(DataPort.user.data.shareNum)) {
                TipPanel.showTip(Language.Get("SharePanel.24"));
                return;
            }
            // The general WeChat share uses the random stage title and the single stage link. The
            // stage branch takes both by copyID - 1001, so copyID 1001 uses entry 0.
            InitShareSDK.TryShareMessage(PlatformType.WeChatMoments, noFight[contentIndex], stageTitleStr[contentIndex1], this, copyID, urlStageStr);
            
        }else {
            User_copy copy = DataPort.copy.GetSection(copyID);
            if (shareComplete(copy.shareArr)) {
                TipPanel.showTip(Language.Get("SharePanel.25"));
                return;
            }
            InitShareSDK.TryShareMessage(PlatformType.WeChatMoments, Fight[contentIndex],copyTitleStr[copyID-1001], this, copyID, urlCopyStr[copyID - 1001]);
            
        }
	}
    /// <summary>
    /// Returns true at the first counter that parses to 1 or more, and false for an empty or
    /// all-zero array. int.Parse throws FormatException on a non-numeric entry.
    /// </summary>
    private bool shareComplete(string[] shareArr) {
        int length = shareArr.Length;
        for(int i = 0; i < length; i++) {
            if(int.Parse(shareArr[i]) >= 1) {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Success claims the reward. Failure only shows a tip, with a client or network hint for
    /// WeChat Moments. Cancel is logged, and other states do nothing.
    /// </summary>
    public void ShareResultHandler(ResponseState state, PlatformType type, Hashtable shareInfo, Hashtable error, bool end) {
        Debuger.Log(" =============== ShareResultHandler");
        UnityEngine.Debug.Log("ALL result:  " + MiniJSON.jsonEncode(error));
        UnityEngine.Debug.Log("ALL state:  " + state);
        if (FirstBG.single && copyID == -1) {
            FirstBG.single.hideOrShowPanel(true);
        }
        if (state == ResponseState.Success) {
            Debuger.Log("share result :");
            Debuger.Log(MiniJSON.jsonEncode(shareInfo));
            addSharePrize();
        }
        else if (state == ResponseState.Fail) {
            Debuger.Log("fail! error msg = " + error["msg"] + "; error stack = " + error["stack"]);
            if(type == PlatformType.WeChatMoments) {
                TipPanel.showTip("Share failed:Please check whether the installation of client or network");
            }else {
                TipPanel.showTip("Share failed");
            }
        }
        else if (state == ResponseState.Cancel) {
            Debuger.Log("cancel !");
        }
    }
    /// <summary>
    /// The server receives the platform index and copyID; its reply goes to shareCallBack.
    /// </summary>
    private void addSharePrize() {
        LitJson.JsonData dd = new LitJson.JsonData();
        dd["index"] = index;
        dd["copyID"] = copyID;
        SocketController.api("Share.shareCompletePrize", dd, shareCallBack);
    }
    private void shareCallBack(LitJson.JsonData obj) {
        Debuger.Log(" =============== shareCallBack恭喜获得钻石");
        // The reply's num field is the granted amount, shown in a popup under the renamed
        // ShareCompCanvas.
        getNum = int.Parse(obj["num"].ToString());
        PanelGetPrize.ShowGetPrize(Language.Get("SharePanel.26"), "icon/cost/spar6",getNum,GameObject.Find("ShareCompCanvas"));
        // Only a stage share refreshes the battle UI's gold and diamond display; this needs an
        // object tagged FightUI that carries a FightUI component.
        if(copyID != -1) {
            GameObject.FindWithTag("FightUI").GetComponent<FightUI>().updateUser(DataPort.user.data.gold, DataPort.user.data.spar);
        }
    }
}
