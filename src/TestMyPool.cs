using UnityEngine;
using System.Collections;

public class TestMyPool : MonoBehaviour {

    /// <summary>
    /// Creates, deletes, then creates twice to try out pool reuse.
    /// </summary>
    MemPool<Hashtable> pool = new MemPool<Hashtable>();

	// Use this for initialization
	void Start () {
        Hashtable hx = pool.Create();
        pool.Delete(hx);
        hx = pool.Create();
        Hashtable hx1 = pool.Create();
    }
	
	// Update is called once per frame
	void Update () {
	
	}
}
