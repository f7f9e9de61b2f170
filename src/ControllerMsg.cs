/*
 * Keeps two notice badges in step with the achievement and relic flags: it sets them once at Start
 * and again on each change event.
 */
using UnityEngine;

public class ControllerMsg : MonoBehaviour {
	public GameObject achieveMsg ;
	public GameObject relicsMsg;


	void Start () 
	{
		DataPort.achieve.onValueChangedMsg += updateAchieve;

		DataPort.user.onValueChangedMsg += updateRelics;
		// checkAchieve runs before the first read of isAchieveComplete.
		DataPort.achieve.checkAchieve();
		achieveMsg.SetActive(DataPort.achieve.isAchieveComplete);

		relicsMsg.SetActive(DataPort.user.data.isRelicsMsg);
	}
	
	void Update () {
	
	}

	void updateAchieve(bool changeB)
	{
		achieveMsg.SetActive(DataPort.achieve.isAchieveComplete);
	}
	void updateRelics(bool changeB)
	{
		relicsMsg.SetActive(DataPort.user.data.isRelicsMsg);

	}

	/// <summary>
	/// Unsubscribes so the data events no longer call into this destroyed object.
	/// </summary>
	void OnDestroy()
	{
		DataPort.achieve.onValueChangedMsg -= updateAchieve;

		DataPort.user.onValueChangedMsg -= updateRelics;
	}
}
