/*
 * Drives group attacks by flying enemies. One second after Start, RandStart runs. When the shared
 * list holds two or fewer flyers, it first tops the list up from the current scene's enemies. It
 * then drops destroyed entries and orders two or three randomly picked flyers to Attack, removing
 * each one it picks. The timer reschedules itself with Invoke, so CancelRandStart(false) stops the
 * cycle by cancelling the pending call. CancelRandStart(true) instead removes this component,
 * resets the player's arm data, and puts a fresh controller on the main camera, whose Start begins
 * a new cycle.
 */
using System.Collections.Generic;
using UnityEngine;

//敌方飞机总控
public class AI_FlyControl : MonoBehaviour
{
    List<AI_EnemyFly> FlyEnemyArray = new List<AI_EnemyFly>();
    /// <summary>
    /// Delay in seconds, both before the first RandStart and between later runs.
    /// </summary>
    float StayTimes = 1;

    public void AddFlyEemy(AI_EnemyFly _EnemyFly)
    {
        // Marks the flyer as group-controlled before it joins the pool.
        _EnemyFly.IsControl = true;
        FlyEnemyArray.Add(_EnemyFly);
    }

    void Start()
    {
        Invoke("RandStart", StayTimes);
    }

    void RandStart()
    {
        int i = 0;
        // Picks two or three attacks this round, each with roughly even chance.
        if(Random.value >= 0.5f)
        {
            i = 2;
        }
        else
        {
            i = 3;
        }
        Travers();
        ClearNull();
        // If the pool empties mid-loop, the remaining picks do nothing. A picked slot holding a
        // destroyed object is left in place and still uses up one pick.
        for (int j = 0; j < i; j++)
        {
            if (FlyEnemyArray.Count >= 1)
            {
                int h = Random.Range(0, FlyEnemyArray.Count);
                if (FlyEnemyArray[h])
                {
                    FlyEnemyArray[h].Attack();
                    FlyEnemyArray.RemoveAt(h);
                }
            }
        }
        // Cancels any pending call first, so only one RandStart stays queued.
        CancelInvoke("RandStart");
        Invoke("RandStart", StayTimes);
    }


    //清除空的对像
    void ClearNull()
    {
        for(int i = 0;i < FlyEnemyArray.Count; i++)
        {
            if(FlyEnemyArray[i] == null)
            {
                FlyEnemyArray.RemoveAt(i);
            }
        }
    }

    /// <summary>
    /// 取消随机飞行
    /// </summary>
    public void CancelRandStart(bool istart = false)
    {
        if(istart)
        {
            // Destroy takes effect at the end of the frame, so the lines below still run.
            Destroy(this);

            //主角近战手臂组件初始化
            FightData.pArmAarry.Clear();
            FightData.SetpArm();
            // Replaces the camera's controller with a new instance, which restarts the attack
            // timer from its own Start.
            if(Camera.main.gameObject.GetComponent<AI_FlyControl>())
                Destroy(Camera.main.gameObject.GetComponent<AI_FlyControl>());
            Camera.main.gameObject.AddComponent<AI_FlyControl>();
        }
        else
        {
            CancelInvoke("RandStart");
        }
    }   

    /// <summary>
    /// 取出飞行敌机数组
    /// </summary>
    public List<AI_EnemyFly> EnemyFly()
    {
        // Returns the live list, not a copy; callers that change it change this controller's pool.
        return FlyEnemyArray;
    }

    void Travers()
    {
        if(FlyEnemyArray.Count <= 2)
        {
            if(FightData.GetCurrentSceneEnemys() != null)
            {
                foreach (GameObject var in FightData.GetCurrentSceneEnemys())
                {
                    if(var.GetComponent<AI_EnemyFly>())
                    {
                        var.GetComponent<AI_EnemyFly>().IsMax = true;
                        FlyEnemyArray.Add(var.GetComponent<AI_EnemyFly>());
                    }
                }
            }
        }
    }


}
