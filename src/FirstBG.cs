/*
 * Drives the main-menu screen's transitions between a lower fight view and a raised city view. It
 * does this by tweening this object and ui2Move between the Y recorded in Awake and a fixed raised
 * Y, and by swapping one panel prefab (property or skill) loaded from Resources. The static
 * isTween flag and the enabledBar input blocker guard these transitions. The transition methods
 * set both, and the tween completion callbacks (TweenEnd, tweenendup, TweenEndDown,
 * TweenEndProtUp) clear them. Menu buttons reach clickMenuCity, clickMenuHero, clickMenuFight,
 * clickMenuSkill and clickMenuBag through BtnArrSwitch, and each picks a path from currSelectBtnID
 * and whether PanelProterty exists. bg2 and several CanvasGroups fade through iTween ValueTo
 * callbacks on this script.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using LitJson;

public class FirstBG : MonoBehaviour {
   
	/// <summary>
	/// Static, so it is shared by every instance. While it is true, hideOrShowPanel,
	/// funcToProperty, EF_ProtertyToCity and both close methods return at once; TweenEnd,
	/// tweenendup and TweenEndDown set it back to false.
	/// </summary>
	public static bool isTween = false;
    /// <summary>
    /// Set by the menu handlers: 1 city, 2 hero, 3 fight, 4 skill. The value 3 decides whether hero
    /// and skill first rise out of the fight view, and, together with MainSelectCopy.SelectID 9,
    /// whether pet and tower stay hidden.
    /// </summary>
    public int currSelectBtnID;
    //原始的Y位置 
    float oldY;
    //上升位置
    float toY;
    //pet原始位置
    float oldPetY;
    [SerializeField] GameObject starItem;           //星星靶子
    [SerializeField]
    private GameObject endLessComp;
    [SerializeField] public GameObject panel1;             //主面板1
    [SerializeField] GameObject topMenu;    //顶部菜单
    [SerializeField] GameObject YWCJ; //怨王成就

	/// <summary>
	/// Holds whichever prefab loadPropertyOrSkill instantiated last, the skill panel included. Its
	/// being non-null is what the menu handlers test to choose between opening a panel and
	/// replacing one.
	/// </summary>
	[HideInInspector] public GameObject PanelProterty;     //属性面板
    [SerializeField] HeroObj hero;          //角色对象
    [SerializeField] HeroObj tower;         //塔对象
    [SerializeField] HeroObj pet;           //提亚那对象
    [SerializeField] GameObject bg2;        //背景2
    bool isLostPanel = false;    //是否是失败面板
    [SerializeField] GameObject ui2Move;
    [SerializeField] GameObject ui2ActivContainer;
    /// <summary>
    /// Shown at the start of each transition so clicks cannot start a second tween, and hidden
    /// again by the completion callbacks.
    /// </summary>
    [SerializeField] GameObject enabledBar;    //屏蔽事件(常开)
    [SerializeField] GetCoinLeave getCoinLeave;
	/// <summary>
	/// True after fightToCity, fightToUp or setFightLosePanel, false after the "down" event;
	/// hideOrShowPanel only toggles panel1 while it is true.
	/// </summary>
	private bool isUp = false;	//是否是城镇层
    [SerializeField] GameObject[] btnArr;  //开始按钮
    public GameObject menuBtnComp; //菜单按钮
    public BtnArrSwitch btnArrManage;
    /// <summary>
    /// Set in Awake and cleared in OnDestroy, so it is valid only while this menu exists.
    /// </summary>
    public static FirstBG single;
    [SerializeField]
	private BtnGoEndLess btnGoLess;
    public GameObject barTongYongA_txt;
    public GameObject barTongYongB_txt;
    public Transform buttonPanel;

    public HeroObj Hero {
        get {
            return hero;
        }
    }

    public HeroObj Tower {
        get {
            return tower;
        }
    }

    public HeroObj Pet {
        get {
            return pet;
        }
    }

	void Awake() {
		Global.status = 1;

		this.barTongYongA_txt.GetComponent<Text>().text = Language.Get("FirstBG.1");
		this.barTongYongB_txt.GetComponent<Text> ().text = Language.Get ("FirstBG.2");
        
        Time.timeScale = 1;
        this.enabledBar.gameObject.SetActive(false);
		TeachManager.teachID = DataPort.user.data.teachID;
        // The starting Y is cached before any tween moves the object; the "down" event tweens back
        // to this value.
        this.oldY = base.gameObject.transform.localPosition.y;
        this.oldPetY = this.ui2Move.gameObject.transform.localPosition.y;
        // Raised local Y shared by the up tweens and the instant snap in setFightLosePanel.
        this.toY = 420;
        single = this;
        // Each action pairs with the button at the same index in btnArr, so the two arrays must
        // stay in the same order.
        System.Action[] actionArr = new System.Action[] {clickMenuCity, clickMenuHero, clickMenuFight, clickMenuSkill, clickMenuBag};
        btnArrManage = new BtnArrSwitch(btnArr, actionArr, new int[] { 3, 5 });
        btnArrManage.setBtnStatus(1);
        // Coming back from a fight straight into the property view skips the lower view. Otherwise
        // the menu starts lowered, with panel1 inactive and at alpha 0 so its later fade-in starts
        // from transparent.
        if(MainSelectCopy.isToProperty) {
            this.setFightLosePanel();
        }else {
            AdsGoogle.single.LoadInterstitial();
            this.isUp = false;
            this.bg2.gameObject.SetActive(false);
            topMenu.gameObject.SetActive(false);
            YWCJ.gameObject.SetActive(false);
            this.panel1.gameObject.GetComponent<CanvasGroup>().alpha = 0;
            this.panel1.gameObject.SetActive(false);
            if(this.starItem) {
                this.starItem.gameObject.SetActive(true);
            }
            if(this.endLessComp) {
                this.endLessComp.gameObject.SetActive(true);
            }
            if(this.ui2ActivContainer) {
                this.ui2ActivContainer.gameObject.SetActive(true);
            }
        }
        this.buttonPanel.gameObject.GetComponent<IAdjustable>().adjust();
    }

    void Start() {
        // Tutorial steps that this screen satisfies just by opening are passed here if they are
        // the next ones due. After that, the fight and skill menu buttons are handed to
        // TeachManager as targets.
        if (TeachManager.isNextMy(TeachManager.BtnGoFight2)) {
            TeachManager.passMission(TeachManager.BtnGoFight2);
        }
       
        
        if (TeachManager.isNextMy(TeachManager.BtnCloseGold)) {
            TeachManager.passMission(TeachManager.BtnCloseGold);
        }
        if(DataPort.pet.GetRoleLv() >= 3 && TeachManager.isNextMy(TeachManager.BtnHeroLvUp)) {
            TeachManager.passMission(TeachManager.BtnHeroLvUp);
        }
        TeachManager.doMission(TeachManager.BtnM_ToFight, this.menuBtnComp.transform.Find("btns/btn_fight").gameObject);
        TeachManager.doMission(TeachManager.BtnM_Skill, this.menuBtnComp.transform.Find("btns/btn_skill").gameObject);
    }

    public void onActivity() {
        // The coin panel shows only while the play button is hidden, which is the case outside the
        // fight view, since clickMenuFight is what activates it.
        if(MainSelectCopy.single != null && !MainSelectCopy.single.playBtn.gameObject.activeSelf && this.getCoinLeave.gameObject) {
            this.getCoinLeave.show();
        }
    }

    /// <summary>
    /// Since the first check already covers the third, the result is false only when SelectID is 9
    /// and no panel is loaded. Example: SelectID 9, PanelProterty null and currSelectBtnID 3 leave
    /// both hidden. Hiding also calls setShow(false), but showing only reactivates the object, so
    /// setShow(true) is left to the callers.
    /// </summary>
    public void showHidePetTower() {
        bool isShowPetTower = false;
        if(MainSelectCopy.SelectID != 9) {
            isShowPetTower = true;
        }
        if(this.PanelProterty) {
            isShowPetTower = true;
        }
        if(this.currSelectBtnID == 3 && MainSelectCopy.SelectID != 9) {
            isShowPetTower = true;
        }
        if(this.pet) {
            if(!isShowPetTower) {
                this.Pet.setShow(false);
                this.pet.gameObject.SetActive(false);
            }else {
                this.pet.gameObject.SetActive(true);
            }
        }
        if(this.tower) {
            if(!isShowPetTower) {
                this.Tower.setShow(false);
                this.tower.gameObject.SetActive(false);
            }else {
                this.tower.gameObject.SetActive(true);
            }
        }
    }

    public void hideOrShowPanel(bool isShow) {
        if(FirstBG.isTween) {
            return;
        }
        // A loaded panel takes precedence over panel1, and panel1 is touched only in the raised
        // view.
        if(this.PanelProterty) {
            this.PanelProterty.gameObject.SetActive(isShow);
        }else if(this.panel1 && this.isUp) {
            this.panel1.gameObject.SetActive(isShow);
        }

        if(this.hero) {
            this.hero.gameObject.SetActive(isShow);
        }
        if(this.pet) {
            // Keeps pet and tower hidden when showing in the fight view with SelectID 9, matching
            // the rule in showHidePetTower.
            if(MainSelectCopy.SelectID == 9 && isShow && this.currSelectBtnID == 3) {
                this.pet.gameObject.SetActive(false);
            }else {
                this.pet.gameObject.SetActive(isShow);
            }
        }
        if(this.tower) {
            if(MainSelectCopy.SelectID == 9 && isShow && this.currSelectBtnID == 3) {
                this.tower.gameObject.SetActive(false);
            }else {
                this.tower.gameObject.SetActive(isShow);
            }
        }
    }

    public void setFightLosePanel() {
        this.topMenu.gameObject.SetActive(true);
        this.YWCJ.gameObject.SetActive(true);
        // Snaps, without tweening, to the raised view. ui2Move is given this object's x and z
        // together with toY.
        Vector3 oldPos = new Vector3(this.gameObject.transform.localPosition.x, this.gameObject.transform.localPosition.y, this.gameObject.transform.localPosition.z);
        this.gameObject.transform.localPosition = new Vector3(oldPos.x, this.toY, oldPos.z);
        this.ui2Move.transform.localPosition = new Vector3(oldPos.x, this.toY, oldPos.z);
        // Runs the end-of-rise cleanup at once, because no up tween is running to call it.
        this.TweenEndUp(true);
        this.OnLoseAndroidToProperty("prefab/firstPanel/PanelProterty");
       
        Debuger.Log("IDDIDIDIDI    " + DataPort.user.data.teachID);
        bool isShowBuy = false;
        // The first visit after the tutorial is complete shows the buy panel and tells the server
        // to advance the mission. It also increments the local teachID, so this branch does not
        // repeat.
        if(DataPort.user.data.teachID == TeachManager.teachComplete) {
            isShowBuy = true;
            PanelBuyEquip.ShowPanel(2);
            JsonData obj = new JsonData();
            SocketController.api("Mission.nextMission", obj);
            DataPort.user.data.teachID += 1;
        }else if(MainSelectCopy.isLose && DataPort.user.data.teachID > TeachManager.teachComplete) {
            System.Random rand = new System.Random();
            // Next(100) returns 0 to 99, so values 0 to 10 (11 of 100) show the buy panel. Values
            // 11 to 41 (31 of 100, since an int at most 41.5 is at most 41) may show an
            // interstitial ad.
            int randNum = rand.Next(100);
            Debuger.Log("随机数:" + randNum);
            if(randNum <= 10) {
                isShowBuy = true;
                PanelBuyEquip.ShowPanel(2);
            }else if(randNum <= 41.5f && !isShowBuy && AdsGoogle.single.IsReadyInterstitial()) {
                // The last ad time is stored per uid with a default of "0", so the first check
                // always passes the 480 threshold on TimerGlobal.SEVER_TIME.
                long lastGoogleTime = long.Parse(PlayerPrefs.GetString("googleAds" + DataPort.user.data.uid, "0"));
                if(TimerGlobal.SEVER_TIME - lastGoogleTime > 480L) {
                    AdsGoogle.single.ShowInterstitial();
                    PlayerPrefs.SetString("googleAds" + DataPort.user.data.uid, TimerGlobal.SEVER_TIME.ToString());
                }
            }
        }
        this.isUp = true;
    }


    void OnToSkill(bool _tweenUp = false) {
        this.OnLoseAndroidToProperty("prefab/firstPanel/PanelSkill", _tweenUp);
    }

	/// <summary>
	/// 从战斗跳转页面
	/// </summary>
	public void OnLoseAndroidToProperty(string url = "prefab/firstPanel/PanelProterty", bool _tweenUp = false) {
        // Unlike funcToProperty, this does not check isTween first.
        this.enabledBar.gameObject.SetActive(true);
		FirstBG.isTween = true;
		MainSelectCopy.setParticlesVisible (false);
		this.panel1.gameObject.GetComponent<CanvasGroup>().alpha = 0;
		this.panel1.gameObject.SetActive (false);
		Transform tranParent = this.gameObject.transform.parent.transform;
        this.loadPropertyOrSkill(url, tranParent, _tweenUp);
        this.showBG2();
		this.showHidePetTower ();
		this.Hero.setShow (true);
		this.Tower.setShow (true);
		this.Pet.setShow (true);
		if(this.getCoinLeave) {
            this.getCoinLeave.show();
        }
        // Started by name, so the coroutine method name must stay in step. After 0.2 s
        // TweenEndProtUp clears isTween and the blocker, even if the 1 s slide from
        // loadPropertyOrSkill is still running. That slide calls TweenEndProtUp again when it
        // ends.
        base.StartCoroutine("delayTweenEndUp");
    }

    IEnumerator delayTweenEndUp() {
        yield return new WaitForSeconds(0.2f);
        this.TweenEndProtUp();
    }

	public void getFirstBGEvent(string str) {
		// Only "up" and "down" are handled; any other string does nothing.
		if (str == "up") {
			this.fightToCity ();
		} else if (str == "down") {
            this.isUp = false;
            // Opposing up tweens are stopped first, so two MoveTo tweens do not pull the same
            // objects toward different Y values.
            try {
				iTween.StopByName("tweenUpBG");
				iTween.StopByName("tweenUpPet");	
			}catch(System.Exception) {
			}
			this.topMenu.gameObject.SetActive(false);
			this.YWCJ.gameObject.SetActive(false);

			Hashtable hash = new Hashtable ();
			hash.Add ("time", 1);
			hash.Add ("name","tweenDownBG");
			hash.Add ("islocal",true);
			hash.Add("y", this.oldY);
			hash.Add ("oncomplete", "TweenEndDown");
			// The same hash, and so the same tween name, is given to both objects, so one
			// StopByName stops both. Only this object's tween has a handler for TweenEndDown.
			iTween.MoveTo (this.gameObject, hash);
            hideBG2();
			iTween.MoveTo (this.ui2Move.gameObject, hash);
			try {
				iTween.StopByName("upStarItem");
				iTween.StopByName("upPanel1");
			}catch(System.Exception) {
			}
			FirstBG.isTween = true;
            // These objects were deactivated by tweenendup at the end of the last rise, so they
            // must be active again before they fade back in.
            this.starItem.gameObject.SetActive(true);
			this.endLessComp.gameObject.SetActive(true);
			this.enabledBar.gameObject.SetActive(true);
			if (this.ui2ActivContainer) {
				this.ui2ActivContainer.gameObject.SetActive(true);
			}
            // The star group fades in over 0.2 s while panel1 fades out over 0.5 s, both driven by
            // callbacks on this script.
            iTween.ValueTo(this.starItem,iTween.Hash("from",0,"name","downStarItem","to",1,"time",0.2,"onupdate","OnUpdateTweenItem","onupdatetarget",gameObject));
			iTween.ValueTo(this.panel1,iTween.Hash("from",1,"name","downPanel1","to",0,"time",0.5,"onupdate","OnUpdateTweenPanel","onupdatetarget",gameObject));
		}
	}

   
    //从战斗至城镇
    private void fightToCity() {
        // Mirrors the "down" branch. It rises to toY over 1 s and ends in TweenEndUp, which
        // deactivates the star group after it has faded out in 0.2 s.
        this.isUp = true;
        try {
            iTween.StopByName("tweenDownBG");
            iTween.StopByName("tweenDownPet");
        }catch(System.Exception) {
        }
        this.topMenu.gameObject.SetActive(true);
        this.YWCJ.gameObject.SetActive(true);
        Hashtable hash = new Hashtable();
        hash.Add("time",1);
        hash.Add("name","tweenUpBG");
        hash.Add("islocal",true);
        hash.Add("y", this.toY);
        hash.Add("oncomplete","TweenEndUp");
        iTween.MoveTo(this.gameObject,hash);
        iTween.MoveTo(this.ui2Move.gameObject,hash);
        try {
            iTween.StopByName("downStarItem");
            iTween.StopByName("downPanel1");
        }catch(System.Exception) {
        }
        this.enabledBar.gameObject.SetActive(true);
        // panel1 must be active before its 1 s fade from 0 to 1 can be seen.
        this.panel1.gameObject.SetActive(true);
        this.showBG2();
        FirstBG.isTween = true;
		iTween.ValueTo(this.starItem, iTween.Hash("from", 1, "name", "upStarItem", "to", 0, "time", 0.2, "onupdate", "OnUpdateTweenItem", "onupdatetarget", gameObject));
		iTween.ValueTo(this.panel1,iTween.Hash("from",0,"name","upPanel1","to",1,"time",1,"onupdate","OnUpdateTweenPanel","onupdatetarget",gameObject));
    }
    //至上文
    private void fightToUp() {
        // Same rise as fightToCity, but without panel1 or bg2. It is used when hero or skill is
        // opened from the fight view and a panel slides in over the raised area.
        this.isUp = true;
        try {
            iTween.StopByName("tweenDownBG");
            iTween.StopByName("tweenDownPet");
        }catch(System.Exception) {
        }
        this.topMenu.gameObject.SetActive(true);
        this.YWCJ.gameObject.SetActive(true);
        Hashtable hash = new Hashtable();
        hash.Add("time",1);
        hash.Add("name","tweenUpBG");
        hash.Add("islocal",true);
        hash.Add("y", this.toY);
        hash.Add("oncomplete","TweenEndUp");
        iTween.MoveTo(this.gameObject,hash);
        iTween.MoveTo(this.ui2Move.gameObject,hash);
        try {
            iTween.StopByName("downStarItem");
            iTween.StopByName("downPanel1");
        }catch(System.Exception) {
        }
        this.enabledBar.gameObject.SetActive(true);
        FirstBG.isTween = true;
        iTween.ValueTo(this.starItem,iTween.Hash("from",1,"name","upStarItem","to",0,"time",0.2,"onupdate","OnUpdateTweenItem","onupdatetarget",gameObject));
	}


	/// <summary>
	/// iTween onupdate callback; value is the interpolated alpha.
	/// </summary>
	private void OnUpdateTweenPanel(float value) {
		if (this.panel1) {
			this.panel1.gameObject.GetComponent<CanvasGroup> ().alpha = value;
		}
	}

	/// <summary>
	/// One value drives every listed CanvasGroup, so these groups always fade in step with each
	/// other.
	/// </summary>
	private void OnUpdateTweenItem(float value) {
        if(this.starItem) {
            this.starItem.gameObject.GetComponent<CanvasGroup>().alpha = value;
        }
        if(this.endLessComp) {
			this.endLessComp.gameObject.GetComponent<CanvasGroup> ().alpha = value;
        }
        if(this.ui2ActivContainer) {
            this.ui2ActivContainer.gameObject.GetComponent<CanvasGroup>().alpha = value;
        }
		if (MainSelectCopy.single.bgLoad) {
			MainSelectCopy.single.bgLoad.gameObject.GetComponent<CanvasGroup> ().alpha = value;
		}
	}

	public void funcToProperty(bool _tweenUp = false) {
		if (FirstBG.isTween) {
            return;
        }
        this.enabledBar.gameObject.SetActive(true);
        FirstBG.isTween = true;
        this.panel1.gameObject.GetComponent<CanvasGroup>().alpha = 0;
        this.panel1.gameObject.SetActive(false);
        Transform tranParent = this.gameObject.transform.parent.transform;
        this.loadPropertyOrSkill("prefab/firstPanel/PanelProterty", tranParent, _tweenUp);
        // The world Y is read before the local offset is applied. The move below has no islocal,
        // so iTween returns the panel to this same world Y.
        float oldY = PanelProterty.transform.position.y;
		try {
			iTween.StopByName("closeProperty");
		}catch(System.Exception) {
		}
        // Places the panel at local Y 1190 so that it drops into place with easeOutQuart over 0.5
        // s.
        this.PanelProterty.transform.localPosition = new Vector3(this.PanelProterty.transform.localPosition.x, 1190.00f, this.PanelProterty.transform.localPosition.z);
        Hashtable hash = new Hashtable();
        hash.Add("easetype",iTween.EaseType.easeOutQuart);
        hash.Add("time",0.5);
        hash.Add("y",oldY);
        hash.Add("name","toProperty");
        hash.Add("oncomplete","TweenEndProtUp");
        hash.Add("oncompletetarget",gameObject);
        iTween.MoveTo(this.PanelProterty,hash);
        // GameObject.Find looks the play button up by name across the scene; SendMessage then
        // switches its mode.
        GameObject.Find("BtnPlayGame").SendMessage("SetType",PlayBtn.TypeProperty);
        this.showBG2();
		this.showHidePetTower ();
		this.Hero.setShow (true);
		this.Tower.setShow (true);
		this.Pet.setShow (true);
		if (this.getCoinLeave) {
            this.getCoinLeave.show();
        }
        MainSelectCopy.setParticlesVisible(false);
    }

	public void OnClickToProperty() {
		this.btnArrManage.initSelect (2);
	}

	#region  背景2淡入
    private void showBG2() {
        // Returns early if already fully visible. Otherwise it restarts from 0.05, so a half-faded
        // bg2 (say alpha 0.6) jumps to 0.05 and then rises to 1 over 0.5 s.
        if(this.bg2.gameObject.GetComponent<CanvasGroup>().alpha >= 1) {
            return;
        }
        this.bg2.gameObject.GetComponent<CanvasGroup>().alpha = 0.05f;
        this.bg2.gameObject.SetActive(true);
        try {
            iTween.StopByName("hideBg2");
        }catch(System.Exception) {
        }
        iTween.ValueTo(this.bg2,iTween.Hash("oncomplete","bg2TweenEnd","oncompletetarget",gameObject,"from",0.05f,"name","showBg2","to",1f,"time",0.5,"onupdate","upBg2Alpha","onupdatetarget",gameObject));
    }
	#endregion

	#region  背景2淡出
    private void hideBG2() {
        // The background loader is made visible even when bg2 is already transparent and the
        // method returns early.
        if(MainSelectCopy.single) {
            MainSelectCopy.single.setBGLoadVisible(true);
        }
        if(this.bg2.gameObject.GetComponent<CanvasGroup>().alpha <= 0) {
            return;
        }
        // Forced to 1 so that the fade always runs the full 1 to 0 range over 0.5 s.
        this.bg2.gameObject.GetComponent<CanvasGroup>().alpha = 1;
        try {
            iTween.StopByName("showBg2");
        }catch(System.Exception) {
        }
        iTween.ValueTo(this.bg2,iTween.Hash("oncomplete","bg2TweenEnd","oncompletetarget",gameObject,"from",1,"name","hideBg2","to",0,"time",0.5,"onupdate","upBg2Alpha","onupdatetarget",gameObject));
    }
    private void upBg2Alpha(float value) {
        if(this.bg2 != null) {
            this.bg2.gameObject.GetComponent<CanvasGroup>().alpha = value;
        }
    }

    /// <summary>
    /// Runs after both fades. Only a fade-out ends at alpha 0, so only that case deactivates bg2.
    /// </summary>
    private void bg2TweenEnd() {
        float alpha = this.bg2.gameObject.GetComponent<CanvasGroup>().alpha;
        if(alpha == 0) {
            this.bg2.gameObject.SetActive(false);
        }
        if(alpha <= 0 && MainSelectCopy.single) {
            MainSelectCopy.single.setBGLoadVisible(true);
        }
    }
	#endregion


    #region  从属性界面返回
    public void EF_ProtertyToCity() {
        if (FirstBG.isTween) {
            return;
        }
        this.enabledBar.gameObject.SetActive(true);
        // Destroying the panel and clearing the field marks the state as having no panel, which is
        // what the menu handlers test.
        if (this.PanelProterty) {
            Destroy(this.PanelProterty);
            this.PanelProterty = null;
        }
        try {
            iTween.StopByName("toProperty");
        }catch(System.Exception) {
        }
        FirstBG.isTween = true;
        this.showBG2();
        this.panel1.gameObject.SetActive(true);
        // The 0.5 s fade of panel1 ends in TweenEnd, which clears isTween and the blocker.
        iTween.ValueTo(this.panel1,iTween.Hash("oncomplete","TweenEnd","oncompletetarget",gameObject,"from",0,"name","closeProperty","to",1,"time",0.5,"onupdate","OnUpdateTweenPanel","onupdatetarget",gameObject));
		MainSelectCopy.setParticlesVisible (false);
		// Pet and tower are activated here without the SelectID check in showHidePetTower.
		this.tower.gameObject.SetActive (true);
		this.pet.gameObject.SetActive (true);
		this.Hero.setShow (true);
		this.Tower.setShow (true);
		this.Pet.setShow (true);
    }
	#endregion

	#region 按钮关闭属性面板
	/// <summary>
	/// Sets isTween and the blocker, but starts no tween that clears them. A caller must follow
	/// with a transition whose callback does; clickMenuFight does this with the "down" event.
	/// </summary>
	public void OnClickCloseForProterty(bool isShowBG2) {
		if (FirstBG.isTween) {
			return;
		}
		this.enabledBar.gameObject.SetActive(true);
        if (this.PanelProterty) {
			Destroy(this.PanelProterty);
            this.PanelProterty = null;
        }
        try {
            iTween.StopByName("toProperty");
        }catch(System.Exception) {
        }
        FirstBG.isTween = true;
		this.panel1.gameObject.SetActive (false);
        // bg2 is faded in only when asked for and when it is fully transparent at the time.
        if(isShowBG2 && this.bg2.gameObject.GetComponent<CanvasGroup>().alpha <= 0) {
            this.showBG2();
        }
		MainSelectCopy.setParticlesVisible (false);
		this.showHidePetTower ();
    }
	#endregion

	#region 按钮关闭属性面板(失败页面进入)
	public void OnClickCloseForProtertyLose() {
		if (FirstBG.isTween) {
			return;
		}
		if (this.PanelProterty) {
			Destroy(this.PanelProterty);
			this.PanelProterty = null;
		}
		try {
			iTween.StopByName("toProperty");
		}catch(System.Exception) {
		}
		// The flag is set and then cleared straight away by TweenEnd, because no tween follows.
		// bg2 is then hidden without a fade, and particles are turned back on.
		FirstBG.isTween = true;
		this.TweenEnd();
        if(MainSelectCopy.single) {
            MainSelectCopy.single.setBGLoadVisible(true);
        }
        this.bg2.gameObject.SetActive(false);
		MainSelectCopy.setParticlesVisible (true);
		this.showHidePetTower ();
	}
	#endregion

	public void TweenEnd() {
        FirstBG.isTween = false;
        this.enabledBar.gameObject.SetActive(false);
    }

    /// <summary>
    /// Completion target of the panel slide tweens; when the add-gold tutorial step is next, it
    /// points that step at the top bar's gold object.
    /// </summary>
    public void TweenEndProtUp() {
        if(TeachManager.isNextMy(TeachManager.BtnAddGold)) {
            GameObject viewObj = GameObject.Find("CanvasUI2").transform.Find("topBar/gold").gameObject;
            TeachManager.doMission(TeachManager.BtnAddGold, viewObj.gameObject);
        }
        this.TweenEnd();
    }

    /// <summary>
    /// iTween oncomplete calls by name with no arguments, so this overload is the one the up tweens
    /// reach. setFightLosePanel uses the bool overload.
    /// </summary>
    public void TweenEndUp() {
        this.tweenendup();
    }

    public void TweenEndUp(bool isLose) {
        this.tweenendup(isLose);
    }

    /// <summary>
    /// At the end of the rise, the star, endless and activity groups, which have faded to 0, are
    /// deactivated.
    /// </summary>
    private void tweenendup(bool isLose = false) {
        this.enabledBar.gameObject.SetActive(false);
		this.starItem.gameObject.SetActive (false);
        if(this.endLessComp) {
            this.endLessComp.gameObject.SetActive(false);
        }
        if(this.ui2ActivContainer) {
            this.ui2ActivContainer.gameObject.SetActive(false);
        }
        FirstBG.isTween = false;
	}

	/// <summary>
	/// Completion of the down tween. When the go-fight tutorial step is due, it points that step at
	/// the play button.
	/// </summary>
	public void TweenEndDown() {
		print ("down");
        FirstBG.isTween = false;
        this.enabledBar.gameObject.SetActive(false);
        if(TeachManager.isNextMy(TeachManager.BtnGoFight)) {
            GameObject viewObj = MainSelectCopy.single.playBtn.transform.Find("ButtonPlay").gameObject;
            TeachManager.doMission(TeachManager.BtnGoFight,viewObj.gameObject);
        }
    }

    public void onClickForum() {
        if(SoundManage.single) {
            SoundManage.single.PlaySoundEF(SoundManage.NAME_EF_CLICK);
        }
        Application.OpenURL ("http://www.forum-host.example/bbs/forum.php?mod=forumdisplay&fid=131");
    }

    public void onClickShare() {
        if(SoundManage.single) {
            SoundManage.single.PlaySoundEF(SoundManage.NAME_EF_CLICK);
        }
        // Forces a garbage collection before the screenshot is taken.
        System.GC.Collect();
        base.StartCoroutine(GetTextureS());
    }

    IEnumerator GetTextureS() {
        // Captures the full screen width, starting at 45% of screen height and covering the
        // remaining 55%. Yielding 1 waits one frame before the share canvas is opened.
        base.StartCoroutine(ScreenShots.Instance.CaptureScreenshot2(new Rect(0, (Screen.height * 0.45f), Screen.width, (Screen.height * 0.55f))));
        yield return 1;
        GetTexture();
    }

    public void onClickRank() {
        if(SoundManage.single) {
            SoundManage.single.PlaySoundEF(SoundManage.NAME_EF_CLICK);
        }
        // controlGameCenter is passed as the callback: once authentication completes, it reports
        // four scores and then opens the leaderboard.
        GameCenterManager.localUserAuthenticate(controlGameCenter);
    }

    private void GetTexture()
    {
        // If the prefab fails to load, nothing happens.
        GameObject prefab = Resources.Load<GameObject>("prefab/ShareCompCanvas");
        if (prefab)
        {
            GameObject ShareCompCanvas = Instantiate(prefab);
            ShareCompCanvas.transform.FindChild("ShareComp").GetComponent<SharePanel>().CopyID = -1;
            ShareCompCanvas.transform.FindChild("ShareComp").GetComponent<SharePanel>().setCamera();
        }
    }

    public void onClickScore() {
        if(SoundManage.single) {
            SoundManage.single.PlaySoundEF(SoundManage.NAME_EF_CLICK);
        }
        Application.OpenURL("https://itunes.apple.com/us/app/sheng-jian-zhi-shou-hu/idAPP_ID_PLACEHOLDER?l=zh&ls=1&mt=8");
    }

    void controlGameCenter() {
        GameCenterManager.reportScoreLv();
        GameCenterManager.reportScoreRelics();
        GameCenterManager.reportScoreKill();
        GameCenterManager.reportScoreKillDragon();
        GameCenterManager.ShowLeaderboard();
    }
    public void onClickRanking() {
        if (SoundManage.single)
        {
            SoundManage.single.PlaySoundEF(SoundManage.NAME_EF_CLICK);
        }
		PanelBinDingMail.show ();
    }

    public void onClickSetting() {
        if(SoundManage.single) {
            SoundManage.single.PlaySoundEF(SoundManage.NAME_EF_CLICK);
        }
        Setting pfb = Instantiate(Resources.Load<Setting>("prefab/Setting"));
        // Passing false keeps the prefab's own local layout under CanvasUI2.
        pfb.transform.SetParent(GameObject.Find("CanvasUI2").transform, false);
    }

    private void clickMenuCity() {
        // With a panel open, this returns from it to the city. From the fight view, it rises with
        // fightToCity instead.
        if (this.PanelProterty != null) {
            this.EF_ProtertyToCity();
			this.Hero.setShow (true);
			this.Tower.setShow (true);
			this.Pet.setShow (true);
        }else {
            MainSelectCopy.setParticlesVisible(false);
            this.fightToCity();
			this.tower.gameObject.SetActive (true);
			this.pet.gameObject.SetActive (true);
			this.Hero.setShow (true);
			this.Tower.setShow (true);
			this.Pet.setShow (true);
			if(this.getCoinLeave) {
                this.getCoinLeave.show();
            }
        }
        SoundManage.single.PlaySoundBG(SoundManage.NAME_BG_OS1, true);
        this.currSelectBtnID = 1;
        SoundManage.single.PlaySoundEF(SoundManage.NAME_EF_CLICK);
    }

    private void clickMenuHero() {
        // With no panel open, a press from the fight view (id 3) first rises with fightToUp and
        // then slides the panel up from below. From other views the panel appears without a slide.
        // If a panel is already open, it is simply replaced.
        if(this.PanelProterty == null) {
			bool isUp = false;
			if (this.currSelectBtnID == 3) {
				this.fightToUp();
				isUp = true;
			}
			this.OnLoseAndroidToProperty("prefab/firstPanel/PanelProterty", isUp);
        }else {
            Transform tranParent = this.gameObject.transform.parent.transform;
            this.loadPropertyOrSkill("prefab/firstPanel/PanelProterty", tranParent);
        }
        SoundManage.single.PlaySoundEF(SoundManage.NAME_EF_CLICK);
        SoundManage.single.PlaySoundBG(SoundManage.NAME_BG_OS1, true);
        this.currSelectBtnID = 2;
    }

    private void clickMenuFight() {
        TeachManager.finshMission(TeachManager.BtnM_ToFight, false);
        // The order matters: closing the panel sets isTween, and the "down" event that follows is
        // not guarded by isTween, so it still runs and TweenEndDown later clears the flag.
        this.OnClickCloseForProterty(false);

        this.Hero.setShow(false);
        this.Tower.setShow(false);
        this.Pet.setShow(false);
        MainSelectCopy.single.changeSelectToProperty();
        MainSelectCopy.setParticlesVisible(true);
        this.getFirstBGEvent("down");
        SoundManage.single.PlaySoundEF(SoundManage.NAME_EF_CLICK);
        this.menuBtnComp.SetActive(false);
        MainSelectCopy.single.playBtn.gameObject.SetActive(true);
        MainSelectCopy.single.changeCloseProperty();
        if(this.getCoinLeave) {
            this.getCoinLeave.remove();
        }
        this.currSelectBtnID = 3;
		if (this.btnGoLess) {
			this.btnGoLess.OnEnable1 ();
		}
		this.showHidePetTower ();
    }

    private void clickMenuSkill() {
        TeachManager.finshMission(TeachManager.BtnM_Skill, false);
        // Same flow as clickMenuHero, but it loads the skill prefab and records id 4.
        if(this.PanelProterty == null) {
			bool isUp = false;
			if (this.currSelectBtnID == 3) {
				this.fightToUp();
				isUp = true;
			}
            this.OnToSkill(isUp);
        }else {
            Transform tranParent = this.gameObject.transform.parent.transform;
            this.loadPropertyOrSkill("prefab/firstPanel/PanelSkill", tranParent);
        }
        SoundManage.single.PlaySoundEF(SoundManage.NAME_EF_CLICK);
        SoundManage.single.PlaySoundBG(SoundManage.NAME_BG_OS1, true);
        this.currSelectBtnID = 4;
    }

    private void clickMenuBag() {
		SoundManage.single.PlaySoundEF (SoundManage.NAME_EF_CLICK);
		// Leaves currSelectBtnID unchanged, so the bag does not count as a view switch.
		PanelEquipBag.ShowPanel (4);
    }

	/// <summary>
	/// 界面跳转，从属性，技能，升级
	/// </summary>
	/// <param name="url">URL.</param>
	private void loadPropertyOrSkill(string url, Transform tran, bool _tweenUp = false) {
        // Only one panel is kept: any previous one is destroyed before the new prefab is
        // instantiated.
        if (this.PanelProterty != null) {
            Destroy(this.PanelProterty.gameObject);
        }
        GameObject beginPanel = (GameObject)Resources.Load(url);
        this.PanelProterty = Instantiate(beginPanel);
        this.PanelProterty.transform.SetParent(tran, false);
        // Read after parenting without world-position retention, so this is the panel's resting
        // world Y. When _tweenUp is set, it starts at local Y -600 and rises back to it over 1 s.
        // The "toProperty" name lets the close methods stop it.
        float oldY = PanelProterty.transform.position.y;

		if (_tweenUp) {
			this.PanelProterty.transform.localPosition = new Vector3(this.PanelProterty.transform.localPosition.x, -600.00f, this.PanelProterty.transform.localPosition.z);
			Hashtable hash = new Hashtable ();
			hash.Add("time",1);
			hash.Add("y",oldY);
			hash.Add ("name", "toProperty");
			hash.Add("oncomplete","TweenEndProtUp");
			hash.Add("oncompletetarget",gameObject);
			iTween.MoveTo (this.PanelProterty, hash);
		}

    }

    void OnDestroy() {
        // Sprite references are cleared before the objects are destroyed. single is nulled so that
        // static access cannot reach this destroyed instance.
        if (this.bg2) {
            Image bg2Comp = this.bg2.GetComponent<Image>();
            bg2Comp.sprite = null;
            Destroy(this.bg2);
        }
        this.bg2 = null;
        if(this.panel1) {
            Transform a = this.panel1.transform.Find("barTongYongA/btn_pro");
            Transform b = this.panel1.transform.Find("barTongYongB/btn_spar");
            if(a) {
                Image imgComp = a.gameObject.GetComponent<Image>();
                imgComp.sprite = null;
            }
            if(b) {
                Image imgComp = b.gameObject.GetComponent<Image>();
                imgComp.sprite = null;
            }
            Destroy(this.panel1);
        }
        this.panel1 = null;
        if(this.PanelProterty) {
            Destroy(this.PanelProterty);
        }
        this.PanelProterty = null;
        single = null;
    }
}
