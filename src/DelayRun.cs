/*
 * Runs an action after a delay on a throwaway GameObject that is destroyed once the action has
 * run. GameOverDelay counts frame time in UpdateDelay, which stays disabled until Run arms it.
 * DRun and the instance Run hand the delay to GameUtils.DelayRun with this component as host.
 */
using UnityEngine;
// 定时运行func
internal class UpdateDelay : MonoBehaviour
{
    private float delay;
    private float curdelay;
    private System.Action delayAction;
    void Awake()
    {
        // Disabled so that Update does no counting before Run sets a delay.
        this.enabled = false;
    }

    void Update()
    {
        curdelay += Time.deltaTime;
        if (curdelay >= delay)
        {
            // Disabling before the call lets the action re-arm this component with Run; with delay
            // 0.5 and 0.2-second frames it fires on the third frame.
            enabled = false;
            if (delayAction != null)
                delayAction();
        }
    }
    public void Run(float delaytime, System.Action action)
    {
        curdelay = 0;
        delay = delaytime;
        delayAction = action;
        this.enabled = true;
    }
}
public class DelayRun : MonoBehaviour
{
    //定时运行func
    public static void DRun(float timeSecond, System.Action action)
    {
        GameObject delay = new GameObject("delay");
        delay.AddComponent<DelayRun>().Run(timeSecond,
            () =>
            {
                action();
                Destroy(delay);
            });
    }
    //定时游戏GameOver(ActionEnable(false))
    public static void GameOverDelay(float timeSecond, System.Action action)
    {
        Debug.Log("*** Game Over Delay ***");
        GameObject delay = new GameObject("-- Game Over --");
        UpdateDelay ud = delay.AddComponent<UpdateDelay>();
        ud.Run(timeSecond,
            () =>
            {
                if (action != null)
                    action();
                Destroy(delay);
            });
    }

    public void Run(float timeSecond, System.Action func)
    {
        GameUtils.DelayRun(this,timeSecond, func);
    }
    public void CleanRun()
    {
        // Stops every coroutine started on this component.
        StopAllCoroutines();

    }
}
