/*
 * Blinks a SpriteRenderer by tweening its alpha back and forth with iTween.ValueTo, then calls the
 * end action. Flash starts with it_complete2 (fade 1 to 0), and the two completion methods
 * alternate through oncomplete. Each one decrements flashTimes and calls it_complete3 once the
 * count drops below zero. With times 2 there is one fade out, one fade in, and then the callback
 * runs.
 */
using UnityEngine;
using System.Collections;

public class FlashDestroy : MonoBehaviour {

	private SpriteRenderer sr;
	private float flashDelay;
	/// <summary>
	/// 闪烁总次数.
	/// </summary>
	private int flashTimes = 1;
	private System.Action end_func;

	public void Flash(SpriteRenderer sprite, int times, float delay, System.Action end_action) {

		this.flashTimes = times;
		this.flashDelay = delay;
		end_func = end_action;
		sr = sprite;
		it_complete2();
	}

	void it_complete1() {
		flashTimes--;
		if(flashTimes < 0) {
			it_complete3();
			return ;
		}
		iTween.Stop(gameObject);
		Hashtable ht = new Hashtable();
		ht.Add ("from", 0f);
		ht.Add ("to",1f);
		ht.Add ("time", flashDelay);
		ht.Add ("onupdate","it_update");
		ht.Add ("oncomplete","it_complete2");
		ht.Add ("oncompletetarget",gameObject);
		iTween.ValueTo (gameObject,ht);
	}

	void it_complete2() {
		flashTimes--;
		if(flashTimes < 0) {
			it_complete3();
			return ;
		}
		iTween.Stop(gameObject);

		Hashtable ht = new Hashtable();
		ht.Add ("from", 1f);
		ht.Add ("to",0f);
		ht.Add ("time", flashDelay);
		ht.Add ("onupdate","it_update");
		ht.Add ("oncomplete","it_complete1");
		ht.Add ("oncompletetarget",gameObject);
		iTween.ValueTo (gameObject,ht);
	}

	void it_complete3() {
		if(end_func != null) {
			end_func();
		}
	}

	/// <summary>
	/// Called on every tween update with the current value; only the alpha channel is changed.
	/// </summary>
	void it_update(float alpha) {
		Color color = sr.color;
		color.a = alpha;
		sr.color = color;
	}
}
