/*
 * Builds the player in Awake. It uses the scene's playerObj or an instance of a loaded prefab,
 * falling back to players[0], and publishes the result in playerInstance. It then optionally adds
 * a fairy that follows the player, spawns a short-lived light, and wires the camera and the left
 * and right buttons to the controller.
 */
using UnityEngine;
using UnityEngine.Assertions;
using PathologicalGames;

/// <summary>
/// 用于创建一个玩家角色
/// </summary>
public class PlayerCreater : MonoBehaviour {


	public GameMainControl mainCamera ;
	public PlayerUIController playUICtrl ;

	private Follower follower ;
	
	public GameObject[] players ;

	public GameObject playerObj ;
	
	/// <summary>
	/// Static, so other scripts can reach the player last set up by any creator.
	/// </summary>
	public static GameObject playerInstance  ;
	
	
	void Awake()
	{
		InitPlayer();
		
	}

	/// <summary>
	/// 初始化玩家
	/// </summary>
	void InitPlayer()
	{	
		GameObject player ;
		// A playerObj assigned in the inspector is used as it is instead of spawning one.
		if( playerObj == null )	// 正式运行状态
		{	
			GameObject localPlayer = GameGlobal.res_manager.Load("players/player_8") as GameObject ;
			// 当在玩家数据库中得不到动态加载的玩家时， 依然使用预设。
			if(localPlayer == null )
				localPlayer = players[0];
			// The spawned player appears at the creator's position, under the creator's parent.
			player = (GameObject)GameObject.Instantiate(localPlayer ,base.transform.position,Quaternion.identity) ;
			player.transform.SetParent(transform.parent) ;
		}
		else
		{
			player = playerObj ;
		}
		
		playerInstance = player ;
		
		// 精灵替代
		if(LevelDataInit.fairySwitch)
		{
			GameObject gofairy = GameGlobal.res_manager.Load("players/fairy") as GameObject ;
			if(gofairy != null)
			{
				GameObject go = (GameObject)GameObject.Instantiate(gofairy) ;
				
				go.transform.SetParent(transform.parent) ;
				
				follower = go.GetComponent<Follower>() ;
				// The fairy follows the player, and its BulletCreater is published through
				// GameGlobal.
				follower.InitTarget(player) ;
				BulletCreater fairy_bulletCreater = go.GetComponent<BulletCreater>() ;
				
				GameGlobal.fairy_bullet_creater = fairy_bulletCreater ;
			}
		}

		
		// player move light
		
		GameObject lightObj = GameGlobal.res_manager.Load("players/light") as GameObject ;
		if(lightObj != null)
		{
			GameObject go = (GameObject)GameObject.Instantiate(lightObj);
			go.transform.SetParent(transform.parent);
			go.GetComponent<VigourInGame>().SetVigourValue( LevelDataInit.vigour ) ;
			// The light object is destroyed after 1.5 s.
			GameObject.Destroy(go , 1.5f);
		}
		// UI
		
		PlayerController control = player.GetComponent<PlayerController>() ;

		mainCamera.InitRole(player) ;

		// The parameterless attack overloads are registered, so button presses show the click
		// effect.
		playUICtrl.SetLeftCtrl(control.LeftAttack);
		playUICtrl.SetRightCtrl(control.RightAttack);
		
		
	}
	
}
