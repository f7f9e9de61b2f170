using UnityEngine;
using UnityEngine.UI;

public class CRAlpha : MonoBehaviour {

	private CanvasRenderer cr;

	// Use this for initialization
	void Start () {
		cr = GetComponent<CanvasRenderer> ();
	}
	
	// Update is called once per frame
	void Update () {
		// The tween value is recomputed every frame and removes the CanvasRenderer once alpha
		// reaches 0.
		cr.SetAlpha (iTween.FloatUpdate (cr.GetAlpha (), 0, 2));
		if (cr.GetAlpha() <= 0 ) {
			Destroy (cr);
		}
	}
}
