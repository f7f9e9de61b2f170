/*
 * Sets up a battle scene and holds its shared settings in static fields that other battle code
 * reads. Awake copies inspector references into GameGlobal and resets round flags. It then fills
 * the level, damage, equipment, coin and relic data through InitLevelData and adds a level
 * controller chosen by GameGlobal.mode. After that it hooks teaching behaviour to that
 * controller's EvInit and EvNextWave and creates the fight UI and screen mask. Start begins the
 * round's timing, music and background and subscribes to GameGlobal.targetEvent. OnDestroy undoes
 * those subscriptions and clears caches and teaching flags.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using XMLDatabase.Engine;


public class LevelDataInit : MonoBehaviour
{

    public BgPicSelect bps;
    public BGMSelelect bgms;

    public GameObject mainCamera;
    public GameObject coinCamera;

    public GameObject coinTarget;
    public GameObject coinTargetWin;
    public GameObject diamondTarget;
    public GameObject itemTarget;
    public GameObject itemTipsTarget;
    public GameObject coinContainer;

    public GameObject numCanvas;

    public GameObject tower;

    public EnemyOverlayController eoc;

    /// <summary>
    /// Static copies of bps and bgms, set in Awake.
    /// </summary>
    static public BgPicSelect bgSelector;
    static public BGMSelelect bgmSelector = null;

    static public int levelID;
    static public int levelName;

    static public float playerDamage;
    static public float playerThump;
    static public float playerThumpRatio;

    static public bool towerSwitch;
    static public float towerDamage;
    static public float towerTime;

    static public bool fairySwitch;
    static public float fairyDamage;
    static public float fairyTime;
    static public int fairyBulletNum;

    static public float totalDamage;

    static public float hopeValue;

    static public BattleHope hope;

    static public string equie_weapon;
    static public string equie_shield;
    static public string equie_clothing;

    static public float coin_value;

    /// <summary>
    /// 0 while the first-fight teaching step is active, 1 during the second, and 2 otherwise. The
    /// teaching handlers in Awake act only on 0.
    /// </summary>
    static public int teachIndex
    {
        get
        {
            if (DataPort.user.data.teachID == TeachManager.DOINGID_FirstFight)
            {
                return 0;
            }
            else if (DataPort.user.data.teachID == TeachManager.DOINGID_SecondFigh)
            {
                return 1;
            }
            else
            {
                return 2;
            }
        }
    }

    static public List<Base_relics> relicsList;

    static public bool isBgSound;
    static public bool isFxSound;
    static public bool get_coin_key;
    static public bool auto_get_item;
    static public int vigour;
    static public bool isFirstChapter2;

    /// <summary>
    /// Fallback values. Note that these equipment paths use "PIC/p_bai/", while InitLevelData falls
    /// back to "player_part/p_bai/".
    /// </summary>
    static public void InitDefault() { 
       
        levelID = 1001;
        levelName = 1;

        playerDamage = 10;
        playerThump = 20;
        playerThumpRatio = 0.1f;

        towerSwitch = true;
        towerTime = 3;
        towerDamage = 30;

        fairySwitch = true;
        fairyTime = 2;
        fairyDamage = 20;
        fairyBulletNum=3;

        equie_weapon = "PIC/p_bai/";
        equie_shield = "PIC/p_bai/";
        equie_clothing = "PIC/p_bai/";
    }

    /// <summary>
    /// hope must already be set, because it is reset before anything else. totalDamage and
    /// hope.realDamage add up the same terms: the player's damageAverage plus the tower and fairy
    /// damageAverageSecond.
    /// </summary>
    private void InitLevelData(){

        hope.Reset();

        levelID = MainSelectCopy.COPY_ID;
        levelName = MainSelectCopy.COPY_Num;
        Debuger.Log("Level : " + levelID + ", " + levelName);

        totalDamage = 0;
        hope.realDamage = 0;

        Fight_pet petData = GlobalPetData.PetFightData(1001);

        // Player stats change only when fight data exists; otherwise the values from an earlier
        // round or InitDefault remain.
        if (petData != null)
        {
            playerDamage = petData.damageNormal;
            playerThump = petData.critDamage;
            playerThumpRatio = petData.critRatio;

            totalDamage += petData.damageAverage;
            hope.realDamage += petData.damageAverage;
        }

        vigour = DataPort.user.data.action;

        {
            User_pet towerBuyPetData = DataPort.pet.GetUserPetBuyPID(1002);
            // The switch follows whether record 1002 exists, but damage is added whenever fight
            // data exists, whatever the switch is.
            if ( towerBuyPetData == null)
            {
                towerSwitch = false;
            }
            else
            {
                towerSwitch = true;
            }

            Fight_pet towerpetData = GlobalPetData.PetFightData(1002);

            if (towerpetData != null)
            {                
                towerDamage = towerpetData.damageNormal;
                // Stores the reciprocal of atkSpeedSecond as the attack interval.
                towerTime = 1 / towerpetData.atkSpeedSecond;

                totalDamage += towerpetData.damageAverageSecond;

                hope.realDamage += towerpetData.damageAverageSecond;
            }
        }
        {
            User_pet fairyBuyPetData = DataPort.pet.GetUserPetBuyPID(1003);
            if ( fairyBuyPetData == null)
            {
                fairySwitch = false;
            }
            else
            {
                fairySwitch = true;
            }

            Fight_pet fairypetData = GlobalPetData.PetFightData(1003);

            if (fairypetData != null)
            {
                fairyDamage = fairypetData.damageNormal;
                fairyTime = 1 / fairypetData.atkSpeedSecond;
                fairyBulletNum = fairypetData.fairyMagicBall;

                totalDamage += fairypetData.damageAverageSecond;

                hope.realDamage += fairypetData.damageAverageSecond;
            }
        }

        Debuger.Log("Damage [" + playerDamage + ", " + towerDamage + ", " + fairyDamage + "] (" + totalDamage + ")");

        List<User_equip> equipList = DataPort.equip.GetAllUserEquip();

        // The paths are cleared first so that any slot with no equipment falls back to
        // "player_part/p_bai/" below.
        equie_weapon = string.Empty;
        equie_shield = string.Empty;
        equie_clothing = string.Empty;

        // The record returned for 1001 is used without a null check, so it must exist here.
        User_equip shieldUE = DataPort.pet.GetUserPetBuyPID(1001).getUserEquipBuyType(Base_equip.TYPE_SHIELD);
        User_equip weaponUE = DataPort.pet.GetUserPetBuyPID(1001).getUserEquipBuyType(Base_equip.TYPE_WEAPON);
        User_equip clothesUE = DataPort.pet.GetUserPetBuyPID(1001).getUserEquipBuyType(Base_equip.TYPE_CLOTHES);

        if (shieldUE != null)
        {
            equie_weapon = "player_part/" + shieldUE.BaseEquip.showType + "/";
        }
        if (weaponUE != null)
        {
            equie_shield = "player_part/" + weaponUE.BaseEquip.showType + "/";
        }
        if (clothesUE != null)
        {
            equie_clothing = "player_part/" + clothesUE.BaseEquip.showType + "/";
        }

        if (equie_weapon == string.Empty) equie_weapon = "player_part/p_bai/";
        if (equie_shield == string.Empty) equie_shield = "player_part/p_bai/";
        if (equie_clothing == string.Empty) equie_clothing = "player_part/p_bai/";

        //是否进入触碰硬币关卡
        User_itemBuy itemBuyGetCoin = DataPort.itembuy.getUserITemBuy_BuyID(101);
        if (itemBuyGetCoin != null)
        {
            get_coin_key = true;
        }
        else
        {
            get_coin_key = false;
        }
        //购买自动获取道具
        User_itemBuy itemBuyupItem = DataPort.itembuy.getUserITemBuy_BuyID(103);
        if (itemBuyupItem != null)
        {
            auto_get_item = true;
        }
        else {
            auto_get_item = false;
        }
        Base_copy temp = DBUtils.SelectOne<Base_copy>(levelID.ToString());
        // Example: GoldOut 300 and goldNum 100 give 3. With get_coin_key this rises by 15% to
        // 3.45.
        coin_value = temp.GoldOut / temp.goldNum;
        Debuger.Log("Gold value : " + coin_value + ", gold out [" + temp.GoldOut + "], gold num [" + temp.goldNum + "]");
        if (get_coin_key)
        {
            coin_value += coin_value * 0.15f;
        }

        if (get_coin_key)
        {
            Debuger.Log("more Gold rate : " + 0.15f + ", coin value : " + coin_value);
        }

        int copyName = levelName;
        // All-wave mode loads the relics of copy 100 instead of the level number.
        if (GameGlobal.mode == GameMode.All) {
            copyName = 100;
        }

        relicsList = DBUtils.SelectLocalTable<Base_relics>("base_relics",
            "copy=" + copyName.ToString(), string.Empty);

        isBgSound = SoundManage.SWITCH_BG;
        isFxSound = SoundManage.SWITCH_EFF;

        // This comes after the ownership checks, so on level 9 it overrides them, and it also
        // hides the tower object.
        if (levelName == 9) {
            //boss level disable tower & fairy
            Debuger.Log("Boss level");
            fairySwitch = false;
            towerSwitch = false;
            tower.SetActive(false);
        }

        if (DataPort.user.data.teachID == TeachManager.DOINGID_Copy2Fight)
        {
            isFirstChapter2 = true;
        } 
        else
        {
            isFirstChapter2 = false;
        }

    }

	/// <summary>
	/// Order matters here. GameGlobal references, InitLevelData and fui are all set during Awake,
	/// before the added controller's Start reads levelID and GameGlobal.fui.
	/// </summary>
	private void Awake () { 

        bgmSelector = bgms;
        bgSelector = bps;

        // Frees assets left by the previous scene and caps the frame rate at 60.
        Resources.UnloadUnusedAssets();
		Application.targetFrameRate = 60;

		GameGlobal.playTime ++;

		Debuger.Log("---- The Round " + GameGlobal.playTime + "----");

		GameUtils.isGameOver = false;
		GameUtils.isGameWin = false;
		GameUtils.isPause = false;

        GameGlobal.isTeachWave = false;

		GameGlobal.coinCamera = coinCamera.transform;
        GameGlobal.coinTarget = coinTarget.transform;
        GameGlobal.coinTargetWin = coinTargetWin.transform;
        GameGlobal.diamondTarget = diamondTarget.transform;
        GameGlobal.itemTarget = itemTarget.transform;
        GameGlobal.itemTipsTarget = itemTipsTarget.transform;
        GameGlobal.coinContainer = coinContainer.transform;

		GameGlobal.mainCamera = mainCamera.transform;
		GameGlobal.mCamera = mainCamera.GetComponent<Camera>();
		GameGlobal.numCanvas = numCanvas.transform;
		GameGlobal.uiCamera = coinCamera.GetComponent<Camera>();

        GameGlobal.eoc = eoc;

        // Restores normal game speed regardless of the value left by an earlier scene.
        Time.timeScale = 1.0f;

        // InitLevelData runs before the controller is added, so that LevelCreater.Start sees this
        // round's levelID.
        InitLevelData();

        switch (GameGlobal.mode)
        {
            case GameMode.All:
                GameGlobal.level_creater = gameObject.AddComponent<LevelAllWave>();
                break;
            case GameMode.Normal:
            default:
                GameGlobal.level_creater = gameObject.AddComponent<LevelCreater>();
                break;
        }

        // A switch on a bool; only true adds handlers. The wave handler checks TeachInit.isTeach
        // again when it runs. For teachIndex 0, death time becomes 1.5 at wave 3, then 1.2 at wave
        // 4, and wave 5 turns it off.
        switch (TeachInit.isTeach)
        { 
            case true:
                GameGlobal.level_creater.EvInit += () => {
                    switch (teachIndex)
                    {
                        case 0:
                            TeachInit.instance.Teach1();
                            break;
                    }
                };

                GameGlobal.level_creater.EvNextWave += (int wave) => {
                    if (TeachInit.isTeach)
                    {
                        switch (wave)
                        {
                            case 0:

                                switch (teachIndex)
                                {
                                    case 0:
                                        GameUtils.DelayRun(this, 0.5f, () =>
                                        {
                                            TeachInit.instance.PausepEnemy();
                                        });
                                        break;
                                }

                                break;
                            case 1:
                                break;
                            case 3:
                                switch (teachIndex)
                                {
                                    case 0:
                                        EnemyCreater.isTeachDeathWave = true;
                                        EnemyCreater.changeDeathTime = 1.5f;
                                        TeachInit.instance.EndTeach1();
                                        break;
                                }
                                break;
                            case 4:
                                switch (teachIndex)
                                {
                                    case 0:
                                        EnemyCreater.isTeachDeathWave = true;
                                        EnemyCreater.changeDeathTime = 1.2f;
                                        break;
                                }
                                break;
                            case 5:
                                switch (teachIndex)
                                {
                                    case 0:
                                        EnemyCreater.isTeachDeathWave = false;
                                        break;
                                }
                                break;
                        }
                    }

                };
                break;
        }

        if (isFirstChapter2)
        {
            // For the first chapter-2 fight, wave 2 gets a random death time between 0.4 and 0.7,
            // and wave 3 turns it off.
            GameGlobal.level_creater.EvNextWave += (int wave) => {
                switch (wave)
                {
                    case 2:
                        EnemyCreater.isTeachDeathWave = true;
                        EnemyCreater.changeDeathTime = UnityEngine.Random.Range(0.4f, 0.7f);
                        break;
                    case 3:
                        EnemyCreater.isTeachDeathWave = false;
                        break;
                }
            };
        }


        GameObject fi = (GameObject)GameGlobal.res_manager.Load("uiitem/FightUI");
        if (fi != null)
        {
            GameObject fight_ui = (GameObject)Instantiate(fi);
            // The UI canvas renders through the coin camera, which Awake stored as
            // GameGlobal.uiCamera above.
            fight_ui.GetComponent<Canvas>().worldCamera = GameGlobal.uiCamera;
            GameGlobal.fui = fight_ui.GetComponent<FightUI>();
			GameGlobal.fui.BeginSkill();
        }

        GameObject mo = (GameObject)GameGlobal.res_manager.Load("items/screen_mask");
        if (mo != null)
        {
            GameObject mask = (GameObject)Instantiate(mo);
            mask.GetComponent<ScreenMask>().Run();
        }

        // If WinData returns false, the UI values are filled in directly here; otherwise that is
        // left to the callback passed to WinData.
        if (!GameUtils.WinData(()=>
        {
            if (GameGlobal.fui != null)
            {
                GameGlobal.fui.initUIValues();
            }
        }))
        {
            if (GameGlobal.fui != null)
            {
                GameGlobal.fui.initUIValues();
            }
        }

        GameGlobal.isSaveData = true;

        // If reading COPY_ID throws, level_id falls back to 1005.
        try
        {
            GameGlobal.level_id = MainSelectCopy.COPY_ID;
        }
        catch (Exception)
        {
            GameGlobal.level_id = 1005;
        }
    }

	/// <summary>
	/// Music and background are selected from levelName, which InitLevelData set during Awake.
	/// </summary>
	private void Start () {
        AdsGoogle.single.LoadInterstitial();


        GameUtils.GameTimeBegin();

		int copyName = levelName;

		TeachInit.instance.BeginIndex(0);
        bgms.Select(copyName);
        bps.Select(copyName);

		//overtime server
		GameGlobal.targetEvent.ResetCounter();
		GameGlobal.targetEvent.EvEnter += AddOverTimeEvent;
		GameGlobal.targetEvent.EvExit += DecOverTimeEvent;
	}

	/// <summary>
	/// A positive count tints the scene and lights the tower when there is one. DecOverTimeEvent
	/// undoes this once the count drops to zero or below.
	/// </summary>
	private void AddOverTimeEvent(int count){
		
		if (count > 0) {
			GameUtils.ChangeColor();
			TowerScript tower = GameUtils.GetTower();
			if ( tower != null) {
				tower.TowerLight(true);
			}
		}
	}

	private void DecOverTimeEvent(int count){
		
		if (count <= 0) {
			GameUtils.ResetColor();
			TowerScript tower = GameUtils.GetTower();
			if ( tower != null) {
				tower.TowerLight(false);
			}
		}
	}

	/// <summary>
	/// targetEvent is global, so its handlers are removed here. The resource caches, enemy table
	/// and teaching flags are also cleared so the next round does not inherit them.
	/// </summary>
	private void OnDestroy(){
		GameGlobal.targetEvent.EvEnter -= AddOverTimeEvent;
		GameGlobal.targetEvent.EvExit -= DecOverTimeEvent;

		GameGlobal.res_manager.Clear();
		GameGlobal.res_sprite.Clear(); 

		GameGlobal.db_base_enemy.Clear();
        TeachInit.isTeach = false;
        EnemyCreater.isTeachDeathWave = false;
        isFirstChapter2 = false;

        GameGlobal.ClearObjectReference();

	   System.GC.Collect();
    }
}
