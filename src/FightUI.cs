/*
 * Runs the battle HUD and the skill flow for one fight. Awake and Start reset the shared FightData
 * and AIData state, and init fills in the HUD: relic icons, pet levels and damage, bought-item
 * icons, and the endless-mode objects. Wave changes, coin and spar updates, skill pick-ups, the
 * win screen, pause and the endless countdown arrive through the public methods. A picked-up skill
 * orb becomes a slot button through GetSkillId, and SkillFight casts it by id. Skill orbs drop on
 * a self-rescheduling Invoke timer that BeginSkill starts, and GameWin ends the fight by
 * scheduling ClearDate, which destroys the HUD objects and the pooled effect objects.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using LitJson;
using UnityEngine;
using UnityEngine.UI;

public class FightUI : MonoBehaviour
{
    // Define the values associated with the methods when each button touch
    public CanvasGroup[] UIIcon;
    /// <summary>
    /// GetSkillId fills the first slot whose SkillButtonBg.isUse is false and uses the same index
    /// into pArray, so this array may hold at most four entries.
    /// </summary>
    public GameObject[] skillButton;
    /// <summary>
    /// Matched by index to the baseRelics rows. Relics reads baseRelics[i] for every image, so the
    /// query must return at least this many rows. ClearDate sets this field to null, and
    /// setRelicsColor then does nothing.
    /// </summary>
    public Image[] reliceIamge;
    public Camera CameraFxUI;
    public GameObject pauseUI;
    // 主角入场逻辑GUI显示
    public CanvasGroup ButtonData;
    private GameObject Top_ui;
    private GameObject Button_ui;
    private GameObject Relics_ui;
    // use datebase 
    private List<Base_relics> baseRelics;
    private int WaveMax;
    private int skillId = 1;
    // 确定按钮位置
    private float[] pArray = new float[4] { -247, -82, 83, 248 };
    // 获得技能障碍物
    public GameObject[] SkillReference;
    // 获得技能效果
    public GameObject[] Skill1Array;
    public GameObject[] Skill2Array;
    public GameObject[] Skill4Array;
    public GameObject[] Skill7Array;
    public GameObject[] SKill8Array;
    // 获得技能下落球
    private List<Transform> skill_balls = new List<Transform>();
    /// <summary>
    /// Running totals shown on the HUD. initUIValues and updateUser overwrite them, and
    /// SetCoinAndDiamonds adds to them. GameWin subtracts the stored user gold and spar to get the
    /// amount earned in this fight.
    /// </summary>
    private double coin = 100;
    private double diamonds = 100;
    private float atk;
    public Text WaveTest;
    public Text WaveMaxTest;
    public Text CoinTest;
    public Text DiamondsTest;
    public GameObject WaveOjb;
    public GameObject BossIamge;
    public GameObject[] YW;
    // [改动]青龙攻击伤害显示
    public GameObject[] LvAttack;
    private int currentTimes = 4;

    /// <summary>
    /// Number of player copies that skill 3 still has to spawn. MistBody sets it from the skill 103
    /// level, and Mist_Body counts it down.
    /// </summary>
    private int copyNum = 1;

    /// <summary>
    /// Only ResetData writes this, and only to true, when GameGlobal.mode is All.
    /// </summary>
    private bool IsEndless = false;
    // EndLess
    public GameObject[] EndLessInstantiate;

    public GameObject skillBall;
    public GameObject blbutton;
    public GameObject DragonTx;

    public GameObject[] ClearDateArray;

    /// <summary>
    /// The live pause panel. While it exists ClickPause does nothing. Once PauseUI destroys it,
    /// Unity's null comparison returns true and pausing works again.
    /// </summary>
    private GameObject _pauseUI;

    // EndLess
    public Text EndLessRel_Text;
    public GameObject EndLessTs;
    /// <summary>
    /// Seconds left on the endless countdown. EndLessRefresh sets it, and EL_Refresh resets it to
    /// 10 when the countdown ends.
    /// </summary>
    private int EL_RTime = 5;

    public GameObject EndLess;

    public GameObject EndLessData;
    public Text EndLessData_Text1;
    public Text EndLessData_Text2;

    /// <summary>
    /// Callback that EL_Refresh runs once, when the countdown drops below zero.
    /// </summary>
    private Action actionTimeEnd;

    // 状态2 ： 失败/成功
    void Awake()
    {
        // ClickPause sets status 3. PauseUI sets it back to 2 on continue, or to 1 on exit.
        Global.status = 2;
        ResetData();
    }

    /// <summary>
    /// Clears the per-wave AI bookkeeping and recomputes FightData.SetpArm and SetTarget.
    /// SetCrrentTimes also calls it on every wave change.
    /// </summary>
    void ResetData()
    {
        FightData.SetpArm();
        FightData.SetTarget();
        AIData.InSitu = 0;
        AIData.InSituX = 0;
        // 一波怪清除
        AIData.deletList.Clear();
        AIData.FlyMax = 0;
        AIData.index = 0;
        if (GameGlobal.mode == GameMode.All)
        {

            IsEndless = true;
        }
    }

    void Start()
    {
        // init runs before the pooled lists are cleared, so adddDeaht and Tornado start this fight
        // with empty pools.
        init();
        FightData.IsFightEnd = false;
        FightData.BurstArray.Clear();
        FightData.VertigoArray.Clear();
        FightData.FireBallArray.Clear();
        FightData.TornadoArray.Clear();
        FightData.BossTxArray.Clear();
        FightData.DeathArray.Clear();
    }

    // use datebase initUI values
    public void initUIValues()
    {
        // Replaces the HUD totals with the stored user values, which GameWin later treats as the
        // baseline for the amount earned.
        coin = DataPort.user.data.gold;
        diamonds = DataPort.user.data.spar;
        Fight_UI_Top();
    }
    void init()
    {
        // An empty status reopens GameWin's "over" guard for this fight.
        FightData.GameStatus = string.Empty;
        Top_ui = GameObject.Find("TopC");
        Button_ui = GameObject.Find("atkbg");
        Relics_ui = GameObject.Find("tdd");
        SetBouttonUI();
        FightData.COPY_ID = MainSelectCopy.COPY_ID;
        // Copy 1009 loads no relics, hides both YW objects and forces wave 10, which shows the
        // boss image. Every other copy loads relics and hides the boss image.
        if (FightData.COPY_ID != 1009)
        {
            Relics();
            BossIamge.SetActive(false);
        }
        else
        {
            YW[0].SetActive(false);
            YW[1].SetActive(false);
            SetCrrentTimes(10);
        }
        // Outside endless mode the EndLess object is destroyed and the field is nulled. In endless
        // mode only the countdown tip is hidden.
        if (!IsEndless)
        {
            // 副本销毁
            Destroy(EndLess);
            EndLess = null;
        }
        else
        {
            SetEL_Ts(false);
        }
        // 强制不显示
        if (TeachInit.isTeach && DataPort.user.data.teachID <= 1)
        {
            ButtonData.alpha = 0;
        }

        // 光标
        LightIcon();

        // 主角设置重力为 10 
        FightData.GetPlayer().GetComponent<Rigidbody2D>().gravityScale = 10;
    }
    void Fight_UI_Top()
    {
        if (CoinTest.text != null)
        {
            // The cast to long drops any fraction before NumAddUint formats the value.
            CoinTest.text = Func.NumAddUint((long)coin);
        }
        if (DiamondsTest.text != null)
        {
            DiamondsTest.text = Func.NumAddUint((long)diamonds);

        }

    }

    /// <summary>
    /// Overwrites both totals, while SetCoinAndDiamonds adds to them.
    /// </summary>
    public void updateUser(double _coin, double _diamonds)
    {
        diamonds = _diamonds;
        coin = _coin;
        Fight_UI_Top();
    }

    // 获取掉落信息
    public void SetCoinAndDiamonds(double _coin, double _diamonds)
    {
        diamonds += _diamonds;
        coin += _coin;
        Fight_UI_Top();
    }

    // 修改当前波数
    public void SetCrrentTimes(int _crrent)
    {
        // In copy 1009 every call shows wave 10. For example, SetCrrentTimes(3) still displays 10
        // and, outside endless mode, the boss image.
        if (FightData.COPY_ID == 1009)
        {
            _crrent = 10;
        }
        if (_crrent == 4 && FightData.COPY_ID == 1001)
        {
            // Every 0.1 s adds 0.1 alpha, so the buttons reach full alpha after about ten ticks.
            InvokeRepeating("ButtonDataApper", 0.1f, 0.1f);
        }

        currentTimes = _crrent;
        FightData.current = _crrent;
        // Endless mode shows the bare wave number and clears the maximum. Other modes show "n/".
        if (IsEndless)
        {
            WaveMaxTest.text = String.Empty;
            WaveTest.text = _crrent + String.Empty;
        }
        else
        {
            WaveTest.text = _crrent + "/";
        }

        if (_crrent == 10 && !IsEndless)
        {
            WaveOjb.SetActive(false);
            BossIamge.SetActive(true);
        }
        else
        {
            WaveOjb.SetActive(true);
            BossIamge.SetActive(false);
        }
        // Each wave change resets the attack count and the AI state, then calls ChangeRL on an
        // AI_Control component, which must sit on this same GameObject.
        FightData.AttackAI_Max = 0;
        ResetData();
        gameObject.GetComponent<AI_Control>().ChangeRL();
    }

    void ButtonDataApper()
    {
        ButtonData.alpha += 0.1f;
        // Clamps the overshoot from the last step and stops the repeating fade.
        if (ButtonData.alpha >= 1.0f)
        {
            ButtonData.alpha = 1.0f;
            CancelInvoke("ButtonDataApper");
        }
    }
    public void GetWaveMax(int _max)
    {
        WaveMax = _max;
    }

    public void SetBouttonUI()
    {
        // Entries 0–2 show the levels of pets 1001–1003, and entries 3–5 show each pet's damage at
        // that level.
        LvAttack[0].GetComponent<Text>().text = DataPort.pet.GetLv(1001) + String.Empty;
        LvAttack[1].GetComponent<Text>().text = DataPort.pet.GetLv(1002) + String.Empty;
        LvAttack[2].GetComponent<Text>().text = DataPort.pet.GetLv(1003) + String.Empty;

        LvAttack[3].GetComponent<Text>().text = DataPort.pet.getPetDamage(1001, DataPort.pet.GetLv(1001)) + String.Empty;
        LvAttack[4].GetComponent<Text>().text = DataPort.pet.getPetDamage(1002, DataPort.pet.GetLv(1002)) + String.Empty;
        LvAttack[5].GetComponent<Text>().text = DataPort.pet.getPetDamage(1003, DataPort.pet.GetLv(1003)) + String.Empty;
    }
    // 获得遗物
    public void Relics()
    {
        // Endless mode reads relic set 100. Otherwise the set is COPY_ID - 1000, so copy 1003
        // queries rows with copy = 3.
        int relics_copy = GameGlobal.mode == GameMode.All ? 100 : FightData.COPY_ID - 1000;
        baseRelics = Singleton.Instance.DBH.SelectDB<Base_relics>("base_relics", "copy = " + relics_copy, String.Empty);
        User_relics userRelics = DataPort.relics.GetUserRelicsCopy(relics_copy);
        for (int i = 0; i < reliceIamge.Length; i++)
        {
            reliceIamge[i].sprite = Func.getResourcesImage("icon/relics/" + baseRelics[i].urlPic);
            // A relic flag that parses to 0 tints the icon with ICO_LOAD.ColorAN. setRelicsColor
            // restores white when that relic id is later obtained.
            if (int.Parse(userRelics.relics[i]) == 0)
            {
                reliceIamge[i].GetComponent<Image>().color = ICO_LOAD.ColorAN;
            }
        }
    }

    public void setRelicsColor(int relicsIid)
    {
        if (reliceIamge == null)
        {
            return;
        }
        // Linear search of baseRelics by id. Only the first matching icon is recoloured.
        for (int j = reliceIamge.Length, i = 0; i < j; i++)
        {
            if (relicsIid == baseRelics[i].id)
            {
                reliceIamge[i].GetComponent<Image>().color = new Color(1.0f, 1.0f, 1.0f);
                break;
            }
        }
    }

    //获得技能Id
    public void GetSkillId(int _skillId)
    {
        for (int i = 0; i < skillButton.Length; i++)
        {
            if (skillButton[i] && !skillButton[i].GetComponent<SkillButtonBg>().isUse)
            {
                // 创建物体
                GameObject sk = GameObject.Instantiate(blbutton);
                // The position is set before SetParent(…, false), which keeps local values, so the
                // button ends up at local offset (pArray[i], -121, 1) under this HUD.
                sk.transform.position = new Vector3(pArray[i], -121, 1);
                sk.transform.SetParent(transform, false);
                sk.GetComponent<SkillButton>().SetSkillObjcet(_skillId, skillButton[i]);
                skill_balls.Add(sk.transform);
                // Marks the slot as taken. When every slot is taken, the loop ends and no button
                // is created.
                skillButton[i].GetComponent<SkillButtonBg>().isUse = true;
                break;
            }
        }
    }
    // 移除技能
    public void RemoveSkillBall(Transform skillobj)
    {
        skill_balls.Remove(skillobj);
    }
    // 清除技能按钮
    public void CleanSkillButton()
    {
        for (int i = 0; i < skill_balls.Count; i++)
        {
            skill_balls[i].GetComponent<SkillButton>().DestroyButton();
        }
    }
    // 技能生产
    public void SkillFight(int skillId)
    {
        // The effect runs first. During teaching, TeachInit then ends teach step 2.
        SkillType(skillId);
        if (TeachInit.isTeach)
        {
            TeachInit.instance.EndTeach2();
        }
    }

    void PlaySound(string name)
    {
        AudioClip currentClip = (AudioClip)GameGlobal.res_manager.Load("Sound/" + name);
        GameUtils.PlayAudioClip(currentClip);
    }

    void SkillType(int _skillId)
    {
        // 鎖定角色位置
        Vector2 target = (Vector2)GameObject.FindGameObjectWithTag("Player").transform.position;

        // Ids 4 and 5 map crosswise to the asset names: case 4 is the tornado with the Skill5
        // sound, and case 5 is vertigo with Skill4Array and the Skill4 sound.
        switch (_skillId)
        {
            // Defensive
            case 1:
                // A running SkillAttack is told to DestroyInstantiate before a new one is added
                // with Skill1Array, so casting again restarts the effect.
                if (gameObject.GetComponent<SkillAttack>())
                {
                    gameObject.GetComponent<SkillAttack>().DestroyInstantiate();
                }
                gameObject.AddComponent<SkillAttack>().SkillObject(Skill1Array);
                SoundManage.single.PlaySoundEF(SoundManage.SKill_EF_Skill1);
                SoundManage.single.PlaySoundEF(SoundManage.SKill_EF_Skill1_S);
                break;
            // Skill damage
            case 2:
                Burst();
                SoundManage.single.PlaySoundEF(SoundManage.SKill_EF_Skill2);
                break;
            case 3:
                MistBody();
                SoundManage.single.PlaySoundEF(SoundManage.SKill_EF_Skill3);
                SoundManage.single.PlaySoundEF(SoundManage.SKill_EF_Skill3_S);
                break;
            case 5:
                if (gameObject.GetComponent<SkillVertigo>())
                {
                    gameObject.GetComponent<SkillVertigo>().DestroyInstantiate();
                }
                gameObject.AddComponent<SkillVertigo>().Init(Skill4Array);
                SoundManage.single.PlaySoundEF(SoundManage.SKill_EF_Skill4);
                break;
            case 4:
                Tornado();
                // 镜头震语
                GameUtils.ShakeScreen();
                SoundManage.single.PlaySoundEF(SoundManage.SKill_EF_Skill5);
                break;
            // 火球术
            case 6:
                // Skill 6 only instantiates SkillReference[5] at its prefab transform and plays
                // its sound.
                GameObject s6_bomp = GameObject.Instantiate(SkillReference[5]);
                SoundManage.single.PlaySoundEF(SoundManage.SKill_EF_Skill6);
                break;
            case 7:
                SkillIce();
                GameUtils.ShakeScreen();
                SoundManage.single.PlaySoundEF(SoundManage.SKill_EF_Skill7);
                SoundManage.single.PlaySoundEF(SoundManage.SKill_EF_Skill7_S);
                break;
            // 龙的召唤
            case 8:
                // Drops the dragon at the player's x and three times FightData.PlayerHight.
                adddDeaht(new Vector3(target.x, FightData.PlayerHight() * 3, 0));
                SoundManage.single.PlaySoundEF(SoundManage.SKill_EF_Skill8_S);
                SoundManage.single.PlaySoundEF(SoundManage.SKill_EF_Skill8);
                GameUtils.ShakeScreen();
                break;
            default:
                break;
        }
    }
    // 龙降落
    void adddDeaht(Vector3 _Vector)
    {
        GameObject deathTx;
        // In copy 1009 a DragonTx is spawned, and control then still falls through to spawn and
        // pool a normal SkillReference[7] object. Pool reuse is skipped in that copy.
        if (FightData.COPY_ID == 1009)
        {
            deathTx = (GameObject)Instantiate(DragonTx, _Vector, Quaternion.identity);
        }
        else
        {
            // Reuses the first pooled object whose SkillDeathComes reports IsDelet. The old
            // component is destroyed, the object is reactivated and moved, and a fresh component
            // is started with SKill8Array[0].
            for (int i = 0; i < FightData.DeathArray.Count; i++)
            {
                if (FightData.DeathArray[i].GetComponent<SkillDeathComes>().IsDelet)
                {
                    Destroy(FightData.DeathArray[i].GetComponent<SkillDeathComes>());
                    FightData.DeathArray[i].SetActive(true);
                    FightData.DeathArray[i].transform.position = _Vector;
                    FightData.DeathArray[i].AddComponent<SkillDeathComes>().SetDeathComes(SKill8Array[0]);
                    return;
                }
            }
        }
        // With no free pooled object, a new one is created and added to FightData.DeathArray for
        // later reuse.
        deathTx = (GameObject)Instantiate(SkillReference[7], _Vector, Quaternion.identity);
        deathTx.AddComponent<SkillDeathComes>().SetDeathComes(SKill8Array[0]);
        FightData.DeathArray.Add(deathTx);
    }

    // 爆炸
    void Burst()
    {
        if (gameObject.GetComponent<SkillBurst>())
        {
            gameObject.GetComponent<SkillBurst>().DestroyInstantiate();
        }

        gameObject.AddComponent<SkillBurst>().Init(Skill2Array);
    }
    void MistBody()
    {
        // Copies by skill 103 level: below 20 gives 1, 20–29 gives 2, 30–39 gives 3, and 40 or
        // more gives 4. If the skill isn't bought, nothing happens.
        if (DataPort.skill.GetUserSkillBuySkillID(103) != null)
        {
            int lv = DataPort.skill.GetUserSkillBuySkillID(103).lv;
            if (lv < 20)
            {
                copyNum = 1;
            }
            else if (lv >= 20 && lv < 30)
            {
                copyNum = 2;
            }
            else if (lv >= 30 && lv < 40)
            {
                copyNum = 3;
            }
            else
            {
                copyNum = 4;
            }
            // At level 25, copies spawn at 0 s and 0.2 s, and the third tick sees copyNum 0 and
            // cancels the repeat.
            InvokeRepeating("Mist_Body", 0, 0.2f);
        }
    }
    void Mist_Body()
    {
        if (copyNum <= 0)
        {
            CancelInvoke("Mist_Body");
        }
        else
        {
            // The copy is retagged CopyPlayer and loses its PlayerController, so
            // FindWithTag("Player") keeps resolving to the real player for the next copy.
            GameObject player_d = GameObject.Instantiate(GameObject.FindWithTag("Player"));
            player_d.tag = "CopyPlayer";
            Destroy(player_d.GetComponent<PlayerController>());
            player_d.gameObject.AddComponent<SkillCopyTrigger>();
            SendMessage("DeletMistBody", player_d);
            copyNum--;
        }
    }

    /// <summary>
    /// Waits FightData.SkillTimes(103) seconds, then destroys the given copy.
    /// </summary>
    IEnumerator DeletMistBody(GameObject _skill)
    {
        yield return new WaitForSeconds(FightData.SkillTimes(103));
        Destroy(_skill);
    }

    void Tornado()
    {
        // 鎖定角色位置
        Vector2 target = (Vector2)GameObject.FindGameObjectWithTag("Player").transform.position;
        // Reuses the first pooled tornado whose SkillTornado reports IsDelet by calling Show at
        // the player's x and FightData.skillHight. Otherwise it creates a new tornado and pools
        // it.
        for (int i = 0; i < FightData.TornadoArray.Count; i++)
        {
            if (FightData.TornadoArray[i].GetComponent<SkillTornado>()
                && FightData.TornadoArray[i].GetComponent<SkillTornado>().IsDelet)
            {
                FightData.TornadoArray[i].GetComponent<SkillTornado>().Show(new Vector3(target.x, FightData.skillHight));
                return;
            }
        }
        GameObject tornado = (GameObject)Instantiate(SkillReference[4],
                                                     new Vector3(target.x, FightData.skillHight)
                                                     , Quaternion.identity);
        tornado.AddComponent<SkillTornado>();
        FightData.TornadoArray.Add(tornado);
    }

    // 技能 7 处理
    void SkillIce()
    {
        // Any running freeze is forced to end first, and then a new SkillCongelation gets
        // Skill7Array.
        if (gameObject.GetComponent<SkillCongelation>())
        {
            gameObject.GetComponent<SkillCongelation>().CompelDelet();
        }
        gameObject.AddComponent<SkillCongelation>().Ice = Skill7Array;
        // 水晶龙
        if (GameObject.Find("DragonCS(Clone)"))
        {
            // A DragonCS clone in the scene also receives Skill7Array.
            GameObject.Find("DragonCS(Clone)").GetComponent<DragonCs>().SkillIce(Skill7Array);
        }
        // Arm and target data are recomputed after the freeze is applied.
        FightData.SetpArm();
        FightData.SetTarget();
    }

    // 获取动作播放时间
    public static float GetEffectTime(GameObject go)
    {
        // Returns the largest startDelay + duration among the child particle systems, or 0 if
        // there are none. For example, systems of (0.5 + 1.0) and (0 + 2.0) give 2.0.
        ParticleSystem[] pss = go.GetComponentsInChildren<ParticleSystem>();
        float wait = 0;
        float t = 0;
        foreach (ParticleSystem ps in pss)
        {
            t = ps.startDelay + ps.duration;
            if (t > wait)
            {
                wait = t;
            }
        }
        return wait;
    }
    // 胜利显示UI界面
    public void E_Reply()
    {
        // 时间
        Invoke("E_Player", 3.0f);
    }
    void E_Player()
    {
        FightData.GetPlayer().layer = LayerMask.NameToLayer("Player");
        // 角色可控制
        FightData.GetPlayer().GetComponent<PlayerController>().enabled = true;
    }
    public void ClickPause()
    {
        Global.status = 3;
        if (_pauseUI == null)
        {
            // While PanelRelicBag is tweening, no panel is created.
            if (PanelRelicBag.isTween)
            {
                return;
            }
            // A timeScale of 0 also freezes scaled Invoke timers such as the skill drop.
            // PauseUI.ClickContinue restores it to 1.
            Time.timeScale = 0;
            _pauseUI = GameObject.Instantiate(pauseUI);
            _pauseUI.GetComponent<Canvas>().worldCamera = CameraFxUI;
            _pauseUI.gameObject.SetActive(true);
            SoundManage.single.pauseAllEF();
            GameUtils.Game_Pause();
        }
    }

    // 胜利显示结算界面
    public void GameWin(bool iswin = true)
    {
        // The "over" status makes later calls no-ops until init clears it.
        if (FightData.GameStatus != "over")
        {
            FightData.GameStatus = "over";
            GameObject ui = Resources.Load<GameObject>("uiitem/WinUI");
            if (ui != null)
            {
                GameObject winBtle = GameObject.Instantiate(ui);
                // Earned amount is the running total minus the stored value. For example, coin 350
                // against stored gold 100 gives 250.
                double _coin = coin - DataPort.user.data.gold;
                double _diamonds = diamonds - DataPort.user.data.spar;
                Canvas _canvas = winBtle.GetComponent<Canvas>();
                _canvas.worldCamera = GameGlobal.uiCamera;

                // A loss is drawn with sortingOrder 2.
                if (!iswin)
                {
                    _canvas.sortingOrder = 2;
                }
                // Every value passes through int before long, which drops fractions ahead of
                // formatting.
                winBtle.GetComponent<PanelRelicBag>().DataCalculation(Func.NumAddUint((long)((int)coin)), Func.NumAddUint((long)((int)diamonds)), Func.NumAddUint((long)((int)_coin)), Func.NumAddUint((long)((int)_diamonds)));
            }
            // ClearDate runs 0.8 s after the result panel appears.
            Invoke("ClearDate", 0.8f);
        }
    }

    // 开启 ICO_LOAD 
    private void LightIcon()
    {

        // First ---
        if (DataPort.itembuy.getUserITemBuy_BuyID(101) != null)
        {
            UIIcon[0].alpha = 1;
        }
        else
        {
            UIIcon[0].alpha = 0.4f;
        }

        // Second-- - 
        if (DataPort.itembuy.getUserITemBuy_BuyID(102) != null)
        {
            UIIcon[1].alpha = 1;
        }
        else
        {
            UIIcon[1].alpha = 0.4f;
        }

        // Third ---
        if (DataPort.itembuy.getUserITemBuy_BuyID(103) != null)
        {
            UIIcon[2].alpha = 1;
        }
        else
        {
            UIIcon[2].alpha = 0.4f;
        }
    }

    // 技能随机掉落
    public void BeginSkill()
    {
        float BeginTimer;
        if (IsEndless)
        {
            // Endless delay scales with buff8_Pro. The default 0.5 gives 4–6.5 s, and a 25% drop
            // buff (0.4) gives 3.2–5.2 s.
            BeginTimer = UnityEngine.Random.Range(8f * buff8_Pro, 13f * buff8_Pro);
        }
        else if (FightData.COPY_ID == 1001 && DataPort.user.data.teachID < TeachManager.teachComplete)
        {
            BeginTimer = UnityEngine.Random.Range(6, 8);
        }
        else
        {
            BeginTimer = UnityEngine.Random.Range(8, 13);
        }
        Invoke("GainSkill", BeginTimer);
    }

    // 掉落技能
    void GainSkill()
    {
        Instantiate(skillBall).GetComponent<GainSkill>().getSkillId();
        // Cancelling and calling BeginSkill again keeps exactly one pending drop, with a new
        // random delay each time, until EndSkill cancels it.
        CancelInvoke("GainSkill");
        BeginSkill();
    }
    // 停止掉落技能
    public void EndSkill()
    {
        // When FightData.IsFightEnd is already true, this returns without cancelling the pending
        // drop.
        if (FightData.IsFightEnd)
        {
            return;
        }
        CancelInvoke("GainSkill");
    }

    // 清除数据
    void ClearDate()
    {
        // 清除技能栏数据
        for (int i = 0; i < skill_balls.Count; i++)
        {
            // Destroys every slot button. The list entries are nulled but stay in the list.
            Destroy(skill_balls[i].gameObject);
            skill_balls[i] = null;
        }
        // 清除FightUI 相关数据
        for (int i = 0; i < ClearDateArray.Length; i++)
        {
            Destroy(ClearDateArray[i]);
            ClearDateArray[i] = null;
        }


        // 清除数据
        reliceIamge = null;

        // 清除所有不需要使用的碰撞器 
        FightData.BurstArray = ClearListDate(FightData.BurstArray);
        FightData.VertigoArray = ClearListDate(FightData.VertigoArray);
        FightData.FireBallArray = ClearListDate(FightData.FireBallArray);
        FightData.TornadoArray = ClearListDate(FightData.TornadoArray);
        FightData.BossTxArray = ClearListDate(FightData.BossTxArray);
        FightData.DeathArray = ClearListDate(FightData.DeathArray);

        // 回收器 最后执行
        GC.Collect();
    }

    List<GameObject> ClearListDate(List<GameObject> _list)
    {
        // Destroys each element, nulls its slot, then clears the list and returns the same
        // instance.
        for (int i = 0; i < _list.Count; i++)
        {
            Destroy(_list[i].gameObject);
            _list[i] = null;

        }
        _list.Clear();
        return _list;
    }

    // 无尽模式
    public void EndLessRefresh(int Times = 10, Action action = null)
    {
        actionTimeEnd = action;
        EL_RTime = Times;
        EndLessTs.SetActive(true);
        EndLessRel_Text.text = EL_RTime + String.Empty;
        // The first tick comes after 1 s. EndLessData stays hidden until the countdown ends.
        InvokeRepeating("EL_Refresh", 1f, 1f);
        EndLessData.SetActive(false);
    }
    void EL_Refresh()
    {
        // Decrements before displaying, so Times = 10 shows 10, then 9 down to 0, and ends on the
        // eleventh tick, at about 11 s, when -1 is reached.
        EL_RTime--;
        EndLessRel_Text.text = EL_RTime + String.Empty;
        if (EL_RTime < 0)
        {
            CancelInvoke("EL_Refresh");
            // Back
            EL_RTime = 10;
            EndLessTs.SetActive(false);
            if (actionTimeEnd != null)
            {
                actionTimeEnd();
            }
            EndLessData.SetActive(true);
        }
    }

    /// <summary>
    /// Buff labels are indexed by _Id - 1, so Get_EndLessDate accepts ids 1–8, and id 8 is the
    /// drop-rate buff.
    /// </summary>
    private List<string> EndLessBuffDate = new List<string> {
    "主角伤害增加",
    "主角暴击率增加",
    "主角暴击伤害增加",
    "主塔伤害增加",
    "主塔攻速增加",
    "精灵伤害增加",
    "精灵攻速增加",
    "技能掉落增加",
     };
    /// <summary>
    /// Multiplier applied to the endless drop delay in BeginSkill. 0.5 means no drop buff.
    /// </summary>
    float buff8_Pro = 0.5f;
    public void Get_EndLessDate(int _Id, float pro)
    {
        EndLessData.SetActive(true);
        EndLessData_Text1.text = EndLessBuffDate[_Id - 1];
        EndLessData_Text2.text = "+" + pro + "%";
        // ------- 其他加成
        if (_Id == 8)
        {
            // A drop-rate bonus of pro percent shrinks the orb delay: 25% gives 0.5/1.25 = 0.4.
            buff8_Pro = 0.5f / (1 + pro / 100);
            // GainSkill.Again reads this flag to drop orbs at a uniform x instead of away from the
            // player.
            FightData.IsEndLessbuff8 = true;
        }
        else
        {
            // Any other buff resets the drop multiplier, so only the latest buff received decides
            // the drop rate.
            FightData.IsEndLessbuff8 = false;
            buff8_Pro = 0.5f;
        }

        FightData.IsEndLess = true;
        // Moves the wave display to local y = -40 and keeps its x and z.
        WaveOjb.transform.localPosition = new Vector3(WaveOjb.transform.localPosition.x, -40, WaveOjb.transform.localPosition.z);
    }
    void SetEL_Ts(bool _Is)
    {
        // Sets EndLessTs active to match _Is. It does nothing once EndLessTs is gone.
        if (EndLessTs == null)
        {
            return;
        }
        if (_Is)
        {
            EndLessTs.SetActive(true);
        }
        else
        {
            EndLessTs.SetActive(false);
        }
    }
}
