/*
 * Shows one skill row: icon, name, description, level, stat text and an upgrade button whose state
 * depends on role level, gold or spar, and the skill's max level. A parent calls init with a
 * Vo_SkillBar, which fills the texts and then lets setBtn choose between the locked button and the
 * buy button. OnClickLvUp repeats those checks before sending a "Skill.updata" request. cbLvUp
 * then plays the level-up effect, advances a tutorial step and refreshes PanelPro, and
 * StartCoutineFunc hides the effect again.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class ITEM_BAR : MonoBehaviour
{
	
    [SerializeField]
    private ICO_LOAD loadIco;

    [SerializeField]
    private Text txt_name;
    [SerializeField]
    private Image img_new;
    [SerializeField]
    private Text txt_lv;
    [SerializeField]
    private Text txt_valueInfo;
    [SerializeField]
    private Text txt_info;
    [HideInInspector]
    public Vo_SkillBar vo;
    private User_skill userVo;
    private SkillSprite skillParent;
    [SerializeField]
    private GameObject maskEnabled;
    [SerializeField]
    private GameObject fxSkillLv;

    ///////////////////
    /// 技能按钮部分 //
    ///////////////////
    [SerializeField]
    private Button btn_buy;
    [SerializeField]
    private Button btn_buyEnd;
    private bool ToSeverUnlock;

    /// <summary>
    /// The ownership mask and the level-up effect both start hidden; init and cbLvUp turn them on
    /// when needed.
    /// </summary>
    void Awake()
    {
        maskEnabled.gameObject.SetActive(false);
        fxSkillLv.gameObject.SetActive(false);
    }


    void Start()
    {
    }

    /// <summary>
    /// 设置按钮展示
    /// </summary>
    private void setBtn(Vo_SkillBar _vo)
    {
        // In the locked case this overwrites the "Lv." text that init set just before, so init
        // must keep calling setBtn after it fills txt_lv.
        if (_vo.openLV > DataPort.pet.GetRoleLv())
        {
            btn_buy.gameObject.SetActive(false);
            btn_buyEnd.gameObject.SetActive(true);
            txt_lv.text = Language.Get("ITEM_BAR.1");
            btn_buyEnd.transform.Find("txt_Tips").GetComponent<Text>().text = Language.Get("ITEM_BAR.2",_vo.openLV.ToString());
        }
        else
        {
            btn_buyEnd.gameObject.SetActive(false);
            btn_buy.gameObject.SetActive(true);
            btn_buy.transform.Find("Comp_Money/Gold_Spar").GetComponent<Gold_Spar>().setType(_vo.moneyType);
            GameObject btn = btn_buy.transform.Find("btn_Enabled").gameObject;
            Text txt_money = btn_buy.transform.Find("Comp_Money/txt_money").GetComponent<Text>();
            // The btn_Enabled overlay starts hidden. It turns on when the price is above the
            // balance in its currency (1 gold, 2 spar), or at max level, where the price reads
            // "Max". For example, a price of 500 with 300 gold shows the overlay.
            btn.gameObject.SetActive(false);
            txt_money.text = Func.NumAddUint(_vo.moneyLvUp);
            if (_vo.moneyType == 1)
            {
                if (_vo.moneyLvUp > DataPort.user.data.gold)
                {
                    btn.gameObject.SetActive(true);
                }
            }
            else if (_vo.moneyType == 2)
            {
                if (_vo.moneyLvUp > DataPort.user.data.spar)
                {
                    btn.gameObject.SetActive(true);
                }
            }
            if (vo.lv >= vo.maxLv)
            {
                btn.gameObject.SetActive(true);
                txt_money.text = "Max";
            }
        }
    }
    public void init(Vo_SkillBar _vo, SkillSprite _skillParent = null)
    {
        vo = _vo;
        skillParent = _skillParent;
        loadIco.loadTexture(Func.getResourcesImage("icon/skillIcon/" + vo.urlPic));
        txt_name.text = vo.name;
        txt_info.text = vo.info;
        txt_lv.text = ("Lv." + _vo.lv);
        userVo = DataPort.skill.GetUserSkillBuySkillID(vo.id);
        // The "new" badge appears only on an owned skill (a user record exists) that is still at
        // level 1.
        if (userVo == null)
        {
            img_new.gameObject.SetActive(false);
        }
        else
        {
            if (vo.lv == 1)
            {
                img_new.gameObject.SetActive(true);
            }
            else
            {
                img_new.gameObject.SetActive(false);
            }
        }
        // The mask covers the row while the player has no user record for this skill.
        maskEnabled.gameObject.SetActive(DataPort.skill.GetUserSkillBuySkillID(vo.id) == null ? true : false);
        setBtn(vo);

        ///////SKILL信息
        string txt_valueinfo = string.Empty;
        // Skill 108 has its own text. The first value rises 0.1 per level from 6, so level 5 gives
        // 6 + 0.1 × 4 = 6.4. The second value is addPerValue as a floored percent, so 0.255 gives
        // 25.
        if (vo.id == 108)
        {
            double percent = 6 + 0.1 * (vo.lv - 1);
            float fream = Mathf.Floor((float)vo.addPerValue * 100);
            txt_valueinfo = Language.Get("ITEM_BAR.3", percent.ToString(),fream.ToString());
        }
        else
        {
            if (vo.addPerValue != 0)
            {
                txt_valueinfo = Language.Get("ITEM_BAR.4", Mathf.Floor((float)vo.addPerValue * 100).ToString());
            }
            // When both values are set, the per-second text wraps the percent text by passing it
            // as its first argument; when both are zero the stat text stays empty.
            if (vo.secPerValue != 0)
            {
                txt_valueinfo = Language.Get("ITEM_BAR.5", txt_valueinfo, vo.secPerValue.ToString());
            }
        }
        
        txt_valueInfo.text = txt_valueinfo;
    }

    public void OnClickLvUp()
    {
        // Checks run in this order: unlock level, then currency, then max level. A maxed skill the
        // player cannot afford therefore opens the purchase panel instead of showing the max-level
        // tip.
        if (vo.openLV > DataPort.pet.GetRoleLv())
        {
            if (SoundManage.single)
            {
                SoundManage.single.PlaySoundEF(SoundManage.NAME_EF_FAILURE);
            }
            return;
        }
        Debuger.Log("地址icon/skillIcon/" + vo.urlPic + ".png");
        if (vo.moneyType == 1)
        {
            if (DataPort.user.data.gold < vo.moneyLvUp)
            {
                Debuger.Log("没有足够的金币");
                if (SoundManage.single)
                {
                    SoundManage.single.PlaySoundEF(SoundManage.NAME_EF_FAILURE);
                }
                // Opens the gold purchase system under CanvasUI2/container, which must exist in
                // the scene.
                SystemOpen.SelectType(SystemOpen.SystemType.BuyGold, GameObject.Find("CanvasUI2").transform.FindChild("container").gameObject);
                return;
            }
        }
        else if (vo.moneyType == 2)
        {
            if (DataPort.user.data.spar < vo.moneyLvUp)
            {
                Debuger.Log("没有足够的钻石");
                if (SoundManage.single)
                {
                    SoundManage.single.PlaySoundEF(SoundManage.NAME_EF_FAILURE);
                }
                SystemOpen.SelectType(SystemOpen.SystemType.BuyGems, GameObject.Find("CanvasUI2").transform.FindChild("container").gameObject);
                return;
            }
        }
        if (vo.lv >= vo.maxLv)
        {
            TipPanel.showTip(Language.Get("BtnHeroTowerLv.1"));
            if (SoundManage.single)
            {
                SoundManage.single.PlaySoundEF(SoundManage.NAME_EF_FAILURE);
            }
            return;
        }
        if (SoundManage.single)
        {
            SoundManage.single.PlaySoundEF(SoundManage.NAME_EF_CLICK);
        }
        LitJson.JsonData param = new LitJson.JsonData();
        param["skillid"] = (int)vo.id;
        SocketController.api("Skill.updata", param, this.cbLvUp, true);
    }

    IEnumerator yiedSever()
    {
        yield return new WaitForSeconds(1.0f);
        if (ToSeverUnlock)
            ToSeverUnlock = false;
    }

    /// <summary>
    /// 升级返回事件
    /// </summary>

    void cbLvUp(LitJson.JsonData p)
    {
        ToSeverUnlock = false;
        if (p == null)
            return;

        // Deactivating and then reactivating the effect restarts it even if it is still showing.
        // The coroutine is started by name, so renaming StartCoutineFunc would leave the effect
        // visible.
        if (p["ok"] != null && (int)p["ok"] == 1)
        {
            if (fxSkillLv)
            {
                fxSkillLv.gameObject.SetActive(false);
                fxSkillLv.gameObject.SetActive(true);
                Animator animator = fxSkillLv.gameObject.GetComponent<Animator>();
                animator.Play("fx_升级");
                StartCoroutine("StartCoutineFunc");
            }
        }
        // An "upData" reply completes the skill-upgrade tutorial step; if that succeeds, the
        // tutorial moves on to the main menu's fight button.
        if (p["type"] != null)
        {
            if (string.Compare((string)p["type"], "upData") == 0)
            {
                if (TeachManager.finshMission(TeachManager.BtnSkillLvUp))
                {
                    TeachManager.doMission(TeachManager.BtnM_ToFight, FirstBG.single.menuBtnComp.transform.Find("btns/btn_fight").gameObject, Vector2.zero, -1);
                }
            }
        }
        // The panel refresh and the upgrade sound run for any non-null reply, not only when ok is
        // 1.
        if (PanelPro.single)
        {
            PanelPro.single.onUpDataPanelEvent.Invoke(null);
        }
        if (SoundManage.single)
        {
            SoundManage.single.PlaySoundEF(SoundManage.NAME_EF_ESKILL_UP);
        }
    }

    public void unLockUpdata(User_skill _skill)
    {
    }

    /// <summary>
    /// Hides the effect 1.5 seconds after cbLvUp shows it, unless the effect object was destroyed
    /// in the meantime.
    /// </summary>
    IEnumerator StartCoutineFunc()
    {
        yield return new WaitForSeconds(1.5f);
        if (fxSkillLv)
        {
            fxSkillLv.gameObject.SetActive(false);
        }
    }



}
