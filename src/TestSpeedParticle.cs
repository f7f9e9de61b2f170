/*
 * Eases toward targetobj each frame and destroys itself when the target is gone or when its
 * trigger touches any 2D collider. The fields speed, rotation, particleSpeed and damage are not
 * read here.
 */
using UnityEngine;

public class TestSpeedParticle : MonoBehaviour {

    private Transform transf;

    public float speedValue;
    public Vector3 speed;
    public float rotation;
    
    public Vector3 particleSpeed;

    public float damage;

    public GameObject targetobj;

	// Use this for initialization
	void Start () {
        transf = transform;
	}
	
	// Update is called once per frame
	void Update () {
        if (targetobj != null)
        {
            // Covers Time.deltaTime times speedValue of the remaining gap, so speedValue 5 at 0.02
            // s per frame closes 10% per frame and slows as the object nears the target.
            transf.position = Vector3.Lerp(transf.position, targetobj.gameObject.transform.position, Time.deltaTime * speedValue);
        }
        else
        {
            Debuger.Log("Missing target");
            GameObject.Destroy(this.gameObject);
        }
	}
    void OnTriggerEnter2D(Collider2D collider)
    {
        Debuger.Log("bullet Hit");
        GameObject.Destroy(this.gameObject);
    }
}
