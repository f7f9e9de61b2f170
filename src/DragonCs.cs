/*
 * Controls a side dragon entering from a random screen edge. Start places it and spawns smoke that
 * pushes the player for 0.9 s. After 1 s it tells the main AI to idle in the air. It registers
 * itself as the boss controller's side_dragon until destroyed. DragonSCEnd flies it off-screen;
 * AnimationEnd then hands control back to AI_Dragon and destroys it. Player attacks that hit it
 * are forwarded to the boss controller.
 */
using UnityEngine;
using System.Collections;

public class DragonCs : MonoBehaviour {

	public Animator animator;
	public GameObject Smoke;
	public AI_Dragon aiDragon;
	float Force = 3f;
	DragonEnemyController boss;

	// Use this for initialization
	void Start () 
	{
		DragonInit ();
		StartCoroutine ("DragonFire");
		_player = FightData.GetPlayer().GetComponent<Rigidbody2D> ();
		boss = aiDragon.gameObject.GetComponent<DragonEnemyController> ();
		if(boss != null)
		boss.side_dragon = this;
	}

	void OnDestroy(){
		if(boss != null)
		boss.side_dragon = null;
	}

	void DragonInit()
	{
		// Left side: x = -17, facing right, push +120, smoke at x = -20. The right side mirrors
		// each value and turns the smoke 180° about y.
		if (Random.value > 0.5f) {

			this.gameObject.transform.position = new Vector2 (-17f, 8.5f);
			this.gameObject.transform.localScale = new Vector2 (1.6f, 1.5f);
			Force = 120f;
			// The prefab reference is replaced by the spawned instance, so DeletSmoke destroys the
			// copy.
			Smoke = (GameObject)Instantiate (Smoke, new Vector3 (-20f, 0, 0), Quaternion.identity);
		} else
		{
			this.gameObject.transform.position = new Vector2 (17f, 8.5f);
			this.gameObject.transform.localScale = new Vector2 (-1.6f, 1.5f);
			Force = -120f;
			Smoke = (GameObject)Instantiate (Smoke, new Vector3 (20f, 0, 0), Quaternion.identity);
			Smoke.transform.rotation = new Quaternion(0,1,0,0);
		}
		IsBlow = true;
		DragonFire ();
		StartCoroutine ("DeletSmoke");
	}
	IEnumerator DeletSmoke()
	{
		yield return new WaitForSeconds(0.9f);
		Destroy (Smoke);
		IsBlow = false;
	}
	bool IsBlow = false;
	Rigidbody2D _player;
	IEnumerator DragonFire()
	{
		yield return new WaitForSeconds(1);
		aiDragon.HxAnimation();
	}


	public void DragonSCEnd()
	{
		// Leaves toward its own edge: from x > 0 it tweens to 24, otherwise to -24.
		if (this.gameObject.transform.position.x > 0) {
			MoveX(24f);
		}
		else
		{
			MoveX(-24f);
		}
	}
	
	void MoveX (float _Distance)
	{
		Hashtable PalyerMove = new Hashtable ();
		PalyerMove.Add ("easeType",  iTween.EaseType.linear);
		PalyerMove.Add ("speed",  40);
		PalyerMove.Add ("name","RL");
		PalyerMove.Add ("loopType",	"none");
		PalyerMove.Add ("delay",	0.1f);
		// iTween calls AnimationEnd on this object when the move finishes.
		PalyerMove.Add ("oncomplete","AnimationEnd");
		PalyerMove.Add ("x", _Distance);

		iTween.MoveTo (this.gameObject,PalyerMove);
	}



	void AnimationEnd()
	{

		aiDragon.AnimationEnd ();
		GameObject.Destroy (this.gameObject);
	}

    void OnCollisionStay2D(Collision2D collision)
    {
        if (collision.gameObject.tag == "Player" && boss != null && collision.gameObject.GetComponent<PlayerController>().isAttack)
        {
                boss.HitSideDragon(collision);
            // Clearing isAttack makes one attack count once even though this runs on every contact
            // frame.
            collision.gameObject.GetComponent<PlayerController>().isAttack = false;
        }
    }

	void SuctionMove()
	{

		// Adds a fixed impulse each frame of the blow, skipped whenever time is paused or scaled.
		if (_player && Time.timeScale == 1) {
			_player.AddRelativeForce (new Vector2 (Force, 0), ForceMode2D.Impulse);
		}
	}

	void Update()
	{
		if (IsBlow) {
			SuctionMove ();
		}
	}

	public void SkillIce(GameObject[] _arr)
	{
		SKillCongelationTrigger _ice = this.gameObject.AddComponent<SKillCongelationTrigger> ();
		_ice.GetIceArray (_arr,true);
	}
}
