/*
 * Stage music player. Awake registers it as GameGlobal.bgmCtrl. Select, PlayBGM and PlayOneBGM
 * then swap the clip on this object's AudioSource, and they do nothing while
 * LevelDataInit.isBgSound is off.
 */
using UnityEngine;


public class BGMSelelect : MonoBehaviour {

	AudioSource audioSource;

	/// <summary>
	/// Maps a 1-based stage index to a track number. For example, Select(5) reads bgmindex[4] = 1
	/// and loads "bgms/bgm_1". Only indices 1 through 9 are in range.
	/// </summary>
	private static int[] bgmindex = new int[] { 1, 2, 3, 4, 1, 2, 3, 4,5 };

	void Awake()
	{
		GameGlobal.bgmCtrl = this;
	}

	// Use this for initialization
	void Start () {
		audioSource = gameObject.GetComponent<AudioSource> ();
	}

	public void Select(int index)
	{
         
        if (!LevelDataInit.isBgSound)
       {
            return;
        }
        // Select can be called before Start has cached the source, so the source is fetched here
        // if needed.
        if (audioSource == null)
        {
            audioSource = gameObject.GetComponent<AudioSource>();
        }
        audioSource.Stop ();
        audioSource.loop = true;
		AudioClip clip = (AudioClip)GameGlobal.res_manager.Load("bgms/bgm_" + bgmindex[index - 1]);
		// If the load fails, the previous clip is kept and replayed.
		if (clip != null) {
			audioSource.clip = clip;
		}
        audioSource.Play();
		if (!LevelDataInit.isBgSound) {
			audioSource.Stop ();		
		}
	}

    /// <summary>
    /// PlayBGM loops its clip and PlayOneBGM plays its clip once; both use audioSource directly, so
    /// Start must have run first.
    /// </summary>
    public void PlayBGM(AudioClip clip)
    {
        if (!LevelDataInit.isBgSound)
        {
            return;
        }
        audioSource.Stop();
        audioSource.loop = true;
        audioSource.clip = clip;
        audioSource.Play();
    }

    public void PlayOneBGM(AudioClip clip)
    {
        if (!LevelDataInit.isBgSound)
        {
            return;
        }
        audioSource.Stop();
        audioSource.loop = false;
        audioSource.clip = clip;
        audioSource.Play();
    }

	public void  Pause()
	{
		audioSource.Pause ();
	}

	public void Resume()
	{
		audioSource.UnPause ();
	}
    
    public void Stop()
    {
        audioSource.Stop();
    }
}
