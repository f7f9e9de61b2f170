using UnityEngine;
using System.Collections;

/// <summary>
/// Starts a coroutine and also steps the same enumerator by hand each frame, logging Current.
/// </summary>
public class TestGameUtils : MonoBehaviour {

    IEnumerator enumerator;
	// Use this for initialization
	void Start () {
        enumerator = Test();
        StartCoroutine(enumerator);
	}

    IEnumerator Test()
    {
        yield return new WaitForSeconds(5);
    }
	
	// Update is called once per frame
	void Update () {
        enumerator.MoveNext();
        Debuger.Log(enumerator.Current);
	}
}
