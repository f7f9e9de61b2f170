/*
 * Reads the BoxCollider2D's world bounds once at start and answers queries for the centre or for
 * random points inside them. The random picks use the corners cached in Start, so they don't
 * follow the box if it moves later. The centre queries read the live bounds.
 */
using UnityEngine;

public class TargetArea : MonoBehaviour {

    BoxCollider2D collider2D;
    SpriteRenderer spRenderer;

    Vector3 vecLeft;
    Vector3 vecRight;

	// Use this for initialization
    void Awake() {
        collider2D = this.gameObject.GetComponent<BoxCollider2D>();
    }
	void Start () {
		// The bounds are read in Start, after Awake has fetched the collider, and the z values of
		// the corners are ignored by the callers here.
		vecLeft = collider2D.bounds.center - collider2D.bounds.extents;
        vecRight = collider2D.bounds.center + collider2D.bounds.extents;
	}

    public float GetRandomTargetAreaX()
    {
        return Random.Range(vecLeft.x, vecRight.x);
    }

    public float GetCenterX()
    {
        return collider2D.bounds.center.x;
    }

    public Vector3 GetCenter()
    {
        return collider2D.bounds.center;
    }

    /// <summary>
    /// Choice a point in Target Area
    /// </summary>
    /// <returns>The point in target.</returns>
    public Vector3 GetPointInTarget()
    {
        return new Vector3(Random.Range(vecLeft.x, vecRight.x), Random.Range(vecLeft.y, vecRight.y), 0);
    }
}
