/*
 * Tweens the SpriteRenderer's colour with iTween ValueTo, whose intermediate colours arrive in
 * OnUpdate. ChangeColor goes to targetColor over time, and ResetColor goes back to orginColor over
 * half a second. Each call first stops any iTween on the object, so colour tweens don't overlap.
 */
using UnityEngine;
using System.Collections;

public class SpriteChangeColor : BaseChangeColor {

    private SpriteRenderer obj;

    public override void ChangeColor()
    {
        obj = gameObject.GetComponent<SpriteRenderer>();
        iTween.Stop(gameObject);
        Hashtable tween = new Hashtable();
        tween.Add("from", obj.color);
        tween.Add("to", targetColor);
        tween.Add("time", time);
        tween.Add("easetype", iTween.EaseType.easeOutQuint);
        tween.Add("onupdate", "OnUpdate");
        iTween.ValueTo(gameObject, tween);
    }

    public override void ResetColor()
    {
        obj = gameObject.GetComponent<SpriteRenderer>();
        iTween.Stop(gameObject);
        Hashtable tween = new Hashtable();
        tween.Add("from", obj.color);
        tween.Add("to", orginColor);
        tween.Add("time", 0.5f);
        tween.Add("onupdate", "OnUpdate");
        iTween.ValueTo(gameObject, tween);
    }

    /// <summary>
    /// Called by name through the onupdate key; obj is set by ChangeColor or ResetColor before any
    /// tween starts.
    /// </summary>
    public void OnUpdate(Color color)
    {
        obj.color = color;
    }
}
