/*
 * Counts a delay down in fixed steps and, when it runs out, optionally destroys its object and
 * then calls a stored callback. Either DelayDestroy overload arms the countdown, CleanDestory
 * disarms it, and Game_Pause and Game_Resume freeze and thaw it. When the object is destroyed, it
 * is reported to om.
 */
using UnityEngine;

public class DelSelf : MonoBehaviour
{
    [HideInInspector]
    public ObjectManager om;
    [HideInInspector]
    public float delaytime;
    private System.Action on_complete;
    private bool isDelete;
    private bool isPlay = true;
    /// <summary>
    /// 延迟自动删除
    /// </summary>
    public void DelayDestroy(float time)
    {
        delaytime = time;
        on_complete = null;
        isDelete = true;
    }
    /// <summary>
    /// 延迟清除
    /// </summary>
    /// <param name="time">Time.</param>
    /// <param name="action">Action.</param>
    /// <param name="isDestroy">自动清除damage.</param>
    public void DelayDestroy(float time, System.Action action, bool isDestroy)
    {
        delaytime = time;
        on_complete = action;
        isDelete = isDestroy;
    }
    /// <summary>
    /// 清除延迟自动删除
    /// </summary>
    public void CleanDestory()
    {
        delaytime = 0;
    }
    void FixedUpdate()
    {
        if (!isPlay)
            return;
        if (delaytime > 0)
        {
            // Inside FixedUpdate, Time.deltaTime returns the fixed step, so with a 0.02 step a
            // 1-second delay fires on the 50th tick.
            delaytime -= Time.deltaTime;
            if (delaytime <= 0)
            {
                // Unity defers Destroy to the end of the frame, so the callback below still runs
                // while the object is intact.
                if (isDelete)
                    Destroy(this.gameObject);
                if (on_complete != null)
                    on_complete();
            }
        }
    }
    // 优化创建
    void OnDestroy()
    {
        om.Delete(this.gameObject);
    }

    //游戏暂停
    public void Game_Pause()
    {
        isPlay = false;
    }

    //游戏停止
    public void Game_Stop()
    { }
    // 游戏继续

    public void Game_Resume()
    {
        isPlay = true;
    }
}
