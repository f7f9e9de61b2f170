/*
 * Holds process-wide game state as static fields: per-run counters and scores that
 * GameUtils.WinData sends and then zeroes, the level clock that the GameUtils timing methods
 * advance, references to scene objects, spawn pools and controllers that scene scripts fill in,
 * and long-lived managers and caches created once. ClearObjectReference drops only the scene
 * references and pools, leaving counters, managers, flags and the relic list as they are.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using PathologicalGames;
using BattleLR;
using SimpleSQL;
public static class GameGlobal
{
  public static int level_id; //当前关卡 id
  public static int play_star; //玩家评星
  public static int clickCount; //点击数
  public static int killCount; //杀敌数
  public static float coinScore; //金币数
  public static int diamondCount; //钻石数
  public static int chestCount; //宝箱开启数

  public static long game_time; //关卡游戏时间　毫秒
  /// <summary>
  /// Clock value in milliseconds at the last start or resume; GameUtils adds the time since this
  /// mark to game_time on pause and on end.
  /// </summary>
  public static long cur_ms = 0L;

  public static int topWave; //无尽模式的最高波数

  public static Transform coinTarget;
  public static Transform coinTargetWin;
  public static Transform diamondTarget;
  public static Transform itemTarget;
  public static Transform itemTipsTarget;
  public static Transform coinContainer;
  public static Transform coinCamera;
  public static Transform mainCamera;
  public static Transform numCanvas;
  public static Transform uifx_camera;

  public static Camera uiCamera;
  public static Camera mCamera;

  public static EnemyOverlayController eoc;

  public static BGMSelelect bgmCtrl;

  public static PlayerUIController playerUICtrl;
  public static PlayerController playerCtrl;

  public static AudioSource hit_audio; //受击SND

  public static TowerScript tower;

  public static FightUI fui;

  public static LevelCreater level_creater;
  public static BulletCreater  fairy_bullet_creater; //飞龙子弹

  public static SpawnPool pool_num;
  public static SpawnPool pool_item;
  public static SpawnPool pool_fx;
  public static SpawnPool pool_audio;
  public static SpawnPool pool_enemy;

  //Object Manager
  public static ObjectManager om_effect_manager = new ObjectManager(); //特效管理
  public static ObjectManager om_cc_manager = new ObjectManager(); //子弹管理
  public static ObjectManager om_coin_manager = new ObjectManager(); //金币管理
  public static ObjectManager om_item_manager = new ObjectManager(); //道具管理
  public static ObjectManager om_over_time_manager = new ObjectManager(); //超时管理
  public static ObjectManager om_ui_coin = new ObjectManager(); //UI上得金币管理
  public static ObjectManager om_color_change = new ObjectManager(); //对象颜色管理

  //Memory Instance HashTable Pool 
  public static MemPool<Hashtable> htpool = new MemPool<Hashtable>();

  //Resource manager
  public static ResourceManager<Object> res_manager = new ResourceManager<Object>();

  //Resource sprite
  public static ResourceManager<Sprite> res_sprite = new ResourceManager<Sprite>();

  //DBItem cache 
  public static DBItemCache<Base_enemy> db_base_enemy = new DBItemCache<Base_enemy>();

  public static TargetEvent targetEvent = new TargetEvent();

  public static bool isSkillSnd = false; //技能状态
  public static bool isKillAll = false; //杀光标志
  public static bool isTeachWave = false; //教学使用
  public static Vector3 orginPos = new Vector3(0.0f, 0.0f, 0.0f);
  /// <summary>
  /// Must be true for GameUtils.WinData to send anything; it goes back to false only when the
  /// server answers with ok equal to 1.
  /// </summary>
  public static bool isSaveData = false;

  public static string player_hit_snd = "sndfx/hit"; //受击音效

  public static int playTime = 0; //完成时间
  public static GameMode mode = GameMode.Normal;
  /// <summary>
  /// Ids are joined into a comma-separated string for the end-of-fight report, and the list is
  /// cleared after sending.
  /// </summary>
  public static List<int> relicsList = new List<int>();

  /// <summary>
  /// Sets every scene-bound reference to null so no stale scene object stays reachable; they must
  /// be reassigned before the GameUtils accessors use them, though GetPlayer refetches the player
  /// itself when it finds null.
  /// </summary>
  public static void ClearObjectReference()
  {
    coinTarget = null;
    coinTargetWin = null;
    diamondTarget = null;
    itemTarget = null;
    itemTipsTarget = null;
    coinContainer = null;
    coinCamera = null;
    mainCamera = null;
    numCanvas = null;
    uifx_camera = null;
    uiCamera = null;
    mCamera = null;
    eoc = null;
    bgmCtrl = null;
    playerUICtrl = null;
    playerCtrl = null;
    hit_audio = null;
    tower = null;
    fui = null;
    level_creater = null;
    fairy_bullet_creater = null; //飞龙子弹

    pool_num = null;
    pool_item = null;
    pool_fx = null;
    pool_audio = null;
    pool_enemy = null;
  }
}
