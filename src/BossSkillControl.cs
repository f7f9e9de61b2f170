/*
 * Times the player's recovery from ice and stun. DeletIce waits 3 s, or 2.1 s when item 102 has
 * been bought, then destroys the ice. It restores player control and leaves the player dizzy for 2
 * more seconds. Dizzy_End runs through Invoke or through Shock_Dizzy_End after 1 s; it restores
 * control again and clears FightData.PlayerDizzy.
 */
using UnityEngine;
using System.Collections;

public class BossSkillControl : MonoBehaviour 
{

	public void DeletIce(GameObject _Ice)
	{
		StartCoroutine ("E_Skill4", _Ice);
	}

	IEnumerator E_Skill4(GameObject _ice)
    {
        float times = 3f;
        if (DataPort.itembuy.getUserITemBuy_BuyID(102) != null)
        times *= 0.7f;
		yield return new WaitForSeconds(times);
		Destroy (_ice);
		FightData.e_Ice = false;
		PlayerController _player = FightData.GetPlayer ().GetComponent<PlayerController> ();
		if (_player) {
			_player.ActionEnable(true);
			_player.ani_idle();
			_player.LayerPlayer();
			_player.enabled = true;
		}
		FightData.GetPlayer ().GetComponent<Rigidbody2D> ().constraints = RigidbodyConstraints2D.FreezeRotation;
        FightData.PlayerDizzy = true;
        InDizzy_End ();

	}
	public IEnumerator Shock_Dizzy_End()
	{        
		yield return new WaitForSeconds (1f);
		Dizzy_End ();
	}
	void Dizzy_End()
	{
		PlayerController _player = FightData.GetPlayer ().GetComponent<PlayerController> ();
		if (_player) {
			_player.ActionEnable(true);
			_player.ani_idle();
			_player.LayerPlayer();
			_player.enabled = true;
		}
        FightData.PlayerDizzy = false;
	}

	public void InDizzy_End(float _t = 2)
	{
		Invoke ("Dizzy_End",_t);
	}
}
