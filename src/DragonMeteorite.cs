/*
 * Drives a falling meteor that DragonStats spawns for skill 6. Gravity pulls it down while its
 * horizontal speed is held at -10 or 10, and touching ground replaces it with a short-lived boom.
 */
using UnityEngine;

public class DragonMeteorite : MonoBehaviour
{
    private Rigidbody2D body2D;
    private float SpeedX = -10;
    private bool isMove = false;
    private GameObject boom;
    private int LorR = 1;

    /// <summary>
    /// Must run before Start, because Start reads LorR; DragonStats calls it right after
    /// AddComponent. LorR 1 gives speed -10, and any other value gives +10.
    /// </summary>
    public void Data(int _LorR, GameObject _boom)
    {
        LorR = _LorR;
        boom = _boom;
    }

    void Start()
    {
        this.body2D = this.gameObject.GetComponent<Rigidbody2D>();
        this.body2D.gravityScale = 3f;
        this.gameObject.layer = LayerMask.NameToLayer("Tip");
        if (LorR == 1)
        {
            SpeedX = -10;
        }
        else
            SpeedX = 10;
    }

    void Update()
    {
        if (!isMove)
        {
            Vector2 _Accelerate = new Vector2(this.SpeedX, this.body2D.velocity.y);
            // The impulse is the gap between the wanted and the current velocity, with y
            // unchanged. Each frame this pulls x back to SpeedX while gravity alone shapes y.
            var moveFix = _Accelerate - body2D.velocity;
            body2D.AddRelativeForce(moveFix, ForceMode2D.Impulse);
        }
    }

    void OnTriggerEnter2D(Collider2D other)
    {
        if (other.gameObject.tag == "ground")
        {
            isMove = true;
            gameObject.GetComponent<Rigidbody2D>().gravityScale = 0f;
            gameObject.GetComponent<Rigidbody2D>().velocity = Vector2.zero;
            GameObject _Boom = FightData.NewInstantiate(boom, new Vector2(gameObject.transform.position.x, 1.5f));
             _Boom.AddComponent<DragonMeteoriteBoom>();
            Destroy(this.gameObject);
        }
        else if (other.gameObject.tag == "Player")
        {
            GameUtils.GetPlayer().Die();
        }
    }
}
