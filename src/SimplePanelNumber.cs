/*
 * Builds a number from digit sprites as child Images centred on this object, then tweens it.
 * SetNumber splits the value into digits, lays them out left to right and starts Num_Ani. Num_Ani
 * moves the object up for 3.5 s and scales it up to maxScale over 0.5 s. When the scale finishes,
 * the object shrinks back and attaches numAni to each digit. When the move finishes, the object is
 * destroyed.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

using UnityEngine.UI;


public class SimplePanelNumber : MonoBehaviour {
	public Sprite [] sprites;
	public RuntimeAnimatorController numAni;
    private List<int> numlist;
    private List<GameObject> gameObjectList;
    private CanvasRenderer canvasRenderer;
	public float maxScale = 1f;
	public float allScale = 0.5f;

	/// <summary>
	/// Fills numlist with digits, least significant first, and returns their count: 407 gives [7,
	/// 0, 4] and 3, zero gives [0] and 1, and a negative number gives an empty list and 0.
	/// </summary>
	private int PartNumber(int num){
        if (numlist == null)
        {
            numlist = new List<int>();
        }
		numlist.Clear ();
		int len = 0;
		if (num == 0) {
			numlist.Add(0);
			return 1;
		}
		while (num > 0) {
			int n = num % 10;
			numlist.Add(n);
			num = num / 10;
			len++;
		}
		return len;
	}
	public void SetNumber(int num){
		// Every digit advances by the first sprite's width less 5, and sprites is indexed by digit
		// value, so it needs an entry for each of 0 to 9.
		float w = sprites [0].textureRect.width -5f;
		int len = PartNumber (num);
		// Starting at minus half the row width centres the digits: with w 40 and 3 digits, the
		// first digit sits at -60, then -20, then 20.
		float half = w*len/ 2;
        if (gameObjectList == null)
        {
            gameObjectList = new List<GameObject>();
        }
        canvasRenderer = gameObject.GetComponent<CanvasRenderer>();
        float pos = half * -1f;
        Vector3 numpos = new Vector3(pos, 0, 0);
		for (int i = 0; i < len; i++) {
			GameObject obj = new GameObject ("num");
			Image image = obj.AddComponent<Image> ();
            obj.transform.SetParent(transform);
            obj.transform.position = transform.position + numpos;
			// Reads numlist backwards so the most significant digit is placed first, at the left.
			image.sprite = sprites[numlist[len-i-1]];
            image.SetNativeSize();
            gameObjectList.Add (obj);
			numpos.x +=w;
		}
		RectTransform rect = gameObject.GetComponent<RectTransform> ();
		rect.localScale = Vector3.one * allScale;
		Num_Ani ();
	}


    void Num_Ani()
    {
        Hashtable tween = new Hashtable();
        tween.Add("y", 100f);
        tween.Add("time", 3.5f);
        tween.Add("easytype", iTween.EaseType.easeInOutCirc);
        // iTween sends this callback name as a message to this object, so on_complete destroys it
        // when the upward move ends.
        tween.Add("oncomplete", "on_complete");
        iTween.MoveBy(gameObject, tween);
        Hashtable tween2 = new Hashtable();
		tween2.Add("scale", Vector3.one * maxScale * allScale);
        tween2.Add("time", 0.5f);
        tween2.Add("oncomplete", "on_complete2");
        iTween.ScaleTo(gameObject, tween2);
    }

    void on_complete()
    {
        Destroy(gameObject);
    }

    /// <summary>
    /// Runs after the 0.5 s grow ends; it shrinks the panel back to allScale over 1 s, and only
    /// then gives each digit its animator.
    /// </summary>
    void on_complete2()
    {
        Hashtable tween = new Hashtable();
		tween.Add ("scale", Vector3.one * allScale);
        tween.Add("time", 1f);
        tween.Add("easetype", iTween.EaseType.easeInCirc);
        iTween.ScaleTo(gameObject, tween);

		foreach (GameObject obj in gameObjectList) {
			Animator animator = obj.AddComponent<Animator>();
			animator.runtimeAnimatorController = numAni;
		}
    }
}
