/*
 * Loads the "uip/num_n" prefab once at start. Each button press spawns it at (200, 100) under this
 * object and shows a random number from 0 to 9999998 through its SimplePanelNumber.
 */
using UnityEngine;

public class TestPanelNumber : MonoBehaviour {

    GameObject resObj;

	// Use this for initialization
	void Start () {
	    resObj = (GameObject)Resources.Load("uip/num_n");
	}
	
	void OnGUI () {
        if (GUILayout.Button("Create Number", new GUILayoutOption[] { }))
        {
            GameObject tObj = (GameObject)Instantiate(resObj, new Vector3(200, 100, 0), Quaternion.identity);
            tObj.transform.SetParent(transform);
            SimplePanelNumber simNum = tObj.GetComponent<SimplePanelNumber>() as SimplePanelNumber;
            simNum.SetNumber(UnityEngine.Random.Range(0, 9999999));
        }

	}
}
