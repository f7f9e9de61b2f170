/*
 * Runs a countdown bar above an enemy. Init binds the enemy and saves the base scale. Show resets
 * the elapsed time and reads the enemy's winTime and the bar's height offset. Update fills the
 * slider until the time is used up, then spawns an end bar and ends the game.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class OverTimeBar : MonoBehaviour {
	public Slider timeSlider;
	public Image bg_image;
	float targetTime;
	float curTargetTime;
	public EnemyController enemyCtrl;
	Vector3 tempScale;
	RectTransform rectTransf;
	float high;

	void Awake(){
		rectTransf = GetComponent<RectTransform>();
	}
	// Use this for initialization
	void Start () {		

	}

	/// <summary>
	/// x is negated only for the assignment, so tempScale keeps the unflipped scale. Init must run
	/// first, because before that tempScale is zero.
	/// </summary>
	public void Flip(bool isFlip){
		Debuger.Log("flip");
		if(rectTransf == null)rectTransf = GetComponent<RectTransform>();
		if(isFlip ){
			tempScale.x *= -1;
			rectTransf.localScale = tempScale;
			tempScale.x *= -1;
		}else{
			rectTransf.localScale = tempScale;
		}
	}

	public void SetTimePercent(float timePercent){
		timeSlider.value = timePercent;
	}

	public void Init(EnemyController ec){
		rectTransf = gameObject.GetComponent<RectTransform>();
		tempScale = rectTransf.localScale;
		enemyCtrl = ec;
	}

	public void DecTime(float percent){
		float timeDec = targetTime * percent;
		// Removes a share of winTime without going below zero. With winTime 10 and percent 0.2, 2
		// seconds come off, and 1.5 elapsed drops to 0.
		curTargetTime -= curTargetTime < timeDec ? curTargetTime : timeDec;
	}

	public void Show(){
		this.gameObject.SetActive(true);
		curTargetTime = 0f;
		targetTime = enemyCtrl.winTime;
		// The offset is the vertical gap from the hit collider centre to the blood slider, plus 2.
		high = enemyCtrl.blood_Slider.transform.position.y - enemyCtrl.hitcollider.bounds.center.y + 2;
	}

	public void Hide(){
		this.gameObject.SetActive(false);
	}

	void Update(){
		if(GameUtils.isGameOver)return;

		curTargetTime += Time.deltaTime;
		timeSlider.value = curTargetTime / targetTime;
		if(curTargetTime >= targetTime){
			Debuger.Log("!-_-! You Lose!");
			CreateEndScroll();
			GameUtils.Game_Over();
		}		
	}

	public void UpdatePosition_0(Vector3 enemyPos){
		Vector3 barPos = enemyPos + GameGlobal.coinCamera.position;
		barPos.z = 100;
		barPos.y += high;
		barPos.x -= GameGlobal.mainCamera.position.x;
		this.transform.position = barPos;
	}

	public void UpdatePosition(Vector3 enemyPos){
		enemyPos.y += high;
		// The raised world point goes to screen space through the game camera, then back to world
		// space through the UI camera, with z taken from the parent.
		Vector3 screenPos = GameGlobal.mCamera.WorldToScreenPoint(enemyPos);
		Vector3 uiPos = GameGlobal.uiCamera.ScreenToWorldPoint(screenPos);
		uiPos.z = this.transform.parent.transform.position.z;
		this.transform.position = uiPos;
	}

	void CreateEndScroll(){
		GameObject prefab = (GameObject)GameGlobal.res_manager.Load("items/target_over_bar");
		if(prefab != null){
			// Reverses that mapping to place the end bar in the game world, then moves it to y 13
			// over 2.5 seconds.
			Vector3 uiPos = GameGlobal.uiCamera.WorldToScreenPoint(transform.position);
			Vector3 realPos = GameGlobal.mCamera.ScreenToWorldPoint(uiPos);
			GameObject endBar = (GameObject)Instantiate(prefab,realPos,Quaternion.identity);
			Hashtable ht = new Hashtable();
			realPos.y = 13;
			ht.Add("position",realPos);
			ht.Add("time",2.5f);
			ht.Add("easetype",iTween.EaseType.linear);
			ht.Add("oncomplete","MoveComplete");			
			iTween.MoveTo(endBar,ht);
			GameOverDelay delay = endBar.AddComponent<GameOverDelay>();
			GameUtils.GetTower().Game_Over();
		}
	}
}
