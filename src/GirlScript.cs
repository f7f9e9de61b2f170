/*
 * Drives the girl sprite: kept kinematic until a hit launches her, animation switches, and facing
 * set by mirroring her starting X scale.
 */
using UnityEngine;

public class GirlScript : MonoBehaviour 
{
  private Rigidbody2D rigid;

  private float localScaleX;
  private Animator animator;

	// Use this for initialization
	void Start () 
  {
    rigid = gameObject.GetComponent<Rigidbody2D>();
	  rigid.isKinematic = true;

    // Stored at start so DirLeft and DirRight set an absolute facing; calling either twice gives
    // the same result.
    localScaleX = transform.localScale.x;
    animator = gameObject.GetComponent<Animator>();
	}

  //被飞龙攻击后走这里
  public void ani_jump()
  {
    rigid.isKinematic = false;
    Vector2 vd = new Vector2(6f, 10f);
    // Launches to the side opposite the sign of the player's x: a player at x below 0 gives
    // velocity (-6, 10), otherwise (6, 10).
    if (GameUtils.GetPlayer().gameObject.transform.position.x < 0f) {
      vd.x *= -1f;
    } 
    rigid.velocity = vd;

    animator.CrossFade("jump", 0.1f);

    SpriteRenderer sr = gameObject.GetComponent<SpriteRenderer>();
    sr.sortingOrder = 5;
    gameObject.layer = LayerMask.NameToLayer("Item");

    GameUtils.DelayRun(this, 1.5f, () => {
        animator.CrossFade("cry", 0.1f);
    });
  }

  public void ani_skill()
  {
    animator.Play("skill");
  }

  public void ani_idle()
  {
    animator.Play("idle");
  }

  public void DirLeft()
  {
    Vector3 localScale = transform.localScale;
    localScale.x = localScaleX * -1;
    transform.localScale = localScale;
  }

  public void DirRight()
  {
    Vector3 localScale = transform.localScale;
    localScale.x = localScaleX;
    transform.localScale = localScale;
  }

  public void DirPlayer()
  {
    // A girl to the right of the player faces left, otherwise right, so equal x faces right.
    if ((transform.position.x - GameUtils.GetPlayer().transform.position.x) > 0f) {
      DirLeft();
    } else {
      DirRight();
    }
  }

	// Update is called once per frame
	void Update () {
	}
}
