/*
 * Shows a floating number. SetNumber sets the text and starts a tween that raises the object by 10
 * over 2.5 s. After 0.5 s, a second tween fades the canvas alpha from 1 to 0 over 0.5 s.
 * on_complete stops all tweens on the object and returns it to the number pool.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class TxtNumber : MonoBehaviour {

    public Text textnum;
    public CanvasRenderer cvr;

    public void SetNumber(int num){
        textnum.text = num.ToString();
        Num_Ani();
    }

    void Num_Ani(){
        Hashtable ht = GameGlobal.htpool.Create();
        ht.Clear();
        ht.Add("y",10f);
        ht.Add("time",2.5f);
        ht.Add("easytype",iTween.EaseType.easeInOutCirc);
        ht.Add("oncomplete","on_complete");
        iTween.MoveBy(gameObject, ht);
        GameGlobal.htpool.Delete(ht);

        GameUtils.DelayRun(this, 0.5f, () => {
            Hashtable htt = GameGlobal.htpool.Create();
            htt.Clear();
            htt.Add("from", 1.0f);
            htt.Add("to", 0.0f);
            htt.Add("time", 0.5f);
            htt.Add("onupdate", "on_update");
            htt.Add("onupdatetarget", gameObject);
            // The fade finishes at 1.0 s, before the 2.5 s rise, so its on_complete cuts the rise
            // short and despawns the number.
            htt.Add("oncomplete", "on_complete");
            htt.Add("oncompletetarget", gameObject);
            iTween.ValueTo(textnum.gameObject, htt);
            GameGlobal.htpool.Delete(htt);
        });
    }

    void on_complete(){
        iTween.Stop(this.gameObject);
        GameGlobal.pool_num.Despawn(this.transform);
    }

    void on_update(float alpha){
        cvr.SetAlpha(alpha);
    }
}
