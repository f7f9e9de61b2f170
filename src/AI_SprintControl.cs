/*
 * Turns registered enemies into chargers and releases them one at a time. AddSprint strips their
 * AI_Enemy3 and AI_EnemyFly components and adds an AI_Sprint whose side comes from the sign of x.
 * It files the charger in the left or right list and the shared queue, then starts StartRefresh if
 * it is not already running. After 0.2 seconds, and every 0.3 seconds after that, StartRefresh
 * prunes destroyed entries and launches and removes the entry at index. When the queue is empty it
 * cancels the repeat. Snowstorm re-faces every scene enemy that carries AI_Sprint.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 冲锋总控
/// </summary>
public class AI_SprintControl : MonoBehaviour {


    public List<AI_Sprint> SprintArray = new List<AI_Sprint>();
    public int lr = 1;
    public int Cout;
    public List<AI_Sprint> SprintLeft = new List<AI_Sprint>();
    public List<AI_Sprint> SprintRight = new List<AI_Sprint>();

    private int index; 

    /// <summary>
    /// 加入冲锋
    /// </summary>
    /// <param name="_base"></param>
    public void AddSprint(AI_Base _base)
    {
        //删除无用组件
        if (_base.gameObject.GetComponent<AI_Enemy3>())
        {
            Destroy(_base.gameObject.GetComponent<AI_Enemy3>());
        }
        if (_base.gameObject.GetComponent<AI_EnemyFly>())
        {
            Destroy(_base.gameObject.GetComponent<AI_EnemyFly>());
        }
        
        SprintRight = RemoveArray(SprintRight);
        SprintLeft = RemoveArray(SprintLeft);

        if (_base.transform.position.x < 0)
        {
            // An enemy at x below 0 charges from the left; x of 0 or more counts as right. ISLR is
            // set here, before the new component's Start reads it to park the charger at -45 or
            // 45.
            _base.gameObject.AddComponent<AI_Sprint>().ISLR = AI_Sprint.SPRINT_LEFT;
            SprintLeft.Add(_base.gameObject.GetComponent<AI_Sprint>());

        }
        else
        {
            _base.gameObject.AddComponent<AI_Sprint>().ISLR = AI_Sprint.SPRINT_RIGHT;
            SprintRight.Add(_base.gameObject.GetComponent<AI_Sprint>());
        }

        SprintArray.Add(_base.gameObject.GetComponent<AI_Sprint>());

        // IsInvoking prevents a second repeating timer when several enemies are added.
        if(!IsInvoking("StartRefresh"))
        {
            InvokeRepeating("StartRefresh", 0.2f, 0.3f);
        }
    }

    void StartRefresh()
    {
        SprintRight = RemoveArray(SprintRight);
        SprintLeft = RemoveArray(SprintLeft);
        SprintArray = RemoveArray(SprintArray);

        if(SprintArray.Count >= 1)
        {
            // index is only read, so it stays 0 and the oldest queued charger launches on each
            // tick.
            if (SprintArray[index] != null)
            {
                // Side is re-read from the current position, since the enemy may have moved since
                // it was registered.
                if (SprintArray[index].gameObject.transform.position.x < 0)
                {
                    SprintArray[index].ISLR = AI_Sprint.SPRINT_LEFT;
                    //向右移动
                    SprintArray[index].SprintMove();
                }
                else
                {
                    SprintArray[index].ISLR = AI_Sprint.SPRINT_RIGHT;
                    //向左移动
                    SprintArray[index].SprintMove();
                }

                SprintArray.RemoveAt(index);
            }
        }
        else
        {
            // Cancelling once the queue is empty lets the next AddSprint restart the timer.
            CancelInvoke("StartRefresh");
        }
    }

   
    public void Snowstorm()
    {
        
        if (FightData.GetCurrentSceneEnemys() != null)
        {
            foreach (GameObject var in FightData.GetCurrentSceneEnemys())
            {
                if (var.GetComponent<AI_Sprint>())
                {
                    var.GetComponent<AI_Sprint>().SetFace();
                }
            }
        }

    }

    /// <summary>
    /// 清除null的数据
    /// </summary>
    /// <param name="_SprintArray"></param>
    /// <returns></returns>
    List<AI_Sprint> RemoveArray(List<AI_Sprint> _SprintArray)
    {
        // Entries here are destroyed Unity objects, which compare equal to null; the same list
        // instance is returned.
        for(int i = 0;i < _SprintArray.Count;i++)
        {
            if(_SprintArray[i] == null)
            {
                _SprintArray.RemoveAt(i);
            }
        }

        return _SprintArray;
    }




}
