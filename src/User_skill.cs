/*
 * Holds one learned skill and derives its bonus values from the matching base_skill row. Each
 * getter looks the row up by skillid, clamps lv to the row's maxLv, then grows a base value
 * linearly per level above 1, capped at a maximum.
 */
using UnityEngine;
using LitJson;
using SimpleSQL;
public class User_skill
{
    public User_skill()
    {
    }

    public User_skill(JsonData json)
    {
        SetData(json);
    }

    [PrimaryKey]
    public int id { get; set; }
    public int uid { get; set; }
    public int skillid { get; set; }
    public int lv { get; set; }
	
	
    public void SetData(JsonData json)
    {
        this.id = (int)json["id"];
        // Parsing the text form accepts uid as either a JSON number or a numeric string.
        this.uid = int.Parse(json["uid"].ToString());
        this.skillid = (int)json["skillid"];
        this.lv = (int)json["lv"];
    }

    /// <summary>
    /// The clamp writes back to lv, so calling the method changes the stored level. When addPer and
    /// addPerUp are both zero the result is 0. For example, addPer 5, addPerUp 2 and lv 4 give 5 +
    /// 2 × 3 = 11, and an addMax of 10 caps that at 10.
    /// </summary>
    public float addPerValue()
    {
        Base_skill _b = Singleton.Instance.DBH.SelectFirstDB<Base_skill>("base_skill", "id=" + this.skillid, "");
        if (this.lv > _b.maxLv)
        {
            this.lv = _b.maxLv;
        }
        if (_b.addPer == 0 && _b.addPerUp == 0)
            return 0;
        float _per = _b.addPer + _b.addPerUp * (this.lv - 1);
        if (_per > _b.addMax)
            _per = _b.addMax;
        return _per;
    }

    //获取buff技能持续时间
    public float getSecPerValue()
    {
        // Same as addPerValue but uses secKeep, secUp and secMax. For example, secKeep 3, secUp 1
        // and lv 2 give 4.
        Base_skill _b = Singleton.Instance.DBH.SelectFirstDB<Base_skill>("base_skill", "id=" + this.skillid, "");
        if (this.lv > _b.maxLv)
        {
            this.lv = _b.maxLv;
        }
        if (_b.secKeep == 0 && _b.secUp == 0)
            return 0;
        float _sec = _b.secKeep + _b.secUp * (this.lv - 1);
        if (_sec > _b.secMax)
            _sec = _b.secMax;
        return _sec;
    }
}
