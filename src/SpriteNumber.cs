/*
 * Counts the decimal digits of an integer; the dictionary of digit objects is only created in
 * Start.
 */
using UnityEngine;
using System.Collections.Generic;

public class SpriteNumber : MonoBehaviour {

    public Sprite[] sprites;
    Dictionary<int, GameObject> nums;
    
	// Use this for initialization
	void Start () {
        nums = new Dictionary<int, GameObject>();
	}

    /// <summary>
    /// Zero yields 1, and negatives count their digits too because division truncates toward zero,
    /// so -120 gives 3.
    /// </summary>
    int NumLen(int value)
    {
        if (value == 0)
        {
            return 1;
        }
        int num = 0;
        for(; value != 0; value /= 10)
        {
            num++;
        }
        return num;
    }
	
	// Update is called once per frame
	void Update () {
	    
	}
}
