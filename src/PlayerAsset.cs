using UnityEngine;

/// <summary>
/// Holds no data or behaviour of its own.
/// </summary>
public class PlayerAsset : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
