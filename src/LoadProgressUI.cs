/*
 * Shows one loading panel for several tracked loads. AddHandle registers a LoadingProgressInfo
 * with its weight, and StartProgress shows the panel now or after a delay. While the panel is
 * active, Update polls every handle and shows their weighted average. Once all handles are done,
 * the lists are cleared and the panel hides, except between Begin and EndBegin.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using System.Collections.Generic;

/// <summary>
/// 加载进度界面:持有多个LoadingProgressInfo,每帧更新,按权重显示总进度,全部完成后隐藏
/// </summary>
public class LoadProgressUI : MonoBehaviour
{
    public Slider progressBar;      //进度条
    public Text progressText;       //进度百分比
    public Image background;        //背景
    public Sprite[] backgrounds;    //可选背景 loading1,loading2...

    /// <summary>
    /// Parallel to weights: index i of each list belongs to the same handle, so both are added to
    /// and cleared together.
    /// </summary>
    private List<LoadingProgressInfo> handles = new List<LoadingProgressInfo>();
    private List<float> weights = new List<float>();
    //Begin到EndBegin之间,进度全部完成也不隐藏
    private bool isBegin;

    /// <summary>
    /// 添加一个进度,weight为该进度在总进度中的权重
    /// </summary>
    public LoadingProgressInfo AddHandle(LoadingProgressInfo.ProgressType type, Action<LoadProgressUI, LoadingProgressInfo> onCompleted, Action<LoadProgressUI, LoadingProgressInfo> onUpdate, float weight)
    {
        LoadingProgressInfo info = new LoadingProgressInfo(type, onCompleted, onUpdate);
        handles.Add(info);
        weights.Add(weight);
        return info;
    }

    public void Begin()
    {
        isBegin = true;
    }

    public void EndBegin()
    {
        isBegin = false;
    }

    public void StartProgress()
    {
        StartProgress(0);
    }

    /// <summary>
    /// delay秒后显示界面,到时已全部完成则不显示
    /// </summary>
    public void StartProgress(float delay)
    {
        if (gameObject.activeSelf)
        {
            return;
        }
        if (delay <= 0)
        {
            // Cancels a pending delayed Show so it cannot run again after this immediate one.
            CancelInvoke("Show");
            Show();
        }
        else if (!IsInvoking("Show"))
        {
            // A delay that is already running keeps its first time, so a second call does not push
            // it back.
            Invoke("Show", delay);
        }
    }

    public void SetBackground(string name)
    {
        for (int i = 0; i < backgrounds.Length; i++)
        {
            if (backgrounds[i] != null && backgrounds[i].name == name)
            {
                background.sprite = backgrounds[i];
                return;
            }
        }
    }

    void Show()
    {
        // Does one pass first, so loads that finished during the delay never make the panel
        // appear.
        if (!UpdateProgress())
        {
            gameObject.SetActive(true);
        }
    }

    void Update()
    {
        if (UpdateProgress())
        {
            gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// 更新所有进度并显示加权总进度,全部完成(且不在Begin中)时清空并返回true
    /// </summary>
    bool UpdateProgress()
    {
        float sum = 0, total = 0;
        bool allDone = true;
        for (int i = 0; i < handles.Count; i++)
        {
            LoadingProgressInfo info = handles[i];
            info.Update(this);
            total += weights[i];
            // Example: with weights 1 and 3, the first done and the second at 50 of 100, this
            // gives (1 + 1.5) / 4, shown as 62%.
            sum += weights[i] * (info.isDone ? 1 : Mathf.Clamp01(info.CurrentProcress / info.maxProgress));
            if (!info.isDone)
            {
                allDone = false;
            }
        }
        float progress = total > 0 ? sum / total : 0;
        if (progressBar != null)
        {
            progressBar.value = progress;
        }
        if (progressText != null)
        {
            progressText.text = (int)(progress * 100) + "%";
        }
        // With no handles allDone stays true, so an empty list also counts as finished.
        if (allDone && !isBegin)
        {
            handles.Clear();
            weights.Clear();
            return true;
        }
        return false;
    }
}
