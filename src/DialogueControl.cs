/*
 * Hides both dialogue objects at start; SetSkill and SetActive have empty bodies, so calls to them
 * have no effect.
 */
using UnityEngine;

public class DialogueControl : MonoBehaviour
{

    public GameObject Dialogue1; //玩家对话
    public GameObject Dialogue2; //BOSS对话

    GameObject[] _Array;
    bool IsFllow = false;
    float RefreshTime = 3;
    void Start()
    {
        Dialogue1.SetActive(false);
        Dialogue2.SetActive(false);
    }

    public void SetSkill(GameObject _target)
    {
    }

    public void SetActive()
    {
    }
}
