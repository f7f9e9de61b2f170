/*
 * A three-slot background carousel holds the previous, current and next pictures around currID out
 * of totalLength. tweenL and tweenR slide two slots with iTween, rotate listLoad and step currID.
 * TweenEnd snaps all slots back to the three saved positions and reloads the textures.
 * SetTweenProperty must run first, since it captures the positions and does the first load.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

public class Tween_LoadBG : MonoBehaviour
{
	private ICO_LOAD bg0;
	private ICO_LOAD bg1;
	private ICO_LOAD bg2;
	private Vector3 pos0;
	private Vector3 pos1;
	private Vector3 pos2;

	private bool _isTweenIng;
	private List<ICO_LOAD> listLoad;
	private int currID;
	private int totalLength;
	private MainSelectCopy copy;

	/// <summary>
	/// True from the start of a slide until TweenEnd; slide requests in between are ignored.
	/// </summary>
	public bool isTweenIng {
		get{ return _isTweenIng; }
	}

	public void SetTweenProperty (ICO_LOAD _bg0, ICO_LOAD _bg1, ICO_LOAD _bg2, int _CurrID, int _totalLength, MainSelectCopy _copy)
	{
		currID = _CurrID;
		copy = _copy;
		listLoad = new List<ICO_LOAD> ();
		listLoad.Add (_bg0);
		listLoad.Add (_bg1);
		listLoad.Add (_bg2);
		pos0 = _bg0.transform.position;
		pos1 = _bg1.transform.position;
		pos2 = _bg2.transform.position;
		totalLength = _totalLength;
		Debuger.Log ("pos0  " + pos0.x);
		Debuger.Log ("pos1  " + pos1.x);
		Debuger.Log ("pos2  " + pos2.x);
		loadBG ();		
	}

	private void loadBG ()
	{
		// Picture names are 1-based: currID 0 loads bg_1 as current and bg_2 as next, and leaves
		// the previous slot unloaded.
		if (currID == 0) {
		} else {
			listLoad [0].loadTexture ("bgp/bg_" + (currID - 1 + 1));	//第一张背景图
		}
		listLoad [1].loadTexture ("bgp/bg_" + (currID + 1));	//当前背景图
		// At the last id the next slot is not loaded.
		if (currID >= totalLength - 1) {
		} else {
			listLoad [2].loadTexture ("bgp/bg_" + (currID + 1 + 1));	//第三张背景图
		}
		copy.loadFX ();
	}

	//Left side sled to the right key 
	public void tweenL ()
	{
		if (_isTweenIng) {
			return;
		}
		if (currID > 0) {
			// Previous moves to centre and centre to the right. The list then rotates so the old
			// right slot becomes the new previous, e.g. currID 3 becomes 2.
			tweenTo (listLoad [0].gameObject, "tweenLoad0", pos1.x, false);
			tweenTo (listLoad [1].gameObject, "tweenLoad1", pos2.x, true);
			List<ICO_LOAD> tmp = new List<ICO_LOAD> ();
			tmp.Add (listLoad [2]); 
			tmp.Add (listLoad [0]);
			tmp.Add (listLoad [1]);
			listLoad = tmp;
			_isTweenIng = true;
			currID--;
		}
	}

	//Right sliding sled to the left key 
	public void tweenR ()
	{
		if (_isTweenIng) {
			return;
		}
		if (currID < totalLength - 1) {
			// The mirror of tweenL: centre moves left, right moves to centre, and the old left
			// slot becomes the new next.
			tweenTo (listLoad [1].gameObject, "tweenLoad1", pos0.x, false);
			tweenTo (listLoad [2].gameObject, "tweenLoad2", pos1.x, true);
			List<ICO_LOAD> tmp = new List<ICO_LOAD> ();
			tmp.Add (listLoad [1]);
			tmp.Add (listLoad [2]);
			tmp.Add (listLoad [0]);
			listLoad = tmp;
			_isTweenIng = true;
			currID++;
		}
	}

	private void tweenTo (GameObject _gameObject, string _name, float _x, bool isComp)
	{
		// Errors from stopping an earlier tween are ignored so that the new move still starts.
		try {
			iTween.StopByName (_name);
		} catch (Exception) {
		}
		Hashtable ht = new Hashtable ();
		//时间
		ht.Add ("time", 1);
		//x坐标
		ht.Add ("x", _x);

		// Only one of the two tweens carries the callback, so TweenEnd runs once per slide.
		if (isComp) {
			Debuger.Log ("缓动开始");
			//完成回调
			ht.Add ("oncomplete", "TweenEnd");
			ht.Add ("oncompletetarget", this.gameObject);
		}

		iTween.MoveTo (_gameObject, ht);
	}

	private void TweenEnd ()
	{
		Debuger.Log ("缓动结束");
		// The untweened third slot is moved here into its new position, which matches the rotated
		// list.
		listLoad [0].gameObject.transform.position = pos0;
		listLoad [1].gameObject.transform.position = pos1;
		listLoad [2].gameObject.transform.position = pos2;
		loadBG (); 
		_isTweenIng = false;
	}
}
