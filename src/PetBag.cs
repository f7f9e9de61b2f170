/*
 * Keeps the player's pets in a dictionary keyed by the p_id field of each JSON record and turns
 * stored pet data and table rows into combat figures. Load feeds one record or an array through
 * AddUserPet. AddUserPet refreshes a known pet in place and raises onValueChanged, or stores a new
 * pet without raising it. getPetData combines the pet's base_pet row with the level bonus row
 * chosen by GetConditionsLv, and with properties merged from the 1001 pet's equipment, the relics
 * and the equipment suits. getPetDamage and getPetDamageAdd format its results. These calls read
 * through DataPort.pet, DataPort.equip and DataPort.relics, so the figures depend on what those
 * ports hold at call time.
 */
using System;
using System.Collections.Generic;
using LitJson;

public class PetBag
{

    /// <summary>
    /// The key is the record's p_id; GetUserPet and GetUserPetBuyPID look up by this key, while
    /// GetUserPetWithPid scans the stored p_id field instead.
    /// </summary>
    private Dictionary<int, User_pet> queue = new Dictionary<int, User_pet>();

    /// <summary>
    /// Raised only when an already stored pet is refreshed, not when a new pet is first added.
    /// </summary>
    public event Action<User_pet> onValueChanged;

    public PetBag()
    {
    }

    ~PetBag()
    {
        onValueChanged = null;
    }

    /// <summary>
    /// 加载宠物数据
    /// </summary>
    public void Load(JsonData jsonData)
    {
        // The server may send either one pet object or an array of them; both go through
        // AddUserPet one record at a time.
        if (jsonData.IsArray)
        {
            for (int i = 0; i < jsonData.Count; i++)
            {
                AddUserPet(jsonData[i]);
            }
        }
        else
        {
            AddUserPet(jsonData);
        }
    }

    private void AddUserPet(JsonData jsonData)
    {
        // A duplicate p_id updates the existing instance, so references that listeners already
        // hold stay current.
        int id = (int)jsonData["p_id"];
        if (queue.ContainsKey(id))
        {
            User_pet uPet = queue[id];
            uPet.SetData(jsonData);
            if (onValueChanged != null)
            {
                onValueChanged(uPet);
            }
        }
        else
        {
            queue.Add(id, new User_pet(jsonData));
        }
    }

    public void RemoveUserPet(User_pet uPet)
    {
        // Removes the entry whose key equals uPet.id, while entries are stored under their p_id.
        queue.Remove(uPet.id);
    }

    public void RemoveUserPet(int id)
    {
        queue.Remove(id);
    }

    public User_pet GetUserPet(int id)
    {
        if (queue.ContainsKey(id))
        {
            return queue[id];
        }
        return null;
    }

    /// <summary>
    /// Linear scan that returns the first pet whose p_id matches, or null when none does.
    /// </summary>
    public User_pet GetUserPetWithPid(int pid)
    {
        foreach (User_pet item in queue.Values)
        {
            if (item.p_id == pid)
            {
                return item;
            }
        }
        return null;
    }

    public List<User_pet> GetAllUserPet()
    {
        // Builds a new list, so callers may sort or change it without touching the bag.
        List<User_pet> list = new List<User_pet>();
        foreach (User_pet item in queue.Values)
        {
            list.Add(item);
        }
        return list;
    }

    /// <summary>
    /// 获取主角等级
    /// </summary>
    public int GetRoleLv()
    {
        // Requires a pet with p_id 1001 to be loaded, since the lookup result is used without a
        // null check.
        return GetUserPetWithPid(1001).lv;
    }
    /// <summary>
    /// 根据ID获取等级
    /// </summary>
    public int GetLv(int id)
    {
        // Unlike GetRoleLv, this returns 0 when the pet is missing.
        User_pet uPet = GetUserPetWithPid(id);
        if (uPet != null)
        {

            return uPet.lv;
        }
        return 0;
    }
    /// <summary>
    /// 获取等级奖励
    /// </summary>
    public int GetConditionsLv(int _lv)
    {
        // Finds the highest reward step of 10, up to 100, that the level has reached. For 25 the
        // loop passes 10 and 20 and stops at 30, giving 20. For 30 it matches at index 2 and then
        // stops at 40 with lvs[2], giving 30. Levels below 10 give 0. A level above 100 matches no
        // step and also gives 0, while exactly 100 gives 100.
        int[] lvs = new int[] { 10, 20, 30, 40, 50, 60, 70, 80, 90, 100 };
        int retNum = 0;
        for (int i = 0; i < lvs.Length; i++)
        {
            if (_lv < lvs[i])
            {
                retNum = i != 0 ? lvs[i - 1] : 0;
                break;
            }
            else if (_lv == lvs[i])
            {
                retNum = lvs[i];
            }
        }
        return retNum;
    }

    /// <summary>
    /// 获取宠物加成比例
    /// </summary>
    public float GetRatioBouns(int _iid, int _lv, int type)
    {
        float num = 0;
        int conditionsLv = GetConditionsLv(_lv);
        Base_pet_bonus bpb = null;

        // The bonus row is keyed by pet iid and reward step, so levels 20 to 29 all share the
        // openLv 20 row.
        bpb = Singleton.Instance.DBH.SelectFirstDB<Base_pet_bonus>("base_pet_bonus", "iid=" + _iid + " and openLv=" + conditionsLv, string.Empty);

        float num2 = 0;
        // A type of 0 selects the damage bonus and any other value selects the speed bonus; both
        // fall back to 0 when no row exists.
        if (type == 0)
        {
            if (bpb != null)
            {
                num2 = bpb.damge;
            }

        }
        else
        {
            if (bpb != null)
            {
                num2 = bpb.speed;
            }
        }
        num = num2;
        return num;
    }

    /// <summary>
    /// 通过PID获取宠物等级User_pet
    /// </summary>
    public User_pet GetUserPetBuyPID(int p_id)
    {

        // Direct key lookup, which gives the same result as GetUserPet because the keys are p_id
        // values.
        if (queue.ContainsKey(p_id))
        {
            return queue[p_id];
        }

        return null;
    }
    /// <summary>
    /// 获取宠物数据
    /// </summary>
    public Fight_pet getPetData(int _iid, int _lv)
    {
        Fight_pet petData = new Fight_pet();
        int lv = _lv;
        // Both pets come from DataPort.pet, not necessarily from this instance. A missing current
        // pet yields null, but the 1001 pet must exist because its equipment is read below.
        User_pet beginPet = DataPort.pet.GetUserPetWithPid(_iid);//当前宠物
        User_pet mainPet = DataPort.pet.GetUserPetWithPid(1001);//主角宠物
        if (beginPet == null)
            return null;
        // A level of 0 means the pet's current level is used.
        if (lv == 0)
        {
            lv = beginPet.lv;
        }

        // The base_pet row for this iid and level must exist, because its atkW, spd and crit
        // values are read unguarded.
        Base_pet basePet = Singleton.Instance.DBH.SelectFirstDB<Base_pet>("base_pet", "iid=" + _iid + " and lv =" + lv, string.Empty);//基本表数据


        // Starts from Func.initAddProperty and folds in each source with Func.propertyMerge, so
        // the totals below combine equipment, relics and suits.
        JsonData pJdata = Func.initAddProperty();
        #region 添加角色装备属性
        int maxL = mainPet.equip.Length;
        for (int i = 0; i < maxL; i++)
        {
            // Equipment slots hold ids as strings and "0" marks an empty slot. Every pet draws on
            // the 1001 pet's equipment.
            if (int.Parse(mainPet.equip[i]) != 0)
            {
                User_equip userEquip = DataPort.equip.GetUserEquip(int.Parse(mainPet.equip[i]));
                pJdata = Func.propertyMerge(pJdata, JsonMapper.ToObject(userEquip.property));  //角色装备属性
            }
        }
        #endregion

        pJdata = Func.propertyMerge(pJdata, DataPort.relics.getRelicsJsData());//添加遗物属性
        // Each suit in base_equipSuit that DataPort.equip reports as complete adds its property
        // JSON.
        List<Base_equipSuit> baseEquipSuit = Singleton.Instance.DBH.SelectDB<Base_equipSuit>("base_equipSuit", string.Empty, string.Empty);
        maxL = baseEquipSuit.Count;
        for (int i = 0; i < maxL; i++)
        {
            if (DataPort.equip.checkHaveEquipSuit(baseEquipSuit[i]))
            {
                pJdata = Func.propertyMerge(pJdata, JsonMapper.ToObject(baseEquipSuit[i].property));
            }
        }
        petData.damageBasic = basePet.atkW;//当前基础攻击力
        // Same step and bonus-row lookup as GetRatioBouns, but damage and speed are read together.
        int conditionsLv = GetConditionsLv(lv);

        Base_pet_bonus bpb = null;

        bpb = Singleton.Instance.DBH.SelectFirstDB<Base_pet_bonus>("base_pet_bonus", "iid=" + _iid + " and openLv=" + conditionsLv, string.Empty);

        float damge = 0;
        float speed = 0;
        if (bpb != null)
        {
            damge = bpb.damge;
            speed = bpb.speed;
        }

        petData.atkSpeed = basePet.spd;//当前基础攻击速度

        // Pet 1001 gets an expected per-hit value. With atkW 100 and damageBonus 0.5, damageNormal
        // is 150. With critRatio 0.2 and critDamageAdd 1, critDamage is 300 and damageAverage is
        // 150*0.8 + 300*0.2 = 180.
        if (_iid == 1001)
        {
            petData.damageBonus = damge + float.Parse(pJdata["heroAtkAdd"].ToString());
            petData.damageNormal = petData.damageBasic * (1 + petData.damageBonus);

            petData.critRatio = basePet.critChance + float.Parse(pJdata["heroCrit"].ToJson());
            petData.critDamageAdd = basePet.critValue + float.Parse(pJdata["heroCritDamage"].ToString());
            petData.critDamage = petData.damageNormal * (1 + petData.critDamageAdd);

            petData.damageAverage = petData.damageNormal * (1 - petData.critRatio) + petData.critDamage * petData.critRatio;
        }
        else
        {
            // Pets 1002 and 1003 read their own property keys. Any other iid keeps the atkSpeedAdd
            // and damageBonus values the new Fight_pet was created with.
            if (_iid == 1002)
            {
                petData.atkSpeedAdd = speed + float.Parse(pJdata["towerAtkSpeedAdd"].ToString());//攻击速度加成
                petData.damageBonus = damge + float.Parse(pJdata["towerAtkAdd"].ToString());
            }
            else if (_iid == 1003)
            {

                petData.atkSpeedAdd = speed + float.Parse(pJdata["fairyAtkSpeedAdd"].ToString());//攻击速度加成
                petData.damageBonus = damge + float.Parse(pJdata["fairyAtkAdd"].ToString());//攻击力加成
                // Falls back to 3 magic balls when no bonus row exists.
                petData.fairyMagicBall = bpb != null ? bpb.magicNum : 3;
            }
            petData.damageNormal = petData.damageBasic * (1 + petData.damageBonus);//伤害加成公式
            // spd is treated as seconds per attack and divided by 1 + atkSpeedAdd. With spd 2 and
            // an add of 0.25 the interval is 1.6, so atkSpeedSecond is 0.625, and a damageNormal
            // of 150 gives a damageAverageSecond of 93.75.
            petData.atkSpeedSecond = 1 / (petData.atkSpeed / (1 + petData.atkSpeedAdd));//攻击速度每秒

            petData.damageAverageSecond = petData.damageNormal / (petData.atkSpeed / (1 + petData.atkSpeedAdd));//平均每秒伤害 攻击力除以最终速度
        }
        petData.sparDownChance = float.Parse(pJdata["sparDownChance"].ToString());

        return petData;//返回对象
    }
    /// <summary>
    /// 获取伤害
    /// </summary>
    public string getPetDamage(int _iid, int _lv)
    {
        // Returns an empty string when the pet is not loaded.
        Fight_pet petData = getPetData(_iid, _lv);
        if (petData == null)
        {
            return string.Empty;
        }
        string numStr;
        if (_iid == 1001)
        {
            numStr = Func.NumAddUint(petData.damageAverage);//更改单元为J 如 1K，1M，1B
        }
        else
        {
            numStr = Func.NumAddUint(petData.damageAverageSecond);//更改单元为J 如 1K，1M，1B
        }
        return numStr;
    }

    public string getPetDamageAdd(int _iid, int _lv)
    {
        // The gain from one more level is next-level output minus current output: per-hit average
        // for 1001, per-second damage otherwise. Both results are used without null checks, so
        // base_pet needs a row for _lv + 1.
        Fight_pet petData = getPetData(_iid, _lv);//当前等级攻击输出
        Fight_pet petData_next = getPetData(_iid, _lv + 1);//升级后攻击输出
        string numStr;
        float num;

        if (_iid == 1001)
        {
            num = petData_next.damageAverage - petData.damageAverage;
        }
        else
        {
            num = petData_next.damageAverageSecond - petData.damageAverageSecond;
        }
        if (_iid == 1003)
        {
            Debuger.Log("num " + num);
        }
        numStr = Func.NumAddUint(num);

        if (_iid == 1003)
        {
            Debuger.Log("num后 " + numStr);
        }

        return numStr;
    }
}
