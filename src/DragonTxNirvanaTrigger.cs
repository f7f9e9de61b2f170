/*
 * Three seconds after start, kills the player and shows DieTx above them unless FightData.IsBoot
 * is set. It then removes this component, leaving its GameObject in place.
 */
using UnityEngine;
using System.Collections;

public class DragonTxNirvanaTrigger : MonoBehaviour
{
    public GameObject DieTx;

    // Use this for initialization
    void Start()
    {
        Invoke("End", 3);
    }

    void End()
    {
        if (!FightData.IsBoot)
        {
            GameUtils.GetPlayer().Die();
            addDieTx();
        }

        CancelInvoke();
        Destroy(this);
    }

    public void addDieTx()
    {
        Vector3 _playerPostion = FightData.GetPlayer().transform.position;
        GameObject _go = (GameObject)Instantiate(DieTx, new Vector3(_playerPostion.x + 0.7f, _playerPostion.y + 2.3f, 0), Quaternion.identity);
        // DieTx is removed after 2 s through Destroy's delay.
        Destroy(_go, 2.0f);
    }

    IEnumerator DeletTx(GameObject _tx)
    {
        yield return new WaitForSeconds(2.0f);
        Destroy(_tx);
    }
}
