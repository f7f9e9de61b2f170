/*
 * On start, logs the average damage of the pet data fetched with 1001 and 0.
 */
using UnityEngine;

public class testK : MonoBehaviour
{

	void Start ()
	{
		Fight_pet fp = DataPort.pet.getPetData (1001, 0);
		Debuger.Log ("fight pet average damage : " + fp.damageAverage);
	}
	
	void Update ()
	{
	}
}
