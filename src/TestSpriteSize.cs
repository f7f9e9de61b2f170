using UnityEngine;

public class TestSpriteSize : MonoBehaviour {

	private SpriteRenderer sr;

	// Use this for initialization
	void Start () {
		sr = gameObject.GetComponent<SpriteRenderer>();
	}

	void OnGUI() {

		if (GUILayout.Button ("Print position")) {
			// Bounds are in the sprite's local space; extents are half the size.
			Debuger.Log(sr.sprite.bounds.center);
			Debuger.Log(sr.sprite.bounds.extents);
		}
	}
	
	// Update is called once per frame
	void Update () {
	}
}
