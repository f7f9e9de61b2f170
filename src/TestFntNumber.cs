/*
 * A test harness in which each button press loads the "uip/num_heavy" prefab, places it at (100,
 * 300) under this object and gives its FntNumber a random value from 0 to 99999. If the prefab is
 * missing, it logs an error instead.
 */
using UnityEngine;

public class TestFntNumber : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
    void Update()
    {

	}

    void OnGUI()
    {
        if (GUILayout.Button("Create Number", new GUILayoutOption[] { }))
        {
            GameObject resObj = (GameObject)Resources.Load("uip/num_heavy");

            if (resObj != null)
            {
                GameObject obj = (GameObject)Instantiate(resObj, new Vector3(100, 300), Quaternion.identity);
                obj.transform.SetParent(transform);
                obj.GetComponent<FntNumber>().SetNumber(UnityEngine.Random.Range(0, 100000));
            }
            else
            {
                Debuger.Log("Load Resource error!");
            }
        }
    }
}
