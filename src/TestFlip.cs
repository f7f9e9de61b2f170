using UnityEngine;

public class TestFlip : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void OnGUI(){


		if(GUI.Button(new Rect(100, 0, 100, 100), "Flip")){

			// Vector3 is a struct, so scale is written back; presses alternate 1, -1, 1.
			Vector3 scale = this.transform.localScale;
			scale.x *= -1;
			this.transform.localScale = scale;
		}
	}
}
