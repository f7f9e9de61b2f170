/*
 * Spawns one copy of SkillObj at this object's position after OnesTime seconds and destroys it
 * once its effect time ends. If IsFollow is set, the object keeps to the player's x at height Dh
 * every frame.
 */
using UnityEngine;
using System.Collections;

public class SkillAppear : MonoBehaviour {

    public GameObject SkillObj;
    public float OnesTime;
    public bool IsFollow;
    public float Dh;
	
	private void Start () 
    {
        StartCoroutine("AddStay");
	}

    IEnumerator AddStay()
    {
        yield return new WaitForSeconds(OnesTime);
        GameObject skill = Instantiate(SkillObj) as GameObject;
        Destroy(skill, FightUI.GetEffectTime(skill));
        // Takes the position at spawn time; the copy does not follow later moves.
        skill.transform.position = gameObject.transform.position;
    }

    private void Update()
    {
        if(IsFollow)
        {
            gameObject.transform.position = new Vector2(FightData.GetPlayer().transform.position.x,Dh);
        }
    }
}
