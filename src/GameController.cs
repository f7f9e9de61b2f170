/*
 * Forwards pause and resume to GameUtils. OnComplete waits 2 s, then tweens a value from 0.5 to 1
 * over 1 s, and OnUpdate writes each value to Time.timeScale to ease the game back to full speed.
 */
using UnityEngine;
using System.Collections;

public class GameController : MonoBehaviour { 
 
	
	public void Game_Pause() { 
		GameUtils.Game_Pause();
	}
	 
	public void Game_Resume() {
		GameUtils.Game_Resume();
	}

	void OnUpdate(float value) {
		Time.timeScale = value;
	}

	void OnComplete() {
		GameUtils.DelayRun(this, 2, () => {
			Hashtable ht = new Hashtable ();
			ht.Add ("from",0.5f);
			ht.Add ("to",1f);
			ht.Add ("time",1f);
			
			ht.Add ("onupdate","OnUpdate");
			
			
			iTween.ValueTo(gameObject, ht);
		});
	}
}
