using UnityEngine;

public class TestAddChild : MonoBehaviour {
    Canvas canvas;
	// Use this for initialization
	void Start () {
        // Sets parent directly; the object keeps its world position.
        GameObject tGO = new GameObject();
        tGO.transform.parent = transform;
	}
	
	// Update is called once per frame
	void Update () {
	    
	}
}
