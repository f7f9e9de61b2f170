/*
 * A pickup ball for a skill. It can be taken one second after it appears. On contact with the
 * player it shows a shining effect, passes the skill id to FightUI, and removes MainBall. If the
 * player does not take it, DeletAndShining starts after 5 s, or 7 s after it touches the ground,
 * and makes the ball blink.
 */
using UnityEngine;
using System.Collections;

public class SkillBallHit : GainSkill
{
    private bool isHit = false;
    public GameObject MainBall;
    public GameObject BallShining;
    public Material[] MateriaArray;
    private bool Ok = false;
    private FightUI fightui;
    private float active = 0.7f;
	// Use this for initialization
	void Start ()
    {
        Invoke("DeletAndShining",5f);
        StartCoroutine("HitOk");
        fightui = GameObject.FindWithTag("FightUI").GetComponent<FightUI>();

    }
    private void OnTriggerStay2D(Collider2D other)
    {
        if (other.gameObject.tag == "Player" && !isHit && Ok)
        {
            isHit = true;
            // Expects a GainSkill two levels up in the hierarchy; the skill id comes from there.
            int skidid = transform.parent.parent.GetComponent<GainSkill>().getSkillId();
            // The material is set on the prefab before cloning, so the new effect carries it.
            BallShining.GetComponent<SKillBallMateria>().SetMaterial(skidid);
            GameObject XG = GameObject.Instantiate(BallShining) as GameObject;
            XG.transform.position = new Vector3(gameObject.transform.position.x, gameObject.transform.position.y - 2.2f, gameObject.transform.position.z);
            GameObject.Destroy(XG, FightUI.GetEffectTime(XG));
            if (fightui) 
            {
                fightui.GetSkillId(skidid);
            }
            else
            {
                fightui = GameObject.FindWithTag("FightUI").GetComponent<FightUI>();
                fightui.GetSkillId(skidid);
            }
            GameObject.Destroy(MainBall);
            if (TeachInit.isTeach)
            {
                TeachInit.instance.Teach2();
            }
        }
        else if (other.gameObject.tag == "ground")
        {
           // OnTriggerStay2D runs on every physics step, so this queues many calls; the first one
           // to fire clears the rest through CancelInvoke.
           Invoke("DeletAndShining", 7f);
        }
    }
    private void DeletAndShining()
    {
        CancelInvoke();
        Invoke("Shining", 0.2f);
        SendMessage("Delet");
    }
    private void Shining()
    {
        CancelInvoke("Shining");
        gameObject.GetComponent<Transform>().localScale = new Vector2(active,active);
        // Toggles the scale between 0.7 and 0 every 0.2 s. The comparison holds because active is
        // only ever set to the exact literal 0.7f or to 0.
        active = active == 0.7f ? 0 : 0.7f;
        Invoke("Shining", 0.2f);
    }

    IEnumerator Delet()
    {
        yield return new WaitForSeconds(3f);
        CancelInvoke("Shining");
        GameObject.Destroy(MainBall);
    }

    IEnumerator HitOk()
    {
        yield return new WaitForSeconds(1f);
        Ok = true;
    }
}
