using UnityEngine;

public class PositionInWorld : MonoBehaviour
{
	public PositionInWorld ()
	{
	}
	
	// Use this for initialization
	void Start ()
	{
	}
	
	// Update is called once per frame
	void Update ()
	{
		if (Input.GetMouseButtonDown(0))
		{
			// Mouse z is 0, so the world point sits at the camera's depth. x and y are only
			// meaningful for an orthographic camera.
			Debuger.Log("Mouse Position : " + Input.mousePosition + ", " + Camera.main.ScreenToWorldPoint(Input.mousePosition));
		}
	}
}
