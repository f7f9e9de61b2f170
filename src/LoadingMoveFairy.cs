/*
 * Slides the fairy sprite along a fixed local row as loading progresses.
 */
using UnityEngine;

public class LoadingMoveFairy : MonoBehaviour
{
	public GameObject fairyObj;
	
	Vector3 v3;
	
	float initX;
	float moveS;

	void Start()
	{
		v3.x = fairyObj.transform.position.x;
		
		Debuger.Log(fairyObj.transform.position.x + "," + fairyObj.transform.position.y + "," + fairyObj.transform.position.z);
		Debuger.Log(fairyObj.transform.localPosition.x + "," + fairyObj.transform.localPosition.y + "," + fairyObj.transform.localPosition.z);
		v3.y = -394f;
		v3.z = -3151f;

		initX = -240f;
		moveS = 460;
	}
	public void updateMove(float value)
	{
		
		// A value of 0 gives x = -240 and a value of 1 gives -240 + 460 = 220; y and z stay at the
		// values Start set.
		v3.x = initX + (float)System.Math.Round(moveS * value, 2);

		fairyObj.transform.localPosition = v3;
	}
}
