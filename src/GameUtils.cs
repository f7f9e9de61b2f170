/*
 * Static helpers shared by the fight scene: game-state flags, coroutine-based delays, a
 * millisecond level clock kept in GameGlobal, particle and colour helpers, pooled sound playback
 * and screen shake. Game_Win and Game_Over each run at most once per run, guarded by their flags;
 * LevelCover sends results through WinData and loads Scene_MainCopy either from the server
 * callback or directly when nothing needed saving. Many helpers read controllers and pools from
 * GameGlobal, so those must be assigned before these calls.
 */
using UnityEngine;
using System.Collections;
using LitJson;
using PathologicalGames;
using System.Collections.Generic;
using System.Linq;
using System.Text;

public static class GameUtils
{
    /// <summary>
    /// Latches set by Game_Over and Game_Win so each runs once; Game_Resume also reads both to
    /// decide whether to give the player control back.
    /// </summary>
    public static bool isGameOver { get; set; } //游戏是否结束标志
    public static bool isGameWin { get; set; } //游戏是否获胜标志
    public static bool isPause { get; set; } //游戏暂停标志

    public static void SysMessage()
    {
      Debuger.Log("Editor Platform : " + "Android");
      Debuger.Log("Runtime Platform : " + Application.platform);
    }

    /// <summary>
    /// WaitForSeconds runs on scaled time, so under Game_Slow a 2-second wait lasts 8 real seconds
    /// at ratio 0.25.
    /// </summary>
    private static IEnumerator RunFunction(float seconds, System.Action action)
    {
      yield return new WaitForSeconds(seconds);
      if (action != null) {
        action();
      }
    }

    /// <summary>
    /// The coroutine belongs to behaviour and stops if it is destroyed or its GameObject is
    /// deactivated, in which case action never runs.
    /// </summary>
    public static Coroutine DelayRun(MonoBehaviour behaviour, float secnods, System.Action action)
    {
      return behaviour.StartCoroutine(RunFunction(secnods, action));
    }

    /// <summary>
    /// Waits before each call, so func first runs after one interval; it repeats until func returns
    /// true, and a null func keeps the loop waiting forever.
    /// </summary>
    private static IEnumerator LoopRunFunction(float seconds, System.Func<bool> func)
    {
      while(true) {
        yield return new WaitForSeconds(seconds);
        if (func != null && func()) {
          break;
        }
      }
    }

    public static void DelayLoop(MonoBehaviour behaviour, float seconds, System.Func<bool> func)
    {
      Coroutine handle = behaviour.StartCoroutine(LoopRunFunction(seconds, func));
    }

    private static IEnumerator RunFrameDelay(System.Action action)
    {
      yield return new WaitForFixedUpdate();
      if (action != null) {
        action();
      }
    }

    public static void DelayFrameRun(MonoBehaviour behaviour, System.Action action) 
    { 
      behaviour.StartCoroutine(RunFrameDelay(action));
    }

    //deley 单独工作
    private static IEnumerator Run(System.Action action)
    {
      yield return new WaitForEndOfFrame();
      if (action != null) {
        action();
      }
    }

    public static long GetMillisecond()
    {
      // DateTime ticks are 100 nanoseconds, so dividing by 10000 gives milliseconds of local
      // wall-clock time, which Time.timeScale does not affect.
      return System.DateTime.Now.Ticks / 10000;
    }
    
    //游戏开始 计时 
    public static long GameTimeBegin()
    {
      // Expected order is begin, any number of pause and resume pairs, then end. Example: begin at
      // 1000, pause at 4000 adds 3000, resume at 9000 moves the mark, end at 10000 adds 1000, so
      // game_time is 4000 and the paused span is excluded.
      GameGlobal.game_time = 0L;
      GameGlobal.cur_ms = GetMillisecond();

      return GameGlobal.game_time;
    }

    //游戏暂停  
    public static long GameTimePause()
    {
      GameGlobal.game_time += GetMillisecond() - GameGlobal.cur_ms;
      return GameGlobal.game_time;
    }

    //游戏继续
    public static long GameTimeResume()
    {
      GameGlobal.cur_ms = GetMillisecond();
      return GameGlobal.game_time;
    }

    //游戏结束 
    public static long GameTimeEnd()
    {
      GameGlobal.game_time += GetMillisecond() - GameGlobal.cur_ms;
      return GameGlobal.game_time;
    }

    //用一个color 改变 所有SpriteRenderer 颜色
    public static void ChangSpriteColor(GameObject go, Color color)
    {
      SpriteRenderer[] sr = go.GetComponentsInChildren<SpriteRenderer>();
      foreach (SpriteRenderer ts in sr) {
        ts.color = color;
      }
    }

    //效果时间
    public static float GetEffectTime(GameObject go)
    {
      ParticleSystem[] ps = go.GetComponentsInChildren<ParticleSystem>();

      float mintime = 0.0f;
      float time = 0.0f;

      // Takes the largest start delay plus duration among child systems, so 0.2+1.0 and 0+1.5 give
      // 1.5; with no particle systems the result is 0.
      foreach (ParticleSystem pst in ps) {
        time = pst.startDelay + pst.duration;
        if (time > mintime) {
          mintime = time;
        }
      }

      return mintime;
    }

    //效果暂停
    public static void PauseEffect(GameObject go)
    {
      ParticleSystem[] ps = go.GetComponentsInChildren<ParticleSystem>();

      foreach(ParticleSystem pst in ps) {
        pst.playbackSpeed = 0.0f;
      }
    }

    public static void StopEffect(GameObject go)
    {
      ParticleSystem[] ps = go.GetComponentsInChildren<ParticleSystem>();

      foreach(ParticleSystem pst in ps) {
        pst.Stop();
      }
    }

    public static void PlayEffect(GameObject go)
    {
      if (go == null) return;
      ParticleSystem[] ps = go.GetComponentsInChildren<ParticleSystem>();

      foreach(ParticleSystem pst in ps) {
        pst.Play();
      }
    }

    //效果继续
    public static void ResumeEffect(GameObject go)
    {
      ParticleSystem[] ps = go.GetComponentsInChildren<ParticleSystem>();

      foreach (ParticleSystem pst in ps) {
        // Sets every system to speed 1, whatever its speed was before the pause.
        pst.playbackSpeed = 1.0f;
      }
    }

    //暂停游戏
    public static void Game_Pause()
    {
      // Time.timeScale is left unchanged here; pausing stops the level clock, music, player input
      // and any running shake.
      isPause = true;
      GameTimePause();

      LevelDataInit.bgmSelector.Pause();
      GetPlayer().ActionEnable(false);

      ShakeScreenPause();
    }

    //减速 
    public static void Game_Slow()
    {
      // At 0.25, all scaled time, DelayRun waits included, runs four times slower until
      // Game_Resume sets the scale back to 1.
      Time.timeScale = GameParamter.slow_ratio;
    }

    //战斗继续
    public static void Game_Resume()
    {
      isPause = false;
      Time.timeScale = 1.0f;
      GameTimeResume();
      LevelDataInit.bgmSelector.Resume();

      // Player input comes back only while neither end flag is set, so resuming after a win or
      // loss keeps controls off.
      if (!isGameOver && !isGameWin) {
        GetPlayer().ActionEnable(true);
      }

      ShakeScreenResume();
    }

    //清理资源
    static void Clean_Resource()
    {
        //-- Clean Pool
        foreach(PrefabPool pf in GameGlobal.pool_fx.prefabPools.Values) {
          // PoolManager culling settings: with cullAbove 0 and cullDespawned on, despawned
          // instances in these three pools are removed after a 1-second delay, at most 10 per
          // pass.
          pf.cullAbove = 0;
          pf.cullDelay = 1;
          pf.cullMaxPerPass = 10;
          pf.cullDespawned = true;
        }

        foreach(PrefabPool pf in GameGlobal.pool_item.prefabPools.Values) {
          pf.cullAbove = 0;
          pf.cullDelay = 1;
          pf.cullMaxPerPass = 10;
          pf.cullDespawned = true;
        }

        foreach(PrefabPool pf in GameGlobal.pool_num.prefabPools.Values) {
          pf.cullAbove = 0;
          pf.cullDelay = 1;
          pf.cullMaxPerPass = 10;
          pf.cullDespawned = true;
        }

        GameGlobal.res_manager.Clear();
        GameGlobal.res_sprite.Clear();
        Resources.UnloadUnusedAssets();
        //对象池不要清除-可能会在流程会引用到.
    }

    //游戏胜利
    public static void Game_Win()
    {
      if (isGameWin) {
        return; //一次只能触发1次
      }
      // Set before any other work, so calls made during or after the win flow return at once.
      isGameWin = true;

      GameTimeEnd();

      // A temporary GameObject carries the DelayRun, so the player's win step after time_win_delay
      // (3 seconds) does not depend on any other behaviour staying alive, and the object destroys
      // itself when done.
      GameObject delayobj = new GameObject("delay_win_pos");
      DelayRun delay = delayobj.AddComponent<DelayRun>();
      delay.Run(GameParamter.time_win_delay, () => {
        GetPlayer().Game_Win();
        Object.Destroy(delayobj);
      });

      GameGlobal.playerUICtrl.Game_Win();

      AudioClip snd_win_us = (AudioClip)GameGlobal.res_manager.Load("sndfx/win");
      if (snd_win_us != null) {
        LevelDataInit.bgmSelector.PlayBGM(snd_win_us);
      }

      BulletCreater fairy = GetFairy();
      if (fairy != null) {
        fairy.Game_Win();
      }
      GetTower().StopTowerBullet();
      GameGlobal.play_star = 5;

      if (TeachInit.isTeach) {
        TeachInit.instance.EndTeach1();
        TeachInit.instance.EndTeach2();
      }
      FightData.GameFightStatus();
      
      GameGlobal.uifx_camera.gameObject.SetActive(false);
      GameGlobal.fui.EndSkill();
    }

    public static  bool WinData(System.Action func)
    {
      // Adapter that ignores the server reply and just runs func; goOnEndLess stays false.
      return GameUtils.WinData(JsonData => {
        if (func != null) {
          func();
        }
      });
    }

    /// <summary>
    /// func form SocketController.api((jsonReturn)=>{}
    /// 发送战斗数据
    /// </summary>
    public static bool WinData(System.Action<JsonData> func, bool goOnEndLess = false)
    {
      // Returns false without sending or resetting counters when there is nothing to save, which
      // lets LevelCover load the scene itself.
      if (!GameGlobal.isSaveData) {
        return false;
      }

      StringBuilder sb = new StringBuilder(string.Empty);
      // The last id is appended after the loop so no comma trails: [3, 7, 12] becomes "3,7,12";
      // the block is skipped for an empty list.
      if (GameGlobal.relicsList.Count > 0) {
        int count = 0;
        for(; count < GameGlobal.relicsList.Count - 1; count++) {
          sb.Append(GameGlobal.relicsList[count]);
          sb.Append(",");
        }
        sb.Append(GameGlobal.relicsList[count]);
      }

      Debuger.Log("++ click : " + GameGlobal.clickCount + ", kill : " + GameGlobal.killCount);
      Debuger.Log("++ items : " + sb.ToString());

      JsonData data = new JsonData();
      data["cid"] = GameGlobal.level_id;
      data["starNum"] = GameGlobal.play_star;
      data["diamondCount"] = GameGlobal.diamondCount;
      data["click"] = GameGlobal.clickCount;
      data["killNum"] = GameGlobal.killCount;
      data["getGold"] = (int)GameGlobal.coinScore;
      data["getRelics"] = sb.ToString();
      data["openBoxNum"] = GameGlobal.chestCount;
      data["win"] = isGameWin;
      // Integer division truncates to whole seconds: 4999 ms becomes 4.
      data["playtime"] = GameGlobal.game_time / 1000;
      Debuger.Log("++ play time : " + data["playtime"].ToString());

      string api = "Copy.endFight";
      // Endless mode reports to a different API and adds the top wave reached and whether the
      // player continues, as 1 or 0.
      if (GameGlobal.mode == GameMode.All) {
        api = "Copy.endFightEndLess";
        data["waveNum"] = GameGlobal.topWave;
        data["goOnEndLess"] = goOnEndLess ? 1 : 0;
      }

      SocketController.api(api, data, JsonData => { 
            // The save flag clears only on a reply with ok equal to 1, but func runs whatever the
            // reply, null included, so callers must handle a null JsonData.
            if (JsonData != null && (int)JsonData["ok"] == 1) {
              GameGlobal.isSaveData = false;
            }
            func(JsonData);
      }, true);

      // Counters are zeroed as soon as the request is handed to SocketController; their values
      // were already copied into data, so the report is unaffected.
      GameGlobal.killCount = 0;
      GameGlobal.clickCount = 0;
      GameGlobal.relicsList.Clear();
      GameGlobal.chestCount = 0;
      GameGlobal.coinScore = 0.0f;
      GameGlobal.diamondCount = 0;
      return true;
    }

    //游戏结束 
    public static void Game_Over()
    {
      Game_Over(null, true);
    }

    public static void Game_Over(System.Action<AudioClip> fun_snd_end, bool isPlayerAni)
    {
      // Like Game_Win, the flag makes later calls return at once; isPlayerAni false skips the
      // player's game-over animation, and fun_snd_end gets the lose clip only if it loaded.
      if (isGameOver) {
        return; //一次只能触发1次
      }
      isGameOver = true;
      MainSelectCopy.isLose = true;
      
      if (GameGlobal.mode == GameMode.All) {
        GameGlobal.fui.GameWin(false);
      }
      
      GameUtils.GameTimeEnd();

      //Record
      Debuger.Log("^^^ Game Over");
      FightData.FightEnd(true);
      Object.Destroy(BgPicSelect.stageFx);
      GameGlobal.bgmCtrl.Stop();

      AudioClip snd_lose = (AudioClip)GameGlobal.res_manager.Load("sndfx/lose");
      if (snd_lose != null) {
        LevelDataInit.bgmSelector.PlayOneBGM(snd_lose);
        if (fun_snd_end != null) {
          fun_snd_end(snd_lose);
        }
      }

      if (isPlayerAni) {
        PlayerController player = GetPlayer();
        if (player != null) {
          player.Game_Over();
        }
      }

      GameGlobal.eoc.Clear();
      BulletCreater fairy = GetFairy();
      if (fairy != null) {
        fairy.Game_Over();
      }

      GetTower().StopTowerBullet();
      GetManager().Game_Over();

      //教学系统不执行
      if (TeachInit.isTeach) {
        TeachInit.instance.EndTeach1();
        TeachInit.instance.EndTeach2();
      }

      GameGlobal.fui.EndSkill();
    }

    //随机事件 
    public static bool Rate(int rate)
    {
      // Random.Range with ints excludes 100, giving 0 to 99, and the test uses <=, so Rate(0) is
      // true 1 time in 100, Rate(50) 51 in 100, and any rate of 99 or more always.
      return Random.Range(0, 100) <= rate;
    }

    public static bool Rate(float rate)
    {
      // The float range includes both ends, so Rate(1f) is always true and Rate(0f) only when the
      // draw is exactly 0.
      return Random.Range(0.0f, 1.0f) <= rate;
    }

    public static int RatePercent()
    {
      return Random.Range(0, 100);
    }

    //获得玩家单例 临时双保险
    public static PlayerController GetPlayer()
    {
      if (GameGlobal.playerCtrl == null) {
        GameGlobal.playerCtrl = PlayerCreater.playerInstance.GetComponent<PlayerController>();
      }

      return GameGlobal.playerCtrl;
    }

    //游戏总管理
    public static LevelCreater GetManager()
    {
      return GameGlobal.level_creater;
    }

    public static FightUI GetUIScript()
    {
      return GameGlobal.fui;
    }

    public static BulletCreater GetFairy()
    {
      return GameGlobal.fairy_bullet_creater;
    }

    public static TowerScript GetTower()
    {
      return GameGlobal.tower;
    }

    //获得女孩 
    public static GirlScript GetGirl()
    {
      return GetTower().normal_girl.GetComponent<GirlScript>();
    }

    //切换到cover 场景 
    public static void LevelCover()
    {
      TeachManager.finshMission(TeachManager.BtnGoFight, false, null);

      if (TeachManager.isNextMy(TeachManager.BtnGoFight2)) {
        TeachManager.passMission(TeachManager.BtnGoFight2);
      }

      if (MainSelectCopy.COPY_Num == 2) {
        TeachManager.finshMission(TeachManager.BtnGoFight2, false, null);
      }

      // If WinData sent a report, the scene loads from the server callback; otherwise it loads
      // here at once.
      if (!WinData(cb))
      {
        Debug.Log("*** ^^^ Cahnge Level to Cover");
        cb();
      }
    }

    private static void cb()
    {
      Application.LoadLevel("Scene_MainCopy");
    }

    //特殊设置层级顺序
    public static void EnemyLayer(string layername)
    {
      LevelCreater manager = GetManager();
      GameObject[] pathway = manager.GetEnemyList();
      if (pathway == null) {
        return;
      }

      foreach (GameObject enemy in pathway) {
        enemy.layer = LayerMask.NameToLayer(layername);
      }
    }

    //play sound snd setting
    public static AudioSource PlayAudioClip(AudioClip clip, GameObject target, float delay)
    {
      if (clip == null) {
        return null;
      }

      if (!LevelDataInit.isFxSound) {
        return null;
      }

      // The pooled object is taken now, but clip, position and playback are set only after delay
      // seconds, so target's position is read at that later moment; despawn is scheduled for the
      // clip's length after it starts.
      Transform snd = GameGlobal.pool_audio.Spawn("audio_instance");
      AudioSource audio = snd.gameObject.GetComponent<AudioSource>();
      audio.volume = 1.0f;

      DelayRun dr = snd.gameObject.AddComponent<DelayRun>();
      if (dr == null) {
        dr = snd.gameObject.AddComponent<DelayRun>();
      }

      dr.Run(delay, () => {
        audio.clip = clip;
        snd.position = target.transform.position;
        audio.loop = false;
        audio.Play();

        GameGlobal.pool_audio.Despawn(snd, clip.length);
      });

      return audio;
    }

    //否无限制播放单次SND
    public static AudioSource PlayAudioClipUnLimit(AudioClip clip, Vector3 position)
    {
      if (clip == null) {
        return null;
      }

      if (!LevelDataInit.isFxSound) {
        return null;
      }

      Transform snd = GameGlobal.pool_audio.Spawn("audio_instance_unlimit");
      AudioSource audio = snd.gameObject.GetComponent<AudioSource>();
      audio.volume = 1.0f;

      audio.clip = clip;
      snd.position = position;
      audio.loop = false;
      audio.Play();

      GameGlobal.pool_audio.Despawn(snd, clip.length);
      return audio;
    }

    //block 16 sound limit
    public static AudioSource PlayAudioClip(AudioClip clip, Vector3 position)
    {
      if (clip == null) {
        return null;
      }

      if (!LevelDataInit.isFxSound) {
        return null;
      }

      Transform snd = GameGlobal.pool_audio.Spawn("audio_instance");
      AudioSource audio = snd.gameObject.GetComponent<AudioSource>();
      audio.volume = 1.0f;

      audio.clip = clip;
      snd.position = position;
      audio.loop = false;
      audio.Play();

      GameGlobal.pool_audio.Despawn(snd, clip.length);
      return audio;
    }

    //special sound ( game over ) 
    public static System.Action PlayAudioLoop(AudioClip clip, Vector3 position)
    {
      if (clip == null) {
        return null;
      }

      if (!LevelDataInit.isFxSound) {
        return null;
      }

      Transform snd = GameGlobal.pool_audio.Spawn("audio_instance");
      AudioSource audio = snd.gameObject.GetComponent<AudioSource>();
      audio.volume = 1.0f;

      audio.clip = clip;
      snd.position = position;
      // Loops until the returned action is called; that action stops playback and despawns after
      // another clip length. A null return means nothing played, so callers must check before
      // invoking it.
      audio.loop = true;
      audio.Play();

      return () => {
        audio.Stop();
        GameGlobal.pool_audio.Despawn(snd, clip.length);
      };
    }

    //play sound snd to camera (1 sound limitet )
    public static AudioSource PlayAudioClip(AudioClip clip)
    {
      return GameUtils.PlayAudioClip(clip, Vector3.zero);
    }

    public static AudioSource PlayAudioClip(AudioClip clip, GameObject target)
    {
      return GameUtils.PlayAudioClip(clip, target.transform.position);
    }

    //玩家受击	
    public static void PlayHitSnd(AudioClip clip)
    {
      // One shared source: stopping first makes each new hit replace the one still playing.
      GameGlobal.hit_audio.Stop();
      GameGlobal.hit_audio.clip = clip;
      GameGlobal.hit_audio.Play();
    }

    //改变对象颜色 
    public static void ChangeColor()
    {
      Dictionary<int, GameObject> bcc_list = GameGlobal.om_color_change.GetObjects();

      foreach (GameObject gm in bcc_list.Values) {
        gm.GetComponent<BaseChangeColor>().ChangeColor();
      }
    }

    public static void ResetColor()
    {
      if (isGameOver) {
        return;
      }
      Dictionary<int, GameObject> bcc_list = GameGlobal.om_color_change.GetObjects();

      foreach (GameObject gm in bcc_list.Values) {
        gm.GetComponent<BaseChangeColor>().ResetColor();
      }
    }

    //ShakeScreen 
    public static void ShakeScreen()
    {
        Hashtable ht = GameGlobal.htpool.Create();
        ht.Clear();
        ht["x"] = 0.5f;
        ht["y"] = 0.5f;
        ht["time"] = 0.3f;

        // Shakes the camera's parent, not the camera, by up to 0.5 units on X and Y for 0.3
        // seconds; the Pause and Resume helpers below act on the same parent.
        iTween.ShakePosition(GameGlobal.mainCamera.parent.gameObject, ht);

        GameGlobal.htpool.Delete(ht);
    }

    public static void ShakeScreenPause()
    {
      iTween itw = GameGlobal.mainCamera.parent.gameObject.GetComponent<iTween>();
      // Only acts when an iTween on the camera's parent is running, so pausing with no shake in
      // progress does nothing.
      if (itw != null && itw.isRunning)
      {
        iTween.Pause(GameGlobal.mainCamera.parent.gameObject);
      }
    }

    public static void ShakeScreenResume()
    {
      iTween itw = GameGlobal.mainCamera.parent.gameObject.GetComponent<iTween>();
      if (itw != null && itw.isRunning)
      {
        iTween.Resume(GameGlobal.mainCamera.parent.gameObject);
      }
    }

    //DEBUG LOG
    public static void CLog(string str)
    {
      Debuger.Log(str);
    }

    //change player hit snd
    public static void ChangeHitSnd(PlayerHitSnd hs)
    {
      // Ice and Explode set their own hit sound and turn the skill-sound flag on; any other value
      // restores the default hit sound and clears the flag.
      switch (hs) {
        case PlayerHitSnd.Ice:
        {
          GameGlobal.player_hit_snd = "sndfx/hit_ice";
          GameGlobal.isSkillSnd = true;
          break;
        }
        case PlayerHitSnd.Explode:
        {
          GameGlobal.player_hit_snd = "sndfx/hit_explode";
          GameGlobal.isSkillSnd = true;
          break;
        }
      default:
        GameGlobal.player_hit_snd = "sndfx/hit";
        GameGlobal.isSkillSnd = false;
        break;
      }
    }

    //事件过滤器 
    public static void RemoveObjectEvent<T>(T obj, System.Delegate[] evenlist, string eventName)
    {
      foreach (System.Delegate e in evenlist) {
        // Looks the event up by name through reflection for each handler; a name that T does not
        // declare makes GetEvent return null and the call throw.
        typeof(T).GetEvent(eventName).RemoveEventHandler(obj, e);
      }
    }
}
