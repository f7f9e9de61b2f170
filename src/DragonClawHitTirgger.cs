/*
 * Applies the claw's hit to the player on the first frame of contact. A player whose EquieNum is 0
 * gets HitDie, at most once; any other player gets Hit.
 */
using UnityEngine;

/// <summary>
/// Dragon claw scripts
/// </summary>
public class DragonClawHitTirgger : MonoBehaviour {


	// Use this for initialization
	void Start () {
	
	}
	
	bool IsDie = false;

	void OnTriggerStay2D (Collider2D other)
	{
         if (other.gameObject.tag == "Player"&&!SkillHit)
        {
            Equip(other);
            SkillHit = true;
        }
    }
     bool SkillHit;
    void Equip(Collider2D other)
    {
        if (GameUtils.GetPlayer().EquieNum() == 0)
        {
            if (!IsDie)
            {
                // The side passed is -1 when the claw is left of the player and 1 otherwise.
                GameUtils.GetPlayer().HitDie((((transform.position.x - other.transform.position.x) < 0) ? -1 : 1));
                IsDie = true;
            }
        }
        else
        {
            GameUtils.GetPlayer().Hit();
        }
    }
}
