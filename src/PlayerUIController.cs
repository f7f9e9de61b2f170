/*
 * Holds the left and right attack buttons: callers add or remove click listeners, all listeners
 * are cleared on destroy, and Game_Win moves both buttons to end_y.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

public class PlayerUIController : MonoBehaviour {

	/// <summary>
	/// 增加UI事件
	/// </summary>
	/// <param name="func">Func.</param>
	public void SetLeftCtrl(UnityAction func)
	{
		leftButton.onClick.AddListener(func);
	}
	
	public void SetRightCtrl(UnityAction func)
	{
		rightButton.onClick.AddListener(func);
	}

	public void RemoveLeftCtrl(UnityAction func)
	{
		leftButton.onClick.RemoveListener(func);
	}
	
	public void RemoveRightCtrl(UnityAction func)
	{
		rightButton.onClick.RemoveListener(func);
	}

	void OnDestroy()
	{
		leftButton.onClick.RemoveAllListeners();
		rightButton.onClick.RemoveAllListeners();
	}


	/// <summary>
	/// 游戏结束时将控制按键放到屏幕外。
	/// </summary>
	public void Game_Win()
	{
		Vector2 pos ;
				
		// left
		RectTransform trans = leftButton.GetComponent<RectTransform>() ;
		pos = trans.anchoredPosition ;
		pos.y = end_y ;
		trans.anchoredPosition = pos;
		
		// right
		trans = rightButton.GetComponent<RectTransform>() ;
		pos = trans.anchoredPosition ;
		pos.y = end_y ;
		trans.anchoredPosition = pos;
		
		
	}

	public Button leftButton ;

	public Button rightButton ;


	/// <summary>
	/// Anchored y that Game_Win gives both buttons.
	/// </summary>
	public float end_y = -283f;

}
