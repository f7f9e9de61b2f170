using UnityEngine;

public class testFlipCanvas : MonoBehaviour {

	private RectTransform rectTransf;

	// Use this for initialization
	void Start () 
	{
		rectTransf = this.gameObject.GetComponent<RectTransform>();
		// A negative x scale mirrors the canvas horizontally.
		rectTransf.localScale = new Vector3(-1,1,1);
	}
	
	// Update is called once per frame
	void Update () 
	{
	
	}
}
