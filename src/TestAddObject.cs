using UnityEngine;

public class TestAddObject : MonoBehaviour {

	/// <summary>
	/// Only assigned in the Inspector; nothing here reads it.
	/// </summary>
	public GameObject an_object;
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
