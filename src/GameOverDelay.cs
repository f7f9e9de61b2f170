/*
 * When MoveComplete is called, it stops this object's tweens, starts an upward 10-unit move whose
 * completion calls MoveComplete again, and runs a 0.8-second fade from 1 to 0. alpha_update writes
 * each value into the sprite's alpha and destroys the object once alpha reaches 0.
 */
using UnityEngine;
using System.Collections;

public class GameOverDelay : MonoBehaviour
{
  private SpriteRenderer sr;

  private void MoveComplete()
  {
    iTween.Stop(gameObject);
    Debuger.Log("Move Complete");

    Hashtable htup = new Hashtable();
    htup.Add("y", 10.0f);
    htup.Add("easetype", iTween.EaseType.linear);
    htup.Add("oncomplete", "MoveComplete");
    iTween.MoveBy(gameObject, htup);

    sr = gameObject.GetComponent<SpriteRenderer>();
    Hashtable ht = new Hashtable();
    ht.Clear();
    ht.Add("from", 1.0f);
    ht.Add("to", 0.0f);
    ht.Add("time", 0.8f);
    ht.Add("onupdate", "alpha_update");
    iTween.ValueTo(gameObject, ht);
  }

  private void alpha_update(float alpha)
  {
    Color c = sr.color;
    c.a = alpha;
    sr.color = c;

    if (alpha <= 0.0f) {
        iTween.Stop(gameObject);
        Object.Destroy(gameObject);
    }
  }
}
