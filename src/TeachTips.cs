using UnityEngine;

public class TeachTips : MonoBehaviour {

    Transform transf;
    Vector3 fixPos = Vector3.zero;

    // Use this for initialization
    void Start()
    {
        transf = transform;
    }
    
    // Update is called once per frame
    void Update()
    {
        // Maps fixPos through the main camera's view onto the UI camera, keeping the tip on a
        // world point.
        Vector3 newpos = GameGlobal.mCamera.worldToCameraMatrix.MultiplyPoint(fixPos);
        transf.position = GameGlobal.uiCamera.cameraToWorldMatrix.MultiplyPoint(newpos);
    }
}
