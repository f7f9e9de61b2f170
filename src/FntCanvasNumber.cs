/*
 * Shows a pooled floating number. SetNumber sets the text and starts two tweens: this object moves
 * up by 10 over 2.5 s, and the text scales to maxScale over 0.5 s. After the scale, the alpha
 * fades 1 to 0 over 0.5 s. on_complete stops tweens on this object and despawns it into
 * GameGlobal.pool_num. Hashtables are taken from GameGlobal.htpool and handed back right after
 * each tween call.
 */
using UnityEngine;
using System.Collections;


public class FntCanvasNumber : MonoBehaviour {

	public UnityEngine.UI.Text textnum;
	public CanvasRenderer cvr;
	public RectTransform rct;
	public float maxScale = 1;

	// Use this for initialization
	void Start () {

	}

	public void SetNumber(int num) {

		textnum.text = num.ToString();
		Num_Ani();
	}

	void Num_Ani() {
		Hashtable ht= GameGlobal.htpool.Create();
		ht.Clear();
		ht.Add( "y", 10f );
		ht.Add( "time", 2.5f );
		ht.Add( "easytype", iTween.EaseType.easeInOutCirc);
		ht.Add( "oncomplete", "on_complete" );
		iTween.MoveBy( gameObject, ht );
		
		GameGlobal.htpool.Delete(ht);

		Hashtable ht2 = GameGlobal.htpool.Create ();
		ht2.Clear();
		ht2.Add ("scale",Vector3.one * maxScale);
		ht2.Add ("time", 0.5f);
		ht2.Add ("oncomplete","on_complete2");
		ht2.Add ("oncompletetarget",gameObject);

		iTween.ScaleTo (textnum.gameObject, ht2);
		GameGlobal.htpool.Delete (ht2);
	}

	void on_complete() {
		iTween.Stop (gameObject);
		GameGlobal.pool_num.Despawn (transform);
	}

	void on_complete2() {

		Hashtable ht = GameGlobal.htpool.Create ();
		ht.Clear();
		ht.Add ("from",1f);
		ht.Add ("to",0f);
		ht.Add ("time",0.5f);
		ht.Add ("onupdate","on_update");
		ht.Add ("onupdatetarget",gameObject);
		// This fade finishes about 1 s in, so on_complete despawns the number before the 2.5 s
		// move would complete.
		ht.Add ("oncomplete","on_complete");
		ht.Add ("oncompletetarget",gameObject);

		iTween.ValueTo (textnum.gameObject, ht);
		GameGlobal.htpool.Delete(ht);
	}

	void on_update(float alpha) {
		cvr.SetAlpha(alpha);
	}
}
