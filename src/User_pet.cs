/*
 * Holds one pet row built from JSON. The equipment slots come from a comma-separated string, with
 * "0" marking an empty slot. The two lookup methods walk the slots in order and resolve each
 * filled slot through DataPort.equip. One of them then also reads the base_equip table, so it
 * makes a database query for each filled slot.
 */
using System.Collections.Generic;
using UnityEngine;
using LitJson;

public class User_pet
{
    public User_pet(JsonData data) {
        SetData(data);
    }
    public int id{ get; set; }
    public int uid { get; set; }
    public int p_id { get; set; }
    public int lv { get; set; }
    /// <summary>
    /// 装备数组
    /// </summary>
    /// <value>The equip.</value>
    public string[] equip{ get; set; }
    
    
    public void SetData(JsonData data)
    {
        this.id = (int)data["id"];
        this.uid = (int)data["uid"];
        this.p_id = (int)data["p_id"];
        this.lv = (int)data["lv"];
        // For example, "12,0,7" gives three slots, the middle one empty. A missing or non-string
        // "equip" value throws.
        this.equip = ((string)data["equip"]).Split(',');
    }
    //根据类型选取对应的装备
    public Base_equip getEquipBuyType(int _type)
    {
        // Every filled slot is resolved to its base_equip row by the user equipment's e_id before
        // any type is compared. The first row in slot order whose type matches is returned, and
        // null when none matches. int.Parse throws on a slot that is not a number.
        Base_equip _r = null;
        List<Base_equip> _eacheqp = new List<Base_equip>();
        //创建双循环搜索装备
        if (this.equip != null)
        {
            for (int i = 0; i < this.equip.Length; i++)
            {
                if (this.equip[i] != "0")
                {
                    User_equip _ueq = DataPort.equip.GetUserEquip(int.Parse(this.equip[i]));
                    Base_equip _beq = Singleton.Instance.DBH.SelectFirstDB<Base_equip>("base_equip", "id=" + _ueq.e_id, "");
                    _eacheqp.Add(_beq);
                }
            }
        }
        //筛选装备
        for (int j = 0; j < _eacheqp.Count; j++)
        {
            if (_eacheqp[j].type == _type)
                return _eacheqp[j];
        }
        return _r;
    }
    //根据类型获得宝宝的装备
    public User_equip getUserEquipBuyType(int _type)
    {
        // Compares the type on the user equipment itself, with no table query, and stops at the
        // first match in slot order. It returns null when there are no slots or no match.
        if (this.equip != null)
        {
            for (int i = 0; i < this.equip.Length; i++)
            {
                if (this.equip[i] != "0")
                {
                    User_equip _ueq = DataPort.equip.GetUserEquip(int.Parse(this.equip[i]));
                    
                    if (_ueq.type == _type)
                        return _ueq;
                }
            }
        }
        return null;
    }
}
