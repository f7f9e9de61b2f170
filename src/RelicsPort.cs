/*
 * Tracks the player's relic sets, one User_relics per id, each holding a string array of slot
 * values where 1 or more counts as owned. It also keeps relicsJsData, the merged property totals
 * of every nonzero slot, which PetBag.getPetData reads through getRelicsJsData. updateAddProperty
 * rebuilds those totals from scratch whenever a known set is updated, and Load builds them once if
 * they do not exist yet. The remaining methods count owned slots, look up sets by id or copy
 * value, and format property text for display.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Collections;
using LitJson;
public class RelicsPort {

    /// <summary>
    /// Mirrors the User field of the same name. It is set from DataPort.user on single-object loads
    /// and kept in step by UserPort.Load.
    /// </summary>
    public bool isRelicsMsg;

    /// <summary>
    /// Null until the first Load; after that, getRelicsJsData returns the latest merged totals.
    /// </summary>
    private JsonData relicsJsData;

    private Dictionary<int, User_relics> queue = new Dictionary<int, User_relics>();

    public event Action<User_relics> onValueChanged;

    public RelicsPort()
    {
    }

    ~RelicsPort()
    {
        onValueChanged = null;
    }

    public void Load(JsonData jsonData)
    {
        if (jsonData.IsArray)
        {
            for (int i = 0; i < jsonData.Count; i++)
            {
                AddUserRelics(jsonData[i]);
            }
        }
        else
        {
            AddUserRelics(jsonData);
            // Only a single-object load copies the flag, which requires DataPort.user to be loaded
            // already.
            isRelicsMsg = DataPort.user.data.isRelicsMsg;
        }
        // Once the totals exist, Load does not rebuild them; only an update to an already known id
        // does so, through AddUserRelics.
        if (relicsJsData == null)
        {
            updateAddProperty();
        }
    }

    private void AddUserRelics(JsonData jsonData)
    {
        int id = (int)jsonData["id"];
        if (queue.ContainsKey(id))
        {
            User_relics uRelics = queue[id];
            uRelics.SetData(jsonData);
            updateAddProperty();

            if (onValueChanged != null)
            {
                onValueChanged(uRelics);
            }
        }
        else
        {
            // Adding a new set neither raises onValueChanged nor refreshes the totals.
            queue.Add(id, new User_relics(jsonData));
        }
    }

    /// <summary>
    /// 获取所有章节
    /// </summary>
    public User_relics GetUserRelics(int id)
    {
        if (queue.ContainsKey(id))
        {
            return queue[id];
        }
        return null;
    }


    public User_relics GetUserRelicsCopy(int copy)
    {

        // Returns the first set whose copy value matches, or null when none does.
        foreach (User_relics item in queue.Values)
        {
            if (item.copy == copy)
            {
                return item;
            }
        }
        return null;
    }
    /// <summary>
    /// 获取确定章节的列表数量
    /// </summary>
    public int GetRelicsNum(int copyId)
    {
        // Goes through DataPort.relics rather than this instance, and requires a set for copyId to
        // exist.
        User_relics _userRelics = DataPort.relics.GetUserRelicsCopy(copyId);
        int length = _userRelics.relics.Length;
        int haveNum = 0;
        for (int i = 0; i < length; i++)
        {
            if (int.Parse(_userRelics.relics[i]) >= 1)
            {
                haveNum++;
            }
        }
        return haveNum;
    }
    public Dictionary<int, User_relics> GetUserRelics()
    {
        // Returns the live dictionary keyed by set id.
        return queue;
    }

    /// <summary>
    /// 获取当前已经激活的数量
    /// </summary>
    public int getCurRelicsNum(int id)
    {
        int num = 0;
        // Returns 0 for an unknown id; otherwise counts slots with a value of 1 or more, so
        // ["0","1","2"] gives 2.
        if (queue.ContainsKey(id))
        {
            string[] tRelics = queue[id].relics;
            int maxL = tRelics.Length;
            for (int i = 0; i < maxL; i++)
            {
                if (int.Parse(tRelics[i]) >= 1)
                {
                    num++;
                }
            }
        }
        return num;
    }
    /// <summary>
    /// getAddProperty
    /// </summary>
    public string getAddProperty(string addProperty, int type = 0)
    {
        string propertyStr = string.Empty;
        JsonData _jsonData = JsonMapper.ToObject(addProperty);
        // Func.propertyStr and Func.propertyNameStr are used as parallel arrays: the key at index
        // i is shown with the name at the same index.
        string[] pstr = Func.propertyStr;
        string[] pNamestr = Func.propertyNameStr;
        int _pLen = pstr.Length;
        IDictionary _iData = _jsonData;
        for (int i = 0; i < _pLen; i++)
        {
            // Only the first key, in propertyStr order, that the JSON contains is formatted. A
            // value of 0.5 becomes 50. Type 0 gives the name, a line break and 50% in green rich
            // text; type 1 gives name+50%; any other type gives an empty string.
            if (_iData.Contains(pstr[i]))
            {
                if (type == 0)
                {
                    propertyStr = pNamestr[i] + "\n<color=green>" + float.Parse(_iData[pstr[i]].ToString()) * 100 + "%</color>";
                }
                else if (type == 1)
                {
                    propertyStr = pNamestr[i] + "+" + float.Parse(_iData[pstr[i]].ToString()) * 100 + "%";
                }

                break;
            }
        }
        return propertyStr;
    }
    /// <summary>
    /// 去获取遗物属性
    /// </summary>
    public JsonData getRelicsJsData()
    {
        return relicsJsData;
    }

    private void updateAddProperty()
    {
        int num = 0;
        int num2 = 0;
        List<Base_relics> _lBase;
        // Resets to the initial property set before merging, so repeated calls do not count a set
        // twice.
        relicsJsData = Func.initAddProperty();
        foreach (User_relics item in queue.Values)
        {
            num = item.relics.Length;
            // The base_relics rows for the set's copy are indexed by slot position, so their order
            // must match the slots and there must be at least as many rows as slots.
            _lBase = Singleton.Instance.DBH.SelectDB<Base_relics>("base_relics", "copy = " + item.copy, string.Empty);
            for (num2 = 0; num2 < num; num2++)
            {
                if (int.Parse(item.relics[num2]) != 0)
                {
                    relicsJsData = Func.propertyMerge(relicsJsData, JsonMapper.ToObject(_lBase[num2].property));
                }
            }
        }
    }
    /// <summary>
    /// 获取所有激活遗物数量
    /// </summary>
    public int getRelicsAllNum()
    {
        // Sums getCurRelicsNum over every stored set.
        int _num = 0;
        foreach (User_relics item in queue.Values)
        {
            _num += getCurRelicsNum(item.id);
        }
        return _num;
    }

    /// <summary>
    /// 检查是否有对应的遗物
    /// </summary>
    public bool checkRelicsHave(int id)
    {
        // The base row supplies both the set to search and the slot index relicsId, so both it and
        // the matching set must exist.
        Base_relics bRelics = Singleton.Instance.DBH.SelectFirstDB<Base_relics>("base_relics", "id=" + id, string.Empty);
        User_relics uRelics = GetUserRelicsCopy(bRelics.copy);
        // Any value from 1 counts, as in the counts: above 1 is owned and still flagged new.
        if (int.Parse(uRelics.relics[bRelics.relicsId]) >= 1)
        {
            return true;
        }
        return false;
    }
    //获得遗物属性
    public string getRelicsProperty(int id)
    {
        Base_relics br = Singleton.Instance.DBH.SelectFirstDB<Base_relics>("base_relics", "id=" + id, string.Empty);
        string propertyStr = string.Empty;
        // Produces the relic name, a colon, then the type 1 text from getAddProperty.
        propertyStr = br.name + ":" + getAddProperty(br.property, 1);
        return propertyStr;
    }


    /// <summary>
    /// 判断是否有遗物等级变化
    /// </summary>
    public string getUpdateRelics()
    {
        string updateStr = string.Empty;
        int num = 0;
        //遍历遗物
        foreach (User_relics item in queue.Values)
        {
            num = 0;
            // Checks only the first 8 slots, so each set needs at least 8 entries. A value above 1
            // marks the set as changed and moves on to the next set.
            for (; num < 8; num++)
            {
                if (int.Parse(item.relics[num]) > 1)
                {
                    // Builds a comma-separated id list in dictionary order, so sets 3 and 7 give
                    // "3,7"; with no changes the result is empty.
                    updateStr = updateStr.Equals(string.Empty) ? string.Empty + (item.id) : updateStr + "," + item.id;
                    break;
                }
            }
        }
        return updateStr;
    }





}
