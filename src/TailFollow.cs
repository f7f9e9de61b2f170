using UnityEngine;

/// <summary>
/// Copies the target's position each frame and does nothing while there is no target.
/// </summary>
public class TailFollow : MonoBehaviour {
    [HideInInspector]
    public Transform target;
	
	// Update is called once per frame
	void Update () {
        if (target)
        {
            transform.position = target.position;
        }
	}
}
