/*
 * Keeps the impact object for a set time, then destroys it and brings the player back from the
 * iced, dizzy state.
 */
using UnityEngine;

public class BossFrieDurance : MonoBehaviour {
		GameObject skill=null;
		public float TargetY;
		public void Ice (GameObject _skill)
		{
				skill = _skill;
				// The time is 4 seconds, or 4 × 0.7 = 2.8 seconds when getUserITemBuy_BuyID(102)
				// returns a record.
				float time=4f;
				if(DataPort.itembuy.getUserITemBuy_BuyID (102) != null){
						time*=0.7f;
				}
				Invoke("E_Skill4",time);
		}
	 
		void E_Skill4 ()
		{
				Destroy (skill);
				FightData.e_Ice = false;
				PlayerController pc = FightData.GetPlayer ().GetComponent<PlayerController> ();
				if (pc) {
						pc.ActionEnable (true);
						pc.ani_idle ();
						pc.LayerPlayer ();
				}
				FightData.PlayerDizzy = false;
				Destroy (FightData.GetPlayer ().GetComponent<BossFrieDurance> ());
		}
}
