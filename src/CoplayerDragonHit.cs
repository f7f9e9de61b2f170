/*
 * Lets an object tagged "CopyPlayer" damage the dragon boss by trigger or collision, using the
 * real player's damage stats. If no controller is assigned, Start finds it through the DragonCs
 * component's aiDragon.
 */
using UnityEngine;
/// <summary>
/// Compatible dragon .cs was hurt
/// </summary>
public class CoplayerDragonHit : MonoBehaviour {

	// Use this for initialization

	public DragonEnemyController _enemyControl;

	void Start ()
	{
		if (_enemyControl == null)
		{
			_enemyControl = gameObject.GetComponent<DragonCs> ().aiDragon.gameObject.GetComponent<DragonEnemyController> ();
		}
	}

	void OnTriggerEnter2D (Collider2D other)
	{
		if (other.gameObject.tag == "CopyPlayer" && (bool)_enemyControl && FightData.GetPlayer().GetComponent<PlayerController> ())
		{
			// A roll below thumpRate applies normal damage; otherwise the thump value is applied
			// as a Heavy hit.
			if(Random.value < FightData.GetPlayer().GetComponent<PlayerController>().thumpRate)
			{
				_enemyControl.DelHP (FightData.GetPlayer().GetComponent<PlayerController> ().damage);
            }
            else
            {
                 _enemyControl.DelHP (FightData.GetPlayer().GetComponent<PlayerController>().thump,HitType.Heavy);
            }
		}
    }

    void OnCollisionEnter2D(Collision2D collision)
    {
        if (collision.gameObject.tag == "CopyPlayer" && (bool)_enemyControl && FightData.GetPlayer().GetComponent<PlayerController>())
        {
            // Both branches subtract damage; they differ only in the value and hit type passed to
            // HitEffect.
            if (Random.value < FightData.GetPlayer().GetComponent<PlayerController>().thumpRate)
            {
                _enemyControl.DelHP(FightData.GetPlayer().GetComponent<PlayerController>().damage);
				FightData.HitEffect(collision.gameObject,FightData.GetPlayer().GetComponent<PlayerController>().damage,HitType.Normal,8,8);
            }
            else
            {
                _enemyControl.DelHP(FightData.GetPlayer().GetComponent<PlayerController>().damage);
				FightData.HitEffect(collision.gameObject,FightData.GetPlayer().GetComponent<PlayerController>().thump,HitType.Heavy,8,8);
            }
        }
    }
}
