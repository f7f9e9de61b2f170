/*
 * Removes its object one second after it starts.
 */
using UnityEngine;
using System.Collections;

public class BossIceDurance : MonoBehaviour {

    void Start ()
    {
        StartCoroutine("Delet");
	}

    IEnumerator Delet()
    {
        yield return new WaitForSeconds(1);
        Destroy(gameObject);
    }
	
}
