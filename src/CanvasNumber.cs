/*
 * Floating damage number. SetHitNumber builds one child Image per digit, plus a "!" for heavy
 * hits, centered on this object. iTween then lifts it 7 units over 3.5 s and destroys it, while a
 * parallel tween grows it to maxScale; on_complete2 then shrinks it and starts an animator on each
 * child. Fairy and Tower hits show nothing.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System.Collections.Generic;

public class CanvasNumber : MonoBehaviour {

	/// <summary>
	/// Entries 0 to 9 are looked up by digit value; the last entry is the "!" mark.
	/// </summary>
	public Sprite[] sprites;
	public RuntimeAnimatorController rac;

	private GameObject singleNum;

	private List<int> numlist;

	private List<GameObject> gameObjectList;

	private HitType hitT;

	void Start () {
	}

	public void SetHitNumber(int num,HitType hitType)
	{
		switch (hitType) {
		case HitType.Normal:
			SetNumber (num, 0.02f, HitType.Normal);
			break;
		case HitType.Heavy:
			SetNumber (num, 0.03f, HitType.Heavy);
			Color mycolorRed = new Color (1.0f, 0f, 0f);
			// The red tint also covers the "!" image and any images left from earlier calls,
			// because gameObjectList is not cleared between calls.
			foreach(GameObject go in gameObjectList){
				Image img = go.GetComponent<Image>();
				img.color = mycolorRed;
			}
			break;
		case HitType.Fairy:
			break;
		case HitType.Tower:
			break;
		}
	}

	public void SetRedNumber(int num){
		SetHitNumber (num, HitType.Heavy);
	}

	public void SetNumber(int num){
		SetHitNumber (num, HitType.Normal);
	}

	public void SetNumber(int num,float maxScale,HitType hitType)
	{
		// Every glyph is spaced by the width of sprites[0].
		Bounds bounds = sprites [0].bounds;
		Vector3 v3extents = bounds.extents;
		float sinW = v3extents.x * 2;
		int numCount = PartNumber (num);		

		float numsLength = sinW * numCount;
		float harfNumLength = numsLength / 2;
		if(gameObjectList == null){
			gameObjectList = new List<GameObject>();
		}
		// Example: 305 with a glyph width of 1 places digits at x = -1.5, -0.5 and 0.5, and a
		// heavy "!" at 1.5.
		float startX = harfNumLength * (-1);
		Vector3 numposition = new Vector3(startX,0,0);
		Vector3 tmpscale = Vector3.one * 0.5f;

		for (int i = 0; i < numCount; i++) {
			GameObject singleGameObject = new GameObject("num");
			Image image = singleGameObject.AddComponent<Image>() as Image;
			singleGameObject.transform.SetParent(transform);
			singleGameObject.transform.position = transform.position + numposition;
			singleGameObject.transform.localScale = (tmpscale);
			// numlist holds the least significant digit first, so reading it backwards lays the
			// digits out left to right.
			image.sprite = sprites [numlist [numCount - i - 1]];
			gameObjectList.Add(singleGameObject);
			numposition.x += sinW;
		}

		hitT = hitType;

		switch (hitType) {
		case HitType.Normal:
			break;
		case HitType.Heavy:
			GameObject singleGameObject1 = new GameObject("!");
			Image image1 = singleGameObject1.AddComponent<Image>() as Image;
			singleGameObject1.transform.SetParent(transform);
			singleGameObject1.transform.position = transform.position + numposition;
			singleGameObject1.transform.localScale = (tmpscale);
			image1.sprite = sprites [sprites.Length - 1];
			gameObjectList.Add(singleGameObject1);
			break;
		}

		// The 3.5 s rise outlasts the 0.5 s grow plus the 2 s shrink, so on_complete destroys the
		// object after the shrink has finished.
		Hashtable smotion2 = new Hashtable ();
		smotion2.Add ("y", 7f);
		smotion2.Add ("time", 3.5f);
		smotion2.Add ("easetype", iTween.EaseType.easeInOutCirc);
		smotion2.Add ("oncomplete", "on_complete");
		iTween.MoveBy (gameObject, smotion2);

		Hashtable smotion1 = new Hashtable ();
		smotion1.Add ("scale", Vector3.one * maxScale);
		smotion1.Add ("time", 0.5f);
		smotion1.Add ("oncomplete", "on_complete2");
		iTween.ScaleTo (gameObject, smotion1);
	}

	/// <summary>
	/// iTween calls this by name when the rise finishes.
	/// </summary>
	private void on_complete()
	{
		Destroy (this.gameObject);
	}


	private void on_complete2()
	{
		Hashtable smotion = new Hashtable ();
		smotion.Add ("scale", Vector3.one * 0.01f);
		smotion.Add ("time", 2);
		smotion.Add ("easetype", iTween.EaseType.easeInCirc);
		iTween.ScaleTo (gameObject, smotion);
		foreach (GameObject go in gameObjectList) {
			// Each glyph gets an Animator using rac, but only heavy hits play a named state.
			Animator tmpAnimator = go.AddComponent<Animator> ();
			tmpAnimator.runtimeAnimatorController = rac;
			switch (hitT) {
			case HitType.Heavy:
				tmpAnimator.Play ("num_move_red");
				break;
			default:
				break;
			}
		}

	}

	/// <summary>
	/// Fills numlist with the least significant digit first and returns the digit count. An input
	/// of 0 gives [0] and returns 1; a negative number returns 0, so no glyphs are built.
	/// </summary>
	private int PartNumber(int num) 
	{
		if(numlist == null)
		{
			numlist = new List<int> ();		
		}
		numlist.Clear ();
		int cntNum = 0;
		if (num == 0) {
			numlist.Add (0);

			return 1;
		} 
		while (num > 0) {
			int mn = num % 10;
			numlist.Add (mn);
			num = num / 10;
			cntNum ++;
		}
		return cntNum;
	}
}
