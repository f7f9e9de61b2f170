using UnityEngine;

public class TestSlowMove : MonoBehaviour {

	public Transform target;

	void Start () {
			
	}
	
	// Update is called once per frame
	void Update () {
		// Moves 10% of the remaining gap per frame: 10 units away steps 1, then 0.9.
		transform.position += (target.position - transform.position) * 0.1f;
	}
}
