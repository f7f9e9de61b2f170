/*
 * Shows a damage number for a normal enemy. SetPosition converts a world hit point to screen
 * coordinates used as the local position. SetNumber sets the text and animates it: it moves up by
 * 10 over 3 s and is then destroyed, and it scales to one over 0.5 s. After that it scales to
 * allScale over 1 s while its alpha fades from 1 to 0 over 0.5 s.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// 普通怪血量显示text
/// </summary>
public class FntNumber : MonoBehaviour {

	private CanvasRenderer cvr;
	private RectTransform rct;
	public float maxScale = 1;
	public float allScale = 1;

	// Use this for initialization
	void Start () {
		cvr = gameObject.GetComponent<CanvasRenderer>();
		rct = gameObject.GetComponent<RectTransform>();
	}
		
	public void SetNumber(int num) {
		UnityEngine.UI.Text text = gameObject.GetComponent<UnityEngine.UI.Text>();
		text.text = num.ToString();
		Num_Ani();
	}

	public void SetPosition(Vector3 hitpos) {
		// rct is fetched here if missing, because SetPosition can be called before Start has run.
		if(rct == null) {
			rct = gameObject.GetComponent<RectTransform>();
		}
		Vector3 pos = GameGlobal.mainCamera.gameObject.GetComponent<Camera>().WorldToScreenPoint(hitpos);

		// 当把摄像机所放到 根节点下后  X-Y轴作为 2d坐标
		// 设置伤血Z轴 保证伤血位置一定在摄像机前面
		pos.z = 100;
		rct.localPosition = pos;
		Debuger.Log("pos : " + rct.localPosition + ", pos 2 : " + rct.position);
	}

	void Num_Ani() {
		System.Collections.Hashtable ht= new System.Collections.Hashtable();
		ht.Add( "y", 10f );
		ht.Add( "time", 3f );
		ht.Add( "easytype", iTween.EaseType.easeInOutCirc);
		ht.Add( "oncomplete", "on_complete" );
		iTween.MoveBy( gameObject, ht );

		System.Collections.Hashtable ht2 = new System.Collections.Hashtable ();
		ht2.Add ("scale",Vector3.one);
		ht2.Add ("time", 0.5f);
		ht2.Add ("oncomplete","on_complete2");
		iTween.ScaleTo (gameObject, ht2);

		Debuger.Log ("Scale : " + Vector3.one * maxScale * allScale);

	}
	
	/// <summary>
	/// Runs when the 3 s move tween finishes, so the number lives about 3 s.
	/// </summary>
	void on_complete() {
		GameObject.Destroy (gameObject);
	}
	 
	void on_complete2() {
		System.Collections.Hashtable ht2 = new System.Collections.Hashtable ();
		ht2.Add ("scale",Vector3.one * allScale);
		ht2.Add ("time", 1f);
		ht2.Add ("easetype",iTween.EaseType.easeInCirc);
		
		iTween.ScaleTo (gameObject, ht2);

		Hashtable ht = new Hashtable ();
		ht.Add ("from",1f);
		ht.Add ("to",0f);
		ht.Add ("time",0.5f);
		ht.Add ("onupdate","on_update");
		iTween.ValueTo (gameObject, ht);
	}

	void on_update(float alpha) {
		// cvr is only assigned in Start, so the fade relies on Start having run first.
		cvr.SetAlpha (alpha);
	}
}
