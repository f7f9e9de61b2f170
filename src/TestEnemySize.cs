using UnityEngine;

public class TestEnemySize : MonoBehaviour {

	public GameObject enemy;
	// Use this for initialization
	void Start () {
	
		// Bounds are world-space, so they include position and scale.
		SpriteRenderer sprite = enemy.GetComponent<SpriteRenderer>();
	
		Debuger.Log("Cenrer : " + sprite.bounds.center);
		Debuger.Log("Extens : " + sprite.bounds.extents);
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
