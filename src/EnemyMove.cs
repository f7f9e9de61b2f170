using UnityEngine;

public class EnemyMove : MonoBehaviour {

	// Use this for initialization
	void Start () {
		// The target is looked up once, at start.
		FindTarget();
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void FindTarget() {}

	void MoveToTarget() {}

	void JumpToTarget() {}

	void FlyToTarget() {}
}
