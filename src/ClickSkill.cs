/*
 * Enables the AudioSource, set to play on awake, only when sound effects are switched on.
 */
using UnityEngine;

public class ClickSkill : MonoBehaviour 
{
	public  AudioSource ckillM;
	
	// Use this for initialization
	void Start () {

		if(SoundManage.SWITCH_EFF  == false)
		{
			this.ckillM.enabled=false;
		}
		else
		{
			this.ckillM.enabled=true;
			ckillM.playOnAwake=true;
		}
	}

}
