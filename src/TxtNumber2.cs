/*
 * Animates a number popup in steps chained by iTween callbacks. The text grows to 1.5 times its
 * stored scale in 0.05 s, then shrinks back in 0.05 s. After 0.5 s it rises 2.5 units over 1 s
 * while the text and optional image fade over 0.6 s. When the rise completes, the object returns
 * to the pool with its scale and alpha reset.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class TxtNumber2 : MonoBehaviour {

    public Text textnum;
    public CanvasRenderer cvr;
    public CanvasRenderer imgcvr;
    Vector3 ogrinSize;

    public void SetNumber(long num){
        textnum.text = num.ToString();
        // Scale is read on each SetNumber, so a pooled object must already be back at base scale,
        // which move_complete restores.
        ogrinSize = textnum.rectTransform.localScale;
        Num_Ani();
    }

    void Num_Ani(){
        Hashtable ht = GameGlobal.htpool.Create();
        ht.Clear();
        ht["from"]= ogrinSize;
        // A base scale of (1,1,1) peaks at (1.5,1.5,1.5).
        ht["to"]= ogrinSize+ogrinSize*0.5f;
        ht["time"]= 0.05f;
        ht["onupdate"]= "size_update";
        ht["oncomplete"]= "size_complete";
        iTween.ValueTo(gameObject, ht);
        GameGlobal.htpool.Delete(ht);
    }

    void size_complete(){
        Hashtable ht2 = GameGlobal.htpool.Create();
        ht2.Clear();
        ht2["to"]= ogrinSize;
        ht2["from"]= ogrinSize +ogrinSize *0.5f;
        ht2["time"]= 0.05f;
        ht2["onupdate"]= "size_update";
        ht2["oncomplete"]= "size_complete2";
        iTween.ValueTo(gameObject, ht2);
        GameGlobal.htpool.Delete(ht2);
    }

    void size_update(Vector3 size){
        textnum.rectTransform.localScale = size;
    }

    void size_complete2()
    {

        GameUtils.DelayRun(this, 0.5f, () => {
           

            Hashtable ht = GameGlobal.htpool.Create();
            ht.Clear();

            ht["y"] = 2.5f;
            ht["time"] = 1.0f;
            ht["easytype"] = iTween.EaseType.linear;
            ht["oncomplete"] = "move_complete";

            iTween.MoveBy(gameObject, ht);
            GameGlobal.htpool.Delete(ht);

            Hashtable ht2 = GameGlobal.htpool.Create();
            ht2.Clear();
            ht2["from"] = 1.0f;
            ht2["to"] = 0.0f;
            ht2["time"] = 0.6f;
            ht2["onupdate"] = "alpha_update";

            iTween.ValueTo(gameObject, ht2);
            GameGlobal.htpool.Delete(ht2);

        });

          

    }

    void move_complete(){
        iTween.Stop(this.gameObject);
        GameGlobal.pool_num.Despawn(this.transform);
        // Resetting scale and alpha after despawning makes a reused instance start fully visible
        // at base size.
        textnum.rectTransform.localScale = ogrinSize;
        cvr.SetAlpha(1.0f);
        if (imgcvr != null)
        {
            imgcvr.SetAlpha(1.0f);
        }
    }

    void alpha_update(float alpha){
        cvr.SetAlpha(alpha);
        if (imgcvr != null)
        {
            imgcvr.SetAlpha(alpha);
        }
    }
}
