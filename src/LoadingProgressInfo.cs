/*
 * Wraps one loading source (a scene AsyncOperation, a ResourceRequest or a hand-set value)
 * together with two callbacks that receive a LoadProgressUI. Each Update call reads
 * CurrentProcress and runs onUpdate. Once the value reaches 1, it sets isDone, fires onCompleted
 * and drops both callbacks, and later calls do nothing.
 */
using UnityEngine;

public class LoadingProgressInfo
{
    public enum ProgressType { None = -1, Level, Resources, Custom }
    public ProgressType Type;
    public AsyncOperation levelAsync = null;
    public ResourceRequest resourcesRequest = null;
    public float customProgress = 0;


    public float maxProgress = 1;

    public System.Action<LoadProgressUI, LoadingProgressInfo> onCompleted = null, onUpdate = null;

    public LoadingProgressInfo()
    {

    }
    public LoadingProgressInfo(ProgressType _type, System.Action<LoadProgressUI, LoadingProgressInfo> _onCompleted, System.Action<LoadProgressUI, LoadingProgressInfo> _onUpdate)
    {
        Type = _type;
        onCompleted = _onCompleted;
        onUpdate = _onUpdate;

    }

    /// <summary>
    /// Returns 0 for None, or when the matching request is still null. Custom is clamped, so
    /// customProgress 1.5 with maxProgress 1 yields 1; Update needs at least 1 to finish.
    /// </summary>
    public float CurrentProcress
    {
        get
        {
            switch (Type)
            {
                case ProgressType.Level:
                    if (levelAsync != null)
                    {
                        return levelAsync.progress;
                    }
                    break;
                case ProgressType.Resources:
                    if (resourcesRequest != null)
                    {
                        return resourcesRequest.progress;
                    }
                    break;
                case ProgressType.Custom:
                    return Mathf.Clamp(customProgress, 0, maxProgress);
            }
            return 0;
        }
    }


    public bool isDone { get; private set; }

    public void Update(LoadProgressUI ui)
    {
        if (isDone == false)
        {
            float currentProgress = this.CurrentProcress;
            if (onUpdate != null)
            {

                // onUpdate runs before the completion check, so the final call sees the full value
                // before onCompleted fires.
                onUpdate(ui, this);
            }
            if (currentProgress >= 1)
            {
                isDone = true;
                if (onCompleted != null)
                {
                    onCompleted(ui, this);
                    onCompleted = null;
                    onUpdate = null;
                }
            }
        }

    }

}
