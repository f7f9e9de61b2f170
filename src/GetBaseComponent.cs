using UnityEngine;

/// <summary>
/// Only looks up and logs this object's BaseMoveScript.
/// </summary>
public class GetBaseComponent : MonoBehaviour 
{
	private BaseMoveScript baseMove;

	// Use this for initialization
	void Start () 
	{
		baseMove = gameObject.GetComponent<BaseMoveScript>();
		Debuger.Log("Base Move Script : " + baseMove);
	}
	
	// Update is called once per frame
	void Update () 
	{
	}
}
