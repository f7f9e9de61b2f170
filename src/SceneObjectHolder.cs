/*
 * In Awake, copies scene references set in the inspector, such as the tower, the UI effect camera,
 * audio, spawn pools and the player UI, into GameGlobal. Reads made earlier find nothing from this
 * holder.
 */
using UnityEngine;
using PathologicalGames ;

/// <summary>
/// 用于参考对象， 进行游戏中的全局控制
/// </summary>
public class SceneObjectHolder : MonoBehaviour 
{

	public TowerScript tower ;

	public Transform uifx_camera ;
	
	public PlayerUIController ui_ctrl ;

	public AudioSource hit_audio ;
	
	public SpawnPool pool_num ;
	public SpawnPool pool_item; 
	public SpawnPool pool_fx ;
	
	public SpawnPool pool_audio ;

	public SpawnPool pool_enemy ;
	

	void Awake()
	{
		GameGlobal.tower = tower ;

		GameGlobal.uifx_camera = uifx_camera ;
		
		GameGlobal.hit_audio = hit_audio ;
		
		GameGlobal.pool_num = pool_num ;
		GameGlobal.pool_item = pool_item ; 
		GameGlobal.pool_fx = pool_fx;
		
		GameGlobal.pool_audio = pool_audio ;
		GameGlobal.pool_enemy = pool_enemy;

		GameGlobal.playerUICtrl = ui_ctrl ;
	}
	 
}
