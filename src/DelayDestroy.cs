/*
 * Destroys its object once a fixed-step countdown expires. The stored callback runs from
 * OnDestroy, so it fires on any destruction of the object, not only when the countdown expires.
 */
using UnityEngine;


public class DelayDestroy : MonoBehaviour
{
    private System.Action on_complete;
    private float delaytime = 0;
    /// <summary>
    /// 延迟自动删除
    /// </summary>
    public void Destroy(float time)
    {
        delaytime = time;
        on_complete = null;
    }
    public void Destroy(float time, System.Action action)
    {
        delaytime = time;
        on_complete = action;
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

        if (delaytime > 0)
        {
            delaytime -= Time.deltaTime;
            // Passing a GameObject selects Unity's Object.Destroy, not this class's float
            // overloads.
            if (delaytime <= 0)
                Destroy(this.gameObject);
        }
    }
    void OnDestroy()
    {
        if (on_complete != null)
            on_complete();
    }
}
