using UnityEngine;

public class TestTextureResource : MonoBehaviour {

	private ResourceManager<GameObject> loader;

	void Awake() {

		// Created in Awake so it exists before any Start runs.
		loader = new ResourceManager<GameObject> ();

	}

	// Use this for initialization
	void Start () {
	}

	// Update is called once per frame
	void Update () {
	
	}
}
