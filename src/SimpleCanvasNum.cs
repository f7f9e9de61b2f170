/*
 * Shows an integer as a row of digit images, then animates and destroys it. SetNumber splits the
 * digits, places them, and starts two iTween animations: the 0.5 s scale-up finishes first and
 * starts a shrink, adding an animator to each digit, while the 3.5 s upward move finishes last and
 * destroys the object.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic ;
using UnityEngine.UI ;

/// <summary>
/// 简单数字显示器
/// </summary>
public class SimpleCanvasNum : MonoBehaviour {
	/// <summary>
	/// Digit d uses sprites[d].
	/// </summary>
	public Sprite[] sprites ;

	public RuntimeAnimatorController numAni ;

	List<int> numlist ;

	List<GameObject> gameObjectList ;

	public float maxScale = 0.02f ;


	/// <summary>
	/// Stores digits least significant first and returns their count: 407 gives [7,0,4] and 3, and
	/// 0 gives [0] and 1. A negative number gives no digits.
	/// </summary>
	private int PartNumber(int num)
	{
		if(numlist == null) {
			numlist = new List<int>();
		}
		numlist.Clear();

		int count = 0 ;
		if(num == 0)
		{
			numlist.Add(0);
			return 1 ;
		}

		while(num > 0){
			int nnn = num % 10 ;
			numlist.Add(nnn);
			num /= 10 ;
			count ++ ;
		}

		return count ;
	}

	public void SetNumber(int num)
	{
		// Every digit uses the width of the first sprite.
		float enumWidth = sprites[0].bounds .extents.x * 2;
		
		int count = PartNumber(num) ;

		// Half the row width; with three digits of width 1, the digits are placed at x -1.5, -0.5
		// and 0.5.
		float totalwidth = enumWidth * count / 2;

		if( gameObjectList == null) gameObjectList = new List<GameObject>();


		float xpos = totalwidth * -1; 
		Vector3 v3 = new Vector3(xpos , 0 , 0);
		Vector3 v3scale = Vector3.one * 0.5f ;

		for(int i = 0 ; i < count ; i++)
		{
			GameObject ago = new GameObject("num") ;
			Image agoimg = ago.AddComponent<Image>() ;
			ago.transform.SetParent(transform);
			ago.transform.position = transform.position + v3 ;
			ago.transform.localScale = v3scale;

			// Reads numlist backwards so the most significant digit comes first.
			agoimg.sprite = sprites[ numlist[count - i - 1] ];

			gameObjectList.Add(ago);

			v3 .x += enumWidth ;
		}

		Begin_Num_Move();

	}

	private void Begin_Num_Move()
	{
		Hashtable args = new Hashtable();
		args.Add("y",10f );
		args.Add("time",3.5f);
		args.Add("easytype", iTween.EaseType.easeInOutCirc);
		args.Add("oncomplete","on_complete");
		iTween.MoveBy(gameObject,args);

		Hashtable scalearg = new Hashtable();
		scalearg .Add("scale" , Vector3.one * maxScale);
		scalearg .Add("time" , 0.5f);
		scalearg .Add("oncomplete","on_complete2");
		
		iTween.ScaleTo(gameObject , scalearg);


	}

	void on_complete()
	{
		Destroy(gameObject);
	}

	/// <summary>
	/// Runs after the scale-up: a slower shrink starts, and each digit gets the numAni animator.
	/// </summary>
	void on_complete2()
	{
		Hashtable scale = new Hashtable();
		scale .Add("scale" , Vector3.one * 0.01f);
		scale.Add("time" , 2f);
		scale.Add("easetype" , iTween.EaseType.easeInCirc);
		
		iTween.ScaleTo(gameObject , scale);

		// 给每一个字添加动画
		foreach (GameObject go in gameObjectList){
			Animator animator = go . AddComponent<Animator>() as Animator;
			animator.runtimeAnimatorController = numAni ;
		}

	}

}
