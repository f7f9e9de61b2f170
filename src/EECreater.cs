/*
 * Create passes EnemyCreater.AddCreater the id "2001", an offset of 1.5 units and a vector
 * (direction, 1), both signed by the sibling EnemyController's facing.
 */
using UnityEngine;

public class EECreater : MonoBehaviour
{
    public Animator animator;
    public void Create()
    {
        EnemyController ec = this.gameObject.GetComponent<EnemyController>();
        Vector2 vec = new Vector2((float)ec.direction * 1f, 1f);
        EnemyCreater.AddCreater(this.gameObject, "2001", 1, 8f, 0.05f, new Vector3((float)ec.direction * 1.5f, 0f, 0f), vec, true,null);
    }
}
