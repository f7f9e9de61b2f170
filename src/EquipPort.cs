using System;
using System.Collections;
using System.Collections.Generic;
using LitJson;

/// <summary>
/// 装备
/// Holds the player's equipment (User_equip, keyed by the row id that the pets' equip slots
/// hold) and builds the property texts shown for it.
/// </summary>
public class EquipPort
{
    private List<User_equip> queue = new List<User_equip>();

    public event Action<User_equip> onValueChanged;

    public EquipPort()
    {
    }

    ~EquipPort()
    {
        onValueChanged = null;
    }

    /// <summary>
    /// 加载装备数据
    /// </summary>
    public void Load(JsonData jsonData)
    {
        if (jsonData.IsArray)
        {
            for (int i = 0; i < jsonData.Count; i++)
            {
                AddUserEquip(jsonData[i]);
            }
        }
        else
        {
            AddUserEquip(jsonData);
        }
    }

    /// <summary>
    /// Updates a stored equip in place, or appends a new one. Listeners hear of both, since a new
    /// equip (chest, purchase) changes what the bag and the hero show.
    /// </summary>
    private void AddUserEquip(JsonData jsonData)
    {
        User_equip uEquip = GetUserEquip((int)jsonData["id"]);
        if (uEquip != null)
        {
            uEquip.SetData(jsonData);
        }
        else
        {
            uEquip = new User_equip(jsonData);
            queue.Add(uEquip);
        }
        if (onValueChanged != null)
        {
            onValueChanged(uEquip);
        }
    }

    /// <summary>
    /// 获取所有装备 (a new list, in arrival order)
    /// </summary>
    public List<User_equip> GetAllUserEquip()
    {
        return new List<User_equip>(queue);
    }

    /// <summary>
    /// 根据ID获取装备. Null for an unknown id, and so for the empty slot "0".
    /// </summary>
    public User_equip GetUserEquip(int id)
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
    /// 获取装备属性: the property text of the player's equip id, each line prefixed by prefix.
    /// </summary>
    public string getEquipProperty(int id, string prefix = "")
    {
        User_equip uEquip = GetUserEquip(id);
        if (uEquip == null)
        {
            return string.Empty;
        }
        return getPropertyText(uEquip.property, 1, prefix);
    }

    /// <summary>
    /// 装备属性对比: [0] the text of the property the slot had before (oldProperty, JSON or empty),
    /// [1] the text of the newest owned equip of base id baseEquipId, a value in green when it is
    /// higher than before and in red when lower.
    /// </summary>
    public List<string> getEquipPropertyCompare(int baseEquipId, string oldProperty)
    {
        string newProperty = string.Empty;
        for (int i = 0; i < queue.Count; i++)
        {
            if (queue[i].e_id == baseEquipId)
            {
                newProperty = queue[i].property;
            }
        }
        List<string> list = new List<string>();
        list.Add(getPropertyText(oldProperty, 1, string.Empty));
        if (string.IsNullOrEmpty(newProperty))
        {
            list.Add(string.Empty);
            return list;
        }
        IDictionary oldData = string.IsNullOrEmpty(oldProperty) ? null : (IDictionary)JsonMapper.ToObject(oldProperty);
        IDictionary newData = JsonMapper.ToObject(newProperty);
        string[] pstr = Func.propertyStr;
        string str = string.Empty;
        for (int i = 0; i < pstr.Length; i++)
        {
            if (newData.Contains(pstr[i]))
            {
                float num = float.Parse(newData[pstr[i]].ToString());
                float oldNum = oldData != null && oldData.Contains(pstr[i]) ? float.Parse(oldData[pstr[i]].ToString()) : 0;
                string line = propertyLine(i, num, 1);
                if (num > oldNum)
                {
                    line = "<color=green>" + line + "</color>";
                }
                else if (num < oldNum)
                {
                    line = "<color=red>" + line + "</color>";
                }
                str = str.Equals(string.Empty) ? line : str + "\n" + line;
            }
        }
        list.Add(str);
        return list;
    }

    /// <summary>
    /// 获取套装属性 (type as in RelicsPort.getAddProperty: 0 name and value on two lines, 1 "name+value")
    /// </summary>
    public string getEquipSuitProperty(int suitId, int type)
    {
        Base_equipSuit suit = Singleton.Instance.DBH.GetBaseData<Base_equipSuit>(suitId);
        if (suit == null)
        {
            return string.Empty;
        }
        return getPropertyText(suit.property, type, string.Empty);
    }

    /// <summary>
    /// 获取一组装备的属性: base equips carry no property of their own, so this is the property of
    /// every set that the given base equip ids make up whole.
    /// </summary>
    public string getEquipsProperty(string[] baseEquipIds)
    {
        List<string> ids = new List<string>(baseEquipIds);
        string str = string.Empty;
        List<Base_equipSuit> suits = Singleton.Instance.DBH.SelectDB<Base_equipSuit>("base_equipSuit", string.Empty, string.Empty);
        for (int i = 0; i < suits.Count; i++)
        {
            string[] eids = suits[i].eids.Split(',');
            bool isAll = true;
            for (int j = 0; j < eids.Length; j++)
            {
                if (!ids.Contains(eids[j]))
                {
                    isAll = false;
                    break;
                }
            }
            if (isAll)
            {
                string text = getPropertyText(suits[i].property, 1, string.Empty);
                str = str.Equals(string.Empty) ? text : str + "\n" + text;
            }
        }
        return str;
    }

    /// <summary>
    /// 检查是否拥有套装: true when every piece (eids) of the set is owned; a set is active by
    /// owning it, worn or not.
    /// </summary>
    public bool checkHaveEquipSuit(Base_equipSuit suit)
    {
        return checkSuitOwned(suit, null);
    }

    /// <summary>
    /// 购买后检查套装: before a gold-equipment purchase is granted, sets TipEquipSuit.activationId to
    /// the set that the bought pieces would complete (0 when none), for the tip shown afterwards.
    /// firtPrize is "kind_baseEquipId:num,...".
    /// </summary>
    public void checkBuyHaveEquipSuit(string firtPrize)
    {
        List<string> buyIds = new List<string>();
        string[] prizes = firtPrize.Split(',');
        for (int i = 0; i < prizes.Length; i++)
        {
            string[] temp = prizes[i].Split(':')[0].Split('_');
            buyIds.Add(temp[temp.Length - 1]);
        }
        TipEquipSuit.activationId = 0;
        List<Base_equipSuit> suits = Singleton.Instance.DBH.SelectDB<Base_equipSuit>("base_equipSuit", string.Empty, string.Empty);
        for (int i = 0; i < suits.Count; i++)
        {
            if (!checkHaveEquipSuit(suits[i]) && checkSuitOwned(suits[i], buyIds))
            {
                TipEquipSuit.activationId = suits[i].id;
                break;
            }
        }
    }

    private bool checkSuitOwned(Base_equipSuit suit, List<string> extraIds)
    {
        string[] eids = suit.eids.Split(',');
        for (int i = 0; i < eids.Length; i++)
        {
            bool has = extraIds != null && extraIds.Contains(eids[i]);
            for (int j = 0; !has && j < queue.Count; j++)
            {
                has = queue[j].e_id.ToString() == eids[i];
            }
            if (!has)
            {
                return false;
            }
        }
        return true;
    }

    /// <summary>
    /// One line per property key (in Func.propertyStr order), each as RelicsPort.getAddProperty
    /// writes it, so a one-key property gives the same text as getAddProperty.
    /// </summary>
    private string getPropertyText(string property, int type, string prefix)
    {
        string str = string.Empty;
        if (string.IsNullOrEmpty(property))
        {
            return str;
        }
        IDictionary iData = JsonMapper.ToObject(property);
        string[] pstr = Func.propertyStr;
        for (int i = 0; i < pstr.Length; i++)
        {
            if (iData.Contains(pstr[i]))
            {
                string line = prefix + propertyLine(i, float.Parse(iData[pstr[i]].ToString()), type);
                str = str.Equals(string.Empty) ? line : str + "\n" + line;
            }
        }
        return str;
    }

    private string propertyLine(int index, float num, int type)
    {
        string name = Func.propertyNameStr[index];
        if (type == 0)
        {
            return name + "\n<color=green>" + num * 100 + "%</color>";
        }
        return name + "+" + num * 100 + "%";
    }
}
