/*
 * Keeps the player's skill records from the server in an unsorted list matched by skillid. Load
 * passes one object or each array element to AddUserSkill. AddUserSkill refreshes an existing
 * record in place or appends a new one, raising onValueChanged either way. SkillPortType is a
 * separate store that indexes skills by id through a dictionary of list positions, the same layout
 * Port_copy uses.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using LitJson;


internal class SkillPortType
{
    private Dictionary<int, int> keys = new Dictionary<int, int>();

    private List<User_skill> queue = new List<User_skill>();

    public SkillPortType() { }

    /// <summary>
    /// A known id returns the instance already stored and leaves it unchanged. A new skill is
    /// appended and the method returns null, so a non-null result signals a duplicate.
    /// </summary>
    public User_skill AddUserSkill(User_skill uSkill)
    {
        if (keys.ContainsKey(uSkill.id))
        {
            User_skill temp = queue[keys[uSkill.id]];
            return temp;
        }
        keys.Add(uSkill.id, queue.Count);
        queue.Add(uSkill);
        return null;
    }

    public void RemoveUserSkill(User_skill uSkill)
    {
        keys.Remove(uSkill.id);
        queue.Remove(uSkill);
    }



    public List<User_skill> GetUserSkillList()
    {
        return queue;
    }


    ~SkillPortType()
    {
        queue.Clear();
        queue = null;
    }

}


/// <summary>
/// 技能
/// </summary>
public class SkillPort
{
    public List<User_skill> queueNotSort = new List<User_skill>();

    public event Action<User_skill> onValueChanged;

    public SkillPort()
    {
    }

    ~SkillPort()
    {
        onValueChanged = null;
    }

    public void Load(JsonData jsonData)
    {
        if (jsonData.IsArray)
        {
            for (int i = 0; i < jsonData.Count; i++)
            {
                AddUserSkill(jsonData[i]);
            }
        }
        else
        {
            AddUserSkill(jsonData);
        }
    }

    private void AddUserSkill(JsonData jsonData)
    {
        // Records are matched on skillid, and only the first match is updated before the loop
        // breaks.
        int id = (int)jsonData["skillid"];
        bool hasID = false;
        for (int i = 0; i < queueNotSort.Count; i++)
        {
            if (queueNotSort[i].skillid == id)
            {
                User_skill uSkill = queueNotSort[i];
                uSkill.SetData(jsonData);
                if (onValueChanged != null)
                {
                    onValueChanged(uSkill);
                }
                hasID = true;
                break;
            }
            
        }
        if (!hasID)
        {
            User_skill uSkill = new User_skill(jsonData);
            queueNotSort.Add(uSkill);
            if (onValueChanged != null)
            {
                onValueChanged(uSkill);
            }
        }
    }

    /// <summary>
    /// 移除技能
    /// </summary>
    public void RemoveUserSkill(User_skill uSkill)
    {
    }

    /// <summary>
    /// 获取所有主动技能
    /// </summary>
    public List<User_skill> GetUserSkillList(int career, int type)
    {
        return null;
    }
    /// <summary>
    /// 根据技能ID获取购买ID
    /// </summary>
    public User_skill GetUserSkillBuySkillID(int _id)
    {
        // Linear scan that returns the first record with this skillid, or null.
        for (int i = 0; i < queueNotSort.Count; i++)
        {
            if (queueNotSort[i].skillid == _id)
            {
                return queueNotSort[i];
            }
        }
        return null;
    }

}
