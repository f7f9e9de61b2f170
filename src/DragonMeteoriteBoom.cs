/*
 * Removes the boom's SkillFireBoomTrigger, puts it on the Tip layer and destroys the boom 0.8 s
 * later.
 */
using UnityEngine;

public class DragonMeteoriteBoom : MonoBehaviour
{
    // Use this for initialization
    void Start()
    {
        Invoke("NOTrigger", 0.8f);
        gameObject.layer = LayerMask.NameToLayer("Tip");
        Destroy(gameObject.GetComponent<SkillFireBoomTrigger>());
  
    }

    void NOTrigger()
    {
        Destroy(gameObject);
    }
}
