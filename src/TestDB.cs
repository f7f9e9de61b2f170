using UnityEngine;

/// <summary>
/// Runs a lambda once; logs 24.
/// </summary>
public class TestDB : MonoBehaviour {

    static System.Action<int> lm;

    // Use this for initialization
    void Start () {

        System.Action<int> im = (p) =>
        {
            Debuger.Log(p + 1);
        };
        im(23);
	}

	// Update is called once per frame
	void Update () {
	}
}
