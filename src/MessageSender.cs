/*
 * OnGUI Pause and Resume buttons that pass the call to every effect, coin and cc object held by
 * the GameGlobal managers, and to the manager and the player.
 */
using UnityEngine;
using System.Collections.Generic;

public class MessageSender : MonoBehaviour
{
	public MessageSender ()
	{
	}

	void OnGUI()
	{
		if (GUILayout.Button("Pause"))
		{
			Game_Pause();
		}
		
		if (GUILayout.Button("Resume"))
		{
			Game_Resume();
		}
	}

	void Game_Pause()
	{
		// Each effect object is expected to carry a DelSelf component, and each coin and cc object
		// an IPlayController. A missing component gives null, and the call on it throws.
		Dictionary<int, GameObject> game_objs = GameGlobal.om_effect_manager.GetObjects();
		foreach (GameObject goos in game_objs.Values)
		{
			GameUtils.PauseEffect(goos);
			goos.GetComponent<DelSelf>().Game_Pause();
		}
		GameUtils.GetManager().Game_Pause();
		GameUtils.GetPlayer().Game_Pause();

		Dictionary<int, GameObject> game_objs_coin = GameGlobal.om_coin_manager.GetObjects();
		foreach (GameObject goos_coin in game_objs_coin.Values)
		{
			goos_coin.GetComponent<IPlayController>().Game_Pause();
		}

		Dictionary<int, GameObject> game_objs_cc = GameGlobal.om_cc_manager.GetObjects();
		foreach (GameObject goos_cc in game_objs_cc.Values)
		{
			goos_cc.GetComponent<IPlayController>().Game_Pause();
		}
	}

	/// <summary>
	/// Mirrors Game_Pause in the same order, using the resume calls.
	/// </summary>
	void Game_Resume()
	{
		Dictionary<int, GameObject> game_objs = GameGlobal.om_effect_manager.GetObjects();
		foreach (GameObject goos in game_objs.Values)
		{
			GameUtils.ResumeEffect(goos);
			goos.GetComponent<DelSelf>().Game_Resume();
		}
		GameUtils.GetManager().Game_Resume();
		GameUtils.GetPlayer().Game_Resume();

		Dictionary<int, GameObject> game_objs_coin = GameGlobal.om_coin_manager.GetObjects();
		foreach (GameObject goos_coin in game_objs_coin.Values)
		{
			goos_coin.GetComponent<IPlayController>().Game_Resume();
		}

		Dictionary<int, GameObject> game_objs_cc = GameGlobal.om_cc_manager.GetObjects();
		foreach (GameObject goos_cc in game_objs_cc.Values)
		{
			goos_cc.GetComponent<IPlayController>().Game_Resume();
		}
	}
}
