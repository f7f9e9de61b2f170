/*
 * Holds one skill row's display data, copied from a Base_skill and, when the user has the skill,
 * combined with the level from User_skill. setUserSkill copies the base values plus the user's
 * level and marks the skill as owned. setBaseSkill copies the same values with level 1 and leaves
 * ownership as it was. The two effect values and the upgrade cost are worked out from the current
 * level on each read, with lv capped at maxLv.
 */
using UnityEngine;
using SimpleSQL;
using System;
using LitJson;

public class Vo_SkillBar : styleCell {
	private int baseMoneyLvUp;

	private int _lv;
	private bool _isUserHave;

	private Base_skill _baseSkill;
	private User_skill _userSkill;

    public Vo_SkillBar()
    {
    }

    [PrimaryKey]
    public int id { get; set; }

    public string name { get; set; }

    public int quality { get; set; }
    public int type { get; set; }



    public float addPerValue
    {
        get
        {
            if (addPer == 0 && addPerUp == 0)
            {
                return 0;
            }
            // The value grows linearly for each level above 1 and is capped at addMax. For
            // example, addPer 0.1, addPerUp 0.05 and lv 5 give 0.3, and with addMax 0.25 the
            // getter returns 0.25; both inputs at zero return 0 before the cap.
            float nv = addPer + addPerUp * (lv - 1);
            if (nv > addMax)
            {
                nv = addMax;
            }
            return nv;
        }
    }

    public float secPerValue
    {
        get
        {
            if (secKeep == 0 && secUp == 0)
            {
                return 0;
            }
            // Same scheme as addPerValue: secKeep + secUp * (lv - 1), capped at secMax.
            float nv = secKeep + secUp * (lv - 1);
            if (nv > secMax)
            {
                nv = secMax;
            }
            return nv;
        }
    }

    public float addPer { get; set; }
    public float addPerUp { get; set; }
    public float addMax { get; set; }
    public float secKeep { get; set; }
    public float secUp { get; set; }
    public float secMax { get; set; }

    public int openLV { get; set; }
    public int moneyType { get; set; }
    /// <summary>
    /// The cost rises by a factor of 1.2 per level from baseMoneyLvUp and is truncated to a long.
    /// For example, base 100 gives 100 at lv 1 and 120 at lv 2.
    /// </summary>
    public long moneyLvUp { get { return (long)(baseMoneyLvUp * Math.Pow(1.2, Convert.ToDouble(lv - 1))); } }
    public int maxLv { get; set; }
    public string info { get; set; }
    public string urlPic { get; set; }



    public int lv
    {
        get
        {
            // Reading lv also clamps the stored level to maxLv and keeps it, so a _lv of 12 with
            // maxLv 10 reads as 10 and stays 10.
            if (_lv > maxLv)
            {
                _lv = maxLv;
            }
            return _lv;
        }
    }
    public bool isUserHave { get { return _isUserHave; } }

    public Base_skill dataBase { get { return _baseSkill; } }
    public User_skill dataUser { get { return _userSkill; } }

    public void setUserSkill(Base_skill baseSkill, User_skill uSkill)
    {
        _baseSkill = baseSkill;
        _userSkill = uSkill;

        id = baseSkill.id;
        name = baseSkill.name;
        type = baseSkill.type;
        addPer = baseSkill.addPer;
        addPerUp = baseSkill.addPerUp;
        addMax = baseSkill.addMax;
        secKeep = baseSkill.secKeep;
        secUp = baseSkill.secUp;
        secMax = baseSkill.secMax;

        openLV = baseSkill.openLV;
        moneyType = baseSkill.moneyType;
        baseMoneyLvUp = baseSkill.moneyLvUp;
        maxLv = baseSkill.maxLv;
        info = baseSkill.info;
        urlPic = baseSkill.urlPic;

        _lv = uSkill.lv;
        // Only this path marks the skill as owned; setBaseSkill leaves _isUserHave unchanged.
        _isUserHave = true;
    }

    public void setBaseSkill(Base_skill baseSkill)
    {
        _baseSkill = baseSkill;

        id = baseSkill.id;
        name = baseSkill.name;
        type = baseSkill.type;

        addPer = baseSkill.addPer;
        addPerUp = baseSkill.addPerUp;
        addMax = baseSkill.addMax;
        secKeep = baseSkill.secKeep;
        secUp = baseSkill.secUp;
        secMax = baseSkill.secMax;

        openLV = baseSkill.openLV;
        moneyType = baseSkill.moneyType;
        baseMoneyLvUp = baseSkill.moneyLvUp;
        maxLv = baseSkill.maxLv;
        info = baseSkill.info;
        urlPic = baseSkill.urlPic;

        // A skill with no user data is shown at level 1, so the derived values use their base
        // numbers and moneyLvUp equals baseMoneyLvUp.
        _lv = 1;
    }
}
