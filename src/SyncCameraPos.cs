using UnityEngine;

/// <summary>
/// Copies the target's position every frame, so targetTransform must be set.
/// </summary>
public class SyncCameraPos : MonoBehaviour {

    public Transform targetTransform;

    private Transform transf;
	// Use this for initialization
	void Start () {
        transf = transform;
	}
	
	// Update is called once per frame
	void Update () {
        transf.position = targetTransform.position;
	}
}
