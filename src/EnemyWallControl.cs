/*
 * Stores the body's starting velocity with y lowered by 5, and clears isGround.
 */
using UnityEngine;

public class EnemyWallControl : MonoBehaviour
{
    Vector2 velocity;
    bool isGround;

    void Start()
    {
        velocity = gameObject.GetComponent<Rigidbody2D>().velocity;
        velocity.y -= 5;
        isGround = false;
    }
}
