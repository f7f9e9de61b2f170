using System;
using System.Collections.Generic;
using LitJson;

/// <summary>
/// 成就
/// The player's achievement rows (one per achievement chain, in arrival order) and the red-dot
/// flag: isAchieveComplete is true while some achievement waits to be claimed.
/// </summary>
public class AchievePort
{
    private List<User_achieve> queue = new List<User_achieve>();

    public bool isAchieveComplete;

    public event Action<bool> onValueChangedMsg;

    public AchievePort()
    {
    }

    ~AchievePort()
    {
        onValueChangedMsg = null;
    }

    /// <summary>
    /// 加载成就数据, then checks the achievements again.
    /// </summary>
    public void Load(JsonData jsonData)
    {
        if (jsonData.IsArray)
        {
            for (int i = 0; i < jsonData.Count; i++)
            {
                AddUserAchieve(jsonData[i]);
            }
        }
        else
        {
            AddUserAchieve(jsonData);
        }
        checkAchieve();
    }

    private void AddUserAchieve(JsonData jsonData)
    {
        User_achieve uAchieve = GetUserAchieve((int)jsonData["id"]);
        if (uAchieve != null)
        {
            uAchieve.SetData(jsonData);
        }
        else
        {
            queue.Add(new User_achieve(jsonData));
        }
    }

    /// <summary>
    /// 根据ID获取成就 (the row id, as Achieve.getAwards sends and answers it)
    /// </summary>
    public User_achieve GetUserAchieve(int id)
    {
        for (int i = 0; i < queue.Count; i++)
        {
            if (queue[i].id == id)
            {
                return queue[i];
            }
        }
        return null;
    }

    /// <summary>
    /// 根据序号获取成就
    /// </summary>
    public User_achieve GetUserAchieveIndex(int index)
    {
        if (index >= 0 && index < queue.Count)
        {
            return queue[index];
        }
        return null;
    }

    /// <summary>
    /// 检查成就: an unfinished achievement (status 0) whose progress has reached the goal of its
    /// base_achieve row is marked claimable (status 1). isAchieveComplete then says whether any
    /// is claimable, and onValueChangedMsg is raised when that changes.
    /// </summary>
    public void checkAchieve()
    {
        bool complete = false;
        for (int i = 0; i < queue.Count; i++)
        {
            if (queue[i].status == 0)
            {
                Base_achieve bAchieve = Singleton.Instance.DBH.GetBaseData<Base_achieve>(queue[i].aid);
                if (bAchieve != null && queue[i].progress >= bAchieve.goal)
                {
                    queue[i].status = 1;
                }
            }
            if (queue[i].status == 1)
            {
                complete = true;
            }
        }
        if (complete != isAchieveComplete)
        {
            isAchieveComplete = complete;
            if (onValueChangedMsg != null)
            {
                onValueChangedMsg(isAchieveComplete);
            }
        }
    }
}
