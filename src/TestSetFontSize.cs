using UnityEngine;
using UnityEngine.UI;

public class TestSetFontSize : MonoBehaviour {

	public Text txt;

	void Start () {
		// Halves the text's rendered size by scaling; the font size stays unchanged.
		txt.rectTransform.localScale = new Vector3(0.5f, 0.5f, 0.5f);
	}

	void OnGUI() {
	}
	
	// Update is called once per frame
	void Update () {

	}
}
