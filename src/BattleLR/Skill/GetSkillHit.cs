/*
 * Pressing the on-screen Skill button pulls every enemy in the level's list toward this object's
 * position over three seconds, with movement stopped and physics made kinematic, then after five
 * seconds releases each one still alive with a random velocity. The isSkill flag blocks a second
 * press until that release callback has run.
 */
using UnityEngine;
using System.Collections;

namespace BattleLR.Skill
{
  public class GetSkillHit : MonoBehaviour 
  {
    private LevelEngine levelManager;

    private bool isSkill;

    // Use this for initialization
    void Start () 
    {
      GameObject tag = GameObject.FindWithTag("manager");
      if (tag != null) {
        levelManager = tag.GetComponent<LevelEngine>();
      }
    }

    void OnGUI()
    {
      if (GUILayout.Button("Skill")) {
        if (isSkill) {
          return;
        }
        isSkill = true;
        
        // The array is captured once, so enemies spawned after the press are untouched, and
        // entries destroyed during the wait fail the null check below.
        GameObject[] objects = levelManager.GetEnemyList();
        Vector3 position = transform.position;

        Hashtable ht = new Hashtable();
        ht.Add("position", position);
        ht.Add("time", 3f);
        ht.Add("easetype", iTween.EaseType.easeInOutCirc);

        foreach (GameObject obj in objects) {
          obj.GetComponent<BaseMoveScript>().Stop();
          obj.GetComponent<Rigidbody2D>().isKinematic = true;
          iTween.MoveTo(obj, ht);
        }

        Debuger.Log("Skill hit");
        GameUtils.DelayRun(this, 5f, () => {

            Rigidbody2D rigid;
            foreach (GameObject obj in objects) {
              if (obj != null) {
                rigid = obj.GetComponent<Rigidbody2D>();
                rigid.isKinematic = false;
                obj.GetComponent<BaseMoveScript>().Play();
                rigid.velocity = new Vector2(Random.Range(-3f, 3f), Random.Range(-2f, 2f));
              }
            }

            isSkill = false;
        });
      }
    }
    
    // Update is called once per frame
    void Update () 
    {

    }
  }
}
