/*
 * Drives a wandering dragon. Every action_time seconds it either moves to a random x or, after a
 * move, picks at random between another move, an attack, or chasing the player's x and attacking
 * on arrival. isAttack is set by each move and cleared by each attack, so an attack is always
 * followed by a random move.
 */
using UnityEngine;
using System.Collections;

public class DragonMove : MonoBehaviour {

    public ValueRange left_right_range;
    public float action_time;
    private float cur_action_time;
    //是否正在进行攻击动作
    private bool isAttack;
    private bool isAction;
    private Animator animator;
	// Use this for initialization
	void Start () {
        animator = gameObject.GetComponent<Animator>();
        cur_action_time = 0;
	}
	
	// Update is called once per frame
	void Update () {
        action();
	}

    private void action()
    {
        cur_action_time += Time.deltaTime;
        if (cur_action_time >= action_time)
        {
            // Subtracting keeps the overshoot: with action_time 2 and 2.3 seconds accumulated, 0.3
            // carries into the next interval.
            cur_action_time -= action_time;
            if (!isAttack)
            {
                action_random_move();
            }
            else
            {
                // The int overload of Random.Range excludes its maximum, so only 0, 1 and 2 come
                // out.
                switch (Random.Range(0, 3))
                {
                    case 0:
                        action_random_move();
                        break;
                    case 1:
                        action_attack();
                        break;
                    case 2:
                        action_move_to_attack();
                        break;
                    
                }
            }
        }
    }

    private void action_attack()
    {
        animator.CrossFade("Attack",0.1f);
        isAttack = false;
    }

    private void action_random_move()
    {
        Vector3 target = transform.position;
        target.x = left_right_range.GetRange();
        Hashtable ht  = new Hashtable();
        ht.Add("position", target);
        ht.Add("speed", 3f);
        isAttack = true;
        iTween.MoveTo(gameObject, ht);
    }

    private void action_move_to_attack()
    {
        isAttack = true;
        Debuger.Log("Move to attack");
        Vector3 target = transform.position;
        target.x = GameUtils.GetPlayer().gameObject.transform.position.x;
        Hashtable ht = new Hashtable();
        ht.Add("position", target);
        ht.Add("speed", 5f);
        // iTween calls move_complete on this object by name when the move ends, which starts the
        // attack.
        ht.Add("oncomplete","move_complete");
        isAttack = true;
        iTween.MoveTo(gameObject, ht);
    }

    private void move_complete()
    {
        Debuger.Log("target Attack");
        action_attack();
    }
}
