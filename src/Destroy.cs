using UnityEngine;

public class Destroy : MonoBehaviour {
	public float lifetime = 2;
	// Use this for initialization
	void Awake () {
		// lifetime is read once here, so only the value set before Awake takes effect.
		Destroy (gameObject, lifetime);
	}
}
