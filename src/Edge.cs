/*
 * Caches the Edge on the object named edge, found on first access, and after startDelay hides
 * blackImg 0.1 s later.
 */
using UnityEngine;

public class Edge : MonoBehaviour
{
    public GameObject blackImg;
  
    static Edge _instance = null;
    public static Edge Instance
    {
        get
        {
            if (!_instance)
            {
                _instance = GameObject.Find("edge").GetComponent<Edge>();
            }
            return _instance;
        }
    }

    public void setActiveObj(bool type)
	{
		blackImg.SetActive (type);
	}
	
	public void startDelay()
	{
		Invoke ("endDelay", 0.1f);
	}
	
	void endDelay()
	{
		setActiveObj (false);
	}
	
}
