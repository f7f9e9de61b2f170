/*
 * Swaps this sprite to background bg_<index> and spawns the matching effect prefab. The last
 * spawned instance is kept in the shared static stageFx.
 */
using UnityEngine;

public class BgPicSelect : MonoBehaviour {

	SpriteRenderer sr;


	public static GameObject stageFx;
	// Use this for initialization

	void Start () {
		sr = gameObject.GetComponent<SpriteRenderer> ();
	}

	public void Select(int index)
	{
		Sprite sp = Func.getResourcesImage("bgp/bg_" + index);
		// Select can be called before Start.
		if (sr == null) {
			sr = gameObject.GetComponent<SpriteRenderer>();
		}
		if (sp != null) {
			sr.sprite = sp;
		}

		GameObject go = (GameObject)GameGlobal.res_manager.Load ("fx/fx_bg" + index);
		if (go != null) {
			stageFx = (GameObject)Object.Instantiate (go);
		}
	}


}
