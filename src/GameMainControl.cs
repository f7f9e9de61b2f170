/*
 * Makes the camera follow the role's x in FixedUpdate, eased with Lerp and clamped between
 * cameraLimitLeft and cameraLimitRight. Cx keeps the clamped x. The role comes from InitRole or
 * the inspector and must be set before FixedUpdate runs.
 */
using UnityEngine;

public class GameMainControl : MonoBehaviour
{
    [HideInInspector]
    public GameObject role;
    private Transform transf;
    private Transform roleTransf;
    public float Cx;
    public float CameraSpeed = 1f;
    public float cameraLimitLeft = -6.2f;
	public float cameraLimitRight = 6.2f;
	
	private Vector3 newPos = Vector3.zero;
    void Start()
    {
        transf = transform;
        if (role != null)
        {
            roleTransf = role.transform;
        }
    }

    public void InitRole(GameObject player)
    {
        role = player;
        transf = transform;
        roleTransf = role.transform;
    }

    
    private void LimitCamera()
	{
		Vector3 pos = gameObject.transform.position;
		
		if (pos.x < cameraLimitLeft)
		{
			pos.x = cameraLimitLeft;
		} 
		else if(pos.x >cameraLimitRight)
		{
			pos.x = cameraLimitRight;
		}
		transform.position = pos;
        Cx = pos.x;
    }

	void FixedUpdate ()
    {
		newPos = transf.position;
		newPos.x = roleTransf.position.x;
		// In FixedUpdate, deltaTime is the fixed step. A step of 0.02 with speed 1 closes 2% of
		// the gap each update.
		transf.position = Vector3.Lerp(transf.position, newPos, Time.deltaTime * CameraSpeed);
		LimitCamera();
	}
}
