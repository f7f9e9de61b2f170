/*
 * Handles the side dragon's fire breath. AddCsFire spawns the fire 11 units toward the centre at y
 * = 1, facing inward, plays the sound, and after 4 s sets the animator's IsBz flag. CsFireEnd
 * sends the dragon away, ends the main dragon's hold in the sky, destroys the fire and cancels
 * this component's pending Invokes.
 */
using UnityEngine;

public class DragonCsStats : MonoBehaviour 
{
	public GameObject CsFire;
	public DragonCs dragonCs;
	public Animator animator;


	GameObject Storage;
	public void AddCsFire()
	{
		Storage = (GameObject)GameObject.Instantiate (CsFire);

		if (this.gameObject.transform.position.x < 0) 
		{
			Storage.transform.position = new Vector3(this.gameObject.transform.position.x + 11,1,0);
			Storage.transform.rotation = new Quaternion(0,0,0,1);
		} else 
		{
			Storage.transform.position = new Vector3(this.gameObject.transform.position.x - 11,1,0);
			Storage.transform.rotation = new Quaternion(0,1,0,0);
		}

    	SoundManage.single.PlaySoundEF (SoundManage.SKill_EF_Skill4_Dargon);
		Invoke ("DragonSC_ShutUp", 4);
		InvokeRepeating ("Shaking", 0.1f, 0.05f);
		ShakingY = 1;
	}

	public void DragonSC_ShutUp()
	{
		animator.SetBool ("IsBz", true);
	}

	public void CsFireEnd()
	{
		dragonCs.DragonSCEnd ();
		dragonCs.aiDragon.KeepSkyEnd ();
		Destroy (Storage);
		this.CancelInvoke ();
	}

	void Shaking () {

	}
	
	float ShakingY= 0;

}
