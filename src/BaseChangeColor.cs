/*
 * Registers its object with the color-change manager on Start; subclasses override ChangeColor and
 * ResetColor, which are empty here.
 */
using UnityEngine;

public class BaseChangeColor : MonoBehaviour {

	public Color targetColor;
	public Color orginColor;
	public float time;

	// Use this for initialization
	void Start () {
		GameGlobal.om_color_change.AddObject (this.gameObject);
	}

	public virtual void ChangeColor()
	{
		
	}
	
	public virtual void ResetColor()
	{
		
	}
}
