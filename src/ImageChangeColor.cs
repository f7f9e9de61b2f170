/*
 * Tweens a UI Image's color with iTween, either to targetColor over time or back to orginColor in
 * half a second. Each call first stops any running tween.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class ImageChangeColor : BaseChangeColor
{
    private Image obj;

    public override void ChangeColor()
    {
        obj = gameObject.GetComponent<Image>();
        iTween.Stop(gameObject);
        Hashtable ht = new Hashtable();
        ht.Add("from", obj.color);
        ht.Add("to", targetColor);
        ht.Add("time", time);
        ht.Add("easetype", iTween.EaseType.easeOutQuint);
        // iTween calls the method with this name on this object for each value, so OnUpdate must
        // keep this name and signature.
        ht.Add("onupdate", "OnUpdate");
        iTween.ValueTo(gameObject, ht);
    }

    public override void ResetColor()
    {
        obj = gameObject.GetComponent<Image>();
        iTween.Stop(gameObject);
        Hashtable ht = new Hashtable();
        ht.Add("from", obj.color);
        ht.Add("to", orginColor);
        ht.Add("time", 0.5f);
        ht.Add("onupdate", "OnUpdate");
        iTween.ValueTo(gameObject, ht);
    }

    public void OnUpdate(Color color)
    {
        obj.color = color;
    }
    
}
