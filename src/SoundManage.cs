/*
 * Persistent audio manager reached through the static single. Awake keeps it across scene loads
 * and takes its first two AudioSources for background music and logon music. Each sound effect
 * gets a fresh AudioSource, which a coroutine destroys after the clip ends. Clips loaded from
 * Resources by path are cached in two dictionaries. The SWITCH_BG and SWITCH_EFF flags, stored in
 * PlayerPrefs, gate playback, and their setters stop or resume music and raise change events.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

/// <summary>
/// 音频管理器
/// </summary>
public class SoundManage : MonoBehaviour
{
    // 命名约规 音频类型_功能类型
    /*资源存储路径*/

    /// <summary>
    /// 背景音乐
    /// </summary>
    public static string NAME_BG_BGS = "Sound/bgs";
    /// <summary>
    /// Paths under a Resources folder, used both for Resources.Load and as keys in the clip caches.
    /// </summary>
    public static string NAME_BG_OS1 = "Sound/bg_os1";
    public static string NAME_BG_LOGO = "Sound/Logo";
    /// <summary>
    /// Uses the same bgms/bgm_ naming as the stage tracks that BGMSelelect loads.
    /// </summary>
    public static string NAME_BG_DRAGON = "bgms/bgm_5";

    //音效
    public static string NAME_EF_RETURN_PAGE = "Sound/returnPage";
    public static string NAME_EF_CLICK = "Sound/click";
    public static string NAME_EF_STARTFIGHT = "Sound/startFight";
    public static string NAME_EF_FAILURE = "Sound/clickFailure";
    public static string NAME_EF_BACK = "Sound/back";
    public static string NAME_EF_UPGRADE = "Sound/roleUpgrade";
    public static string NAME_EF_GETITEM = "Sound/getItem";
    public static string NAME_EF_ENTER = "Sound/enter";
    public static string NAME_EF_ESKILL_UP = "Sound/skillUpgrade";
    public static string NAME_EF_UNLOCK_PET = "Sound/unlockPet";
    public static string NAME_EF_UNLOCK_TOWER = "Sound/unlockTower";

    /// <summary>
    /// 技能
    /// </summary>
    public static string SKill_EF_Skill1 = "Sound/Skill/Skill1";
    public static string SKill_EF_Skill2 = "Sound/Skill/Skill2";
    public static string SKill_EF_Skill3 = "Sound/Skill/Skill3";
    public static string SKill_EF_Skill4 = "Sound/Skill/Skill4";
    public static string SKill_EF_Skill5 = "Sound/Skill/Skill5";
    public static string SKill_EF_Skill6 = "Sound/Skill/Skill6";
    public static string SKill_EF_Skill7 = "Sound/Skill/Skill7";
    public static string SKill_EF_Skill8 = "Sound/Skill/Skill8";
    public static string SKill_EF_Skill1_S = "Sound/Skill/Skill1_S";
    public static string SKill_EF_Skill3_S = "Sound/Skill/Skill3_S";
    public static string SKill_EF_Skill5_S = "Sound/Skill/Skill5_S";
    public static string SKill_EF_Skill6_S = "Sound/Skill/Skill6_S";
    public static string SKill_EF_Skill7_S = "Sound/Skill/Skill7_S";
    public static string SKill_EF_Skill8_S = "Sound/Skill/Skill8_S";
    //boss 龙
    public static string SKill_EF_Skill1_Dargon = "Sound/Dragon/D1_1";
    public static string SKill_EF_Skill2_Dargon = "Sound/Dragon/D2_1";
    public static string SKill_EF_Skill3_Dargon = "Sound/Dragon/D3_1";
    public static string SKill_EF_Skill3_2_Dargon = "Sound/Dragon/D3_2";
    public static string SKill_EF_Skill4_Dargon = "Sound/Dragon/D4_1";
    public static string SKill_EF_Skill5_Dargon = "Sound/Dragon/D5_1";
    public static string SKill_EF_Skill6_Dargon = "Sound/Dragon/D6_1";
    public static string SKill_EF_Skill7_Dargon = "Sound/Dragon/D7_1";
    public static string SKill_EF_Skill7_2_Dargon = "Sound/Dragon/D7_2";
    public static string SKill_EF_SkillDie_1_Dargon = "Sound/Dragon/DDie_1";
    public static string SKill_EF_SkillDie_2_Dargon = "Sound/Dragon/DDie_2";

    public static string BLCclik_EF1 = "Sound/Skill/clickSkill";
    public static string BLCclik_EFHIT = "Sound/Skill/skillHit";

    /// <summary>
    /// Set to the most recent instance in Awake. The static switch setters act through it and skip
    /// that step when it is null.
    /// </summary>
    public static SoundManage single;//单例
    private AudioClip soundClipBG1;
    private AudioSource soundRource_BG;
    private AudioSource soundRource_LogonBG;
    private AudioClip soundClip_LogonBG;
    /// <summary>
    /// Effect clip cache keyed by resource path, filled on the first successful load.
    /// </summary>
    private Dictionary<string, AudioClip> listSoundEF = new Dictionary<string, AudioClip>();
    /// <summary>
    /// Background clip cache, filled only by LoadSound; PlaySoundBG reads from it but does not add
    /// to it.
    /// </summary>
    private Dictionary<string, AudioClip> listSoundBG = new Dictionary<string, AudioClip>();
    /// <summary>
    /// Effect sources that are still alive; each one is removed by its own playYield coroutine.
    /// </summary>
    private List<AudioSource> listEFPlayIng = new List<AudioSource>();
    /// <summary>
    /// 开关是否开启背景音乐
    /// </summary>
    private static bool _SWITCH_BG = true;
    /// <summary>
    /// While this is false, the getter rereads PlayerPrefs on every access.
    /// </summary>
    private static bool getSaveBG = false;
    /// <summary>
    /// 开关是否开启音效
    /// </summary>
    private static bool _SWITCH_EFF = true;

    private static bool getSaveEFF = false;

    public static bool SWITCH_BG
    {

        get
        {
            if (getSaveBG)
            {
                return _SWITCH_BG;
            }
            // A missing key defaults to 1, so music starts switched on.
            _SWITCH_BG = PlayerPrefs.GetInt("_SWITCH_BG", 1) == 1 ? true : false;
            return _SWITCH_BG;
        }
        set
        {
            // The steps run in this order: store the value, persist it, stop or resume music
            // through single, then notify listeners.
            _SWITCH_BG = value;
            PlayerPrefs.SetInt("_SWITCH_BG", _SWITCH_BG ? 1 : 0);
            if (!_SWITCH_BG)
            {
                if (single)
                {
                    single.StopSoundBG();
                }
            }
            else
            {
                if (single)
                {
                    single.PlaySoundGoOnBG();
                }
            }
            if (single && single.onSoundChanged_BG != null)
            {
                single.onSoundChanged_BG(_SWITCH_BG);
            }
        }
    }

    public static bool SWITCH_EFF
    {
        get
        {
            if (getSaveEFF)
            {
                return _SWITCH_EFF;
            }
            _SWITCH_EFF = PlayerPrefs.GetInt("_SWITCH_EFF", 1) == 1 ? true : false;
            return _SWITCH_EFF;
        }
        set
        {
            // Switching effects off only blocks new effects; sources already playing keep going.
            _SWITCH_EFF = value;
            PlayerPrefs.SetInt("_SWITCH_EFF", _SWITCH_EFF ? 1 : 0);
            if (single && single.onSoundChanged_EFF != null)
            {
                single.onSoundChanged_EFF(_SWITCH_EFF);
            }
        }
    }

    public event Action<bool> onSoundChanged_BG;
    public event Action<bool> onSoundChanged_EFF;

    void Awake()
    {
        // The object survives scene loads. If an earlier instance exists, its music is stopped
        // before single is replaced.
        DontDestroyOnLoad(this.gameObject);
        if (single)
        {
            single.StopSoundBG();
        }
        // The object must carry at least two AudioSources before any effect sources are added:
        // index 0 plays music and index 1 plays the logon track.
        soundRource_BG = this.gameObject.GetComponents<AudioSource>()[0];
        soundRource_LogonBG = this.gameObject.GetComponents<AudioSource>()[1];
        single = this;
    }

    //=====================音效

    /// <summary>
    /// 播放音效
    /// </summary>
    public void PlaySoundEF(string name)
    {
        if (!SWITCH_EFF)
        {
            return;
        }
        AudioClip soundClip = null;
        // A cache hit skips Resources.Load. A failed load is not cached, so it is retried on the
        // next call.
        if (listSoundEF.ContainsKey(name))
        {
            soundClip = listSoundEF[name];
        }
        else
        {
            soundClip = Resources.Load<AudioClip>(name);
        }
        if (soundClip)
        {
            if (!listSoundEF.ContainsKey(name))
            {
                listSoundEF.Add(name, soundClip);
            }
            // A new source for each call lets effects overlap.
            AudioSource _soundRource = this.gameObject.AddComponent<AudioSource>();
            _soundRource.clip = soundClip;
            _soundRource.loop = false;
            _soundRource.Play();
            listEFPlayIng.Add(_soundRource);
            StartCoroutine(playYield(_soundRource, soundClip));
        }

    }
    System.Collections.IEnumerator playYield(AudioSource tempResource, AudioClip soundClip)
    {
        // Waits for the clip length plus 0.6 s of scaled time. pauseAllEF does not extend this
        // wait, so paused sources are still removed and destroyed on schedule.
        yield return new WaitForSeconds(soundClip.length + 0.6f);
        for (int i = 0; i < listEFPlayIng.Count; i++)
        {
            if (listEFPlayIng[i] == tempResource)
            {
                listEFPlayIng.RemoveAt(i);
                // Pushing i past Count ends the loop after the first match.
                i = listEFPlayIng.Count + 10;
            }
        }
        tempResource.Stop();
        Destroy(tempResource);
    }

    /// <summary>
    /// Stopped sources stay in the list until their coroutines remove them.
    /// </summary>
    public void stopAllEF()
    {
        for (int i = 0; i < listEFPlayIng.Count; i++)
        {
            listEFPlayIng[i].Stop();
        }
    }

    public void pauseAllEF()
    {
        for (int i = 0; i < listEFPlayIng.Count; i++)
        {
            listEFPlayIng[i].Pause();
        }
    }

    /// <summary>
    /// Does nothing while effects are switched off.
    /// </summary>
    public void playAllEFGoOn()
    {
        if (!SWITCH_EFF)
        {
            return;
        }
        for (int i = 0; i < listEFPlayIng.Count; i++)
        {
            listEFPlayIng[i].Play();
        }
    }


    //=======================Logon BG

    public void loadLogonBG()
    {
        // Loads the clip only once. PlayLogonBGSound(true) plays nothing until this has run.
        if (soundClip_LogonBG == null)
        {
            soundClip_LogonBG = Resources.Load<AudioClip>(NAME_BG_BGS);
        }
    }

    /// <summary>
    /// 播放背景音乐
    /// </summary>
    public void PlayLogonBGSound(bool isPlay = true)
    {

        if (isPlay)
        {
            // Plays only when both the source and the clip exist.
            if (soundRource_LogonBG && soundClip_LogonBG)
            {
                soundRource_LogonBG.clip = soundClip_LogonBG;
                soundRource_LogonBG.loop = true;
                soundRource_LogonBG.Play();
            }
        }
        else
        {
            if (soundRource_LogonBG)
            {
                soundRource_LogonBG.Stop();
                // The logon source component itself is destroyed and the clip unloaded, so later
                // calls with true play nothing.
                Destroy(soundRource_LogonBG);
                soundRource_LogonBG = null;
            }
            if (soundClip_LogonBG)
            {
                Resources.UnloadAsset(soundClip_LogonBG);
                soundClip_LogonBG = null;
            }
        }
    }

    /// <summary>
    /// 播放音效
    /// </summary>
    public void PlaySoundEF(AudioClip clip)
    {
        if (!SWITCH_EFF)
        {
            return;
        }
        if (clip)
        {
            if (!listSoundEF.ContainsKey(this.name))
            {
                listSoundEF.Add(this.name, clip);
            }
            // Uses the same per-call source and timed cleanup as the path overload.
            AudioSource _soundRource = this.gameObject.AddComponent<AudioSource>();
            _soundRource.clip = clip;
            _soundRource.loop = false;
            _soundRource.Play();
            listEFPlayIng.Add(_soundRource);
            StartCoroutine(playYield(_soundRource, clip));
        }

    }

    //==============Bgm
    public void LoadSound(string name)
    {
        // Names already cached are skipped; failed loads are not stored and are retried on the
        // next call.
        if (listSoundBG.ContainsKey(name))
        {
            return;
        }
        AudioClip soundClip = null;
        soundClip = Resources.Load<AudioClip>(name);
        if (soundClip)
        {
            listSoundBG[name] = soundClip;
        }
    }

    /// <summary>
    /// 播放背景音乐
    /// </summary>
    public void PlaySoundBG(string name, bool isLoop = true)
    {
        // A repeated request for the track already playing does nothing, so that track does not
        // restart.
        if (soundRource_BG.isPlaying && currName_BG == name)
        {
            return;
        }
        // The name is recorded even when music is off, so PlaySoundGoOnBG can start the track once
        // music is switched back on.
        currName_BG = name;
        if (!SWITCH_BG)
        {
            // Clearing the clip makes PlaySoundGoOnBG fall back to playing by currName_BG.
            soundClipBG1 = null;
            return;
        }
        AudioClip soundClip = null;
        if (listSoundBG.ContainsKey(name))
        {
            soundClip = listSoundBG[name];
        }
        else
        {
            soundClip = Resources.Load<AudioClip>(name);
        }
        // A missing resource leaves the current music untouched.
        if (soundClip)
        {
            soundClipBG1 = soundClip;
            soundRource_BG.clip = soundClipBG1;
            soundRource_BG.loop = isLoop;
            soundRource_BG.Play();
        }
    }

    /// <summary>
    /// 播放背景音乐
    /// </summary>
    public void PlaySoundBG(AudioClip clip, bool isLoop = true)
    {
        // Applies the same no-restart rule, comparing clips instead of names.
        if (soundRource_BG.isPlaying && soundClipBG1 == clip)
        {
            return;
        }
        // The clip is stored even when music is off, so it can be resumed later.
        soundClipBG1 = clip;
        if (!SWITCH_BG)
        {
            return;
        }
        if (clip)
        {
            soundRource_BG.clip = soundClipBG1;
            soundRource_BG.loop = isLoop;
            soundRource_BG.Play();
        }
    }
    /// <summary>
    /// Restarts music after the switch is turned back on. It reuses the last clip with looping
    /// forced on, or replays by name when no clip is kept.
    /// </summary>
    public void PlaySoundGoOnBG()
    {
        if (!SWITCH_BG)
        {
            return;
        }
        // Music that is already playing is left alone.
        if (soundRource_BG.isPlaying)
        {
            return;
        }
        if (soundClipBG1)
        {
            soundRource_BG.clip = soundClipBG1;
            soundRource_BG.loop = true;
            soundRource_BG.Play();
        }
        else
        {
            PlaySoundBG(currName_BG);
        }
    }

    /// <summary>
    /// Name of the last requested track; it is empty after StopSoundBG.
    /// </summary>
    public string currName_BG = string.Empty;

    public void StopSoundBG(bool destroy = false)
    {
        if (soundRource_BG != null)
        {
            soundRource_BG.Stop ();
            // The name is cleared but soundClipBG1 is kept, so PlaySoundGoOnBG resumes from the
            // clip unless destroy is true.
            currName_BG = string.Empty;
            if (soundClipBG1 && destroy)
            {
                // Unload failures are swallowed, and the clip reference is cleared either way.
                try
                {
                    Resources.UnloadAsset(soundClipBG1);
                }
                catch (Exception) { }
                soundClipBG1 = null;
            }
        }
    }
    public void SoundBGVolume(float value)
    {
        if (soundRource_BG != null)
        {
            // Clamps the volume to the range 0 to 1: 1.5 becomes 1 and -0.2 becomes 0.
            if (value > 1)
            {
                value = 1;
            }
            if (value < 0)
            {
                value = 0;
            }
            soundRource_BG.volume = value;
        }
    }
}
