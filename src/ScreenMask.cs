/*
 * Fades the mask's alpha from start_value to end_value over delay seconds with iTween. iTween
 * calls UpdateValue and Complete by their string names, and Complete then runs fnAction.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI ;
using System ;

public class ScreenMask : MonoBehaviour {

	public Image mask ;

	public float delay = 0.4f;

	public float start_value = 1f;
	
	public float end_value ;

	public Action fnAction;

	public ScreenMask ()
	{
		// By default, the object destroys itself when the fade ends; assigning fnAction replaces
		// this.
		fnAction=new Action(DefaultProcess);
	}

	public void Run()
	{
		
		Hashtable args = new Hashtable();
		args.Add("from",start_value);
		args.Add("to",end_value);
		args.Add("time",delay);
		
		args.Add("onupdate","UpdateValue");
		args.Add("oncomplete", "Complete");
		iTween.ValueTo(gameObject,args);
	}

	
	void UpdateValue( float value )
	{
	
		Color tempcolor = mask.color ;
		tempcolor.a = value ;
		mask.color = tempcolor ;
	
	}

	void DefaultProcess()
	{
		GameObject.Destroy(gameObject);
	}

	void Complete ()
	{
		if(fnAction!=null) 
		{
			fnAction();
		}
	}
}
