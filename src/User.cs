/*
 * Holds the player account and the per-feature record types that the client fills from server
 * JSON. UserPort keeps one User: the first Load builds it, and each later Load merges the new
 * fields and raises onValueChanged. A later Load also copies a changed isRelicsMsg flag into
 * DataPort.relics before raising onValueChangedMsg. User.SetData overwrites only fields whose keys
 * are present, so partial updates keep older values. The other record types read their keys
 * without presence checks, and the two with a cached base-table row clear that cache in SetData.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using LitJson;

public class UserPort
{

    /// <summary>
    /// Null until the first Load. SetMoney, AddMoney, SetAction and AddAction dereference it, so
    /// they require a prior Load.
    /// </summary>
    public User data;

    public UserPort()
    {
    }

    ~UserPort()
    {
        onValueChanged = null;
    }

    /// <summary>
    /// Raised on every Load after the first, once the merge is done.
    /// </summary>
    public event Action<User> onValueChanged;

    /// <summary>
    /// Raised only when the relic notice flag actually changes value.
    /// </summary>
    public event Action<bool> onValueChangedMsg;

    public void Load(JsonData jsonData)
    {
        // The first load raises neither event, so listeners only hear about later updates.
        if (data == null)
        {
            data = new User(jsonData);
        }
        else
        {
            data.SetData(jsonData);

            if (onValueChanged != null)
            {
                onValueChanged(data);
            }
            // Requires DataPort.relics to exist. The flag is copied before the event is raised, so
            // handlers see both ports agree.
            if (DataPort.relics.isRelicsMsg != data.isRelicsMsg)
            {
                DataPort.relics.isRelicsMsg = data.isRelicsMsg;
                if (onValueChangedMsg != null)
                {
                    onValueChangedMsg(data.isRelicsMsg);
                }
            }
        }
    }
    public User GetUser()
    {
        return data;
    }

    /// <summary>
    /// -1 is the default and means leave that currency unchanged, so neither value can be set to -1
    /// here; SetMoney(500) changes only gold.
    /// </summary>
    public void SetMoney(int _gold = -1, int _spar = -1)
    {
        if (_gold != -1)
        {
            data.gold = _gold;
        }
        if (_spar != -1)
        {
            data.spar = _spar;
        }
    }
    public void AddMoney(int _gold = 0, int _spar = 0)
    {
        // Adds int amounts to the long totals; negative amounts subtract.
        data.gold += _gold;
        data.spar += _spar;
    }

    public void SetAction(int _action)
    {
        data.action = _action;
    }
    public void AddAction(int _action)
    {
        data.action += _action;
    }
    public void AddAward(JsonData _obj, bool _isUpdate = false)
    {
    }

    public void SubAward(JsonData _obj, bool _isUpdate = false)
    {
    }
}
public class UserVO
{
    /// <summary>
    /// Static login and session values shared across the whole client rather than held per
    /// instance.
    /// </summary>
    public static int uid;
    public static string openid = "0";
    public static string openpass = "0";
    public static string dsessionkey = "0";
    public static string sessionkey = "0";
    public static string zoneid = "0";
    public static string name = "test";
    public static string channelid = "0";
    public static string lastzone = "0";
    public static string opensessionkey = string.Empty;
 
}
/// <summary>
/// Account state filled from server JSON by SetData; gold and spar are long so they can hold totals
/// beyond the int range.
/// </summary>
public class User
{

    public int uid;
    /// <summary>
    /// 名字
    /// </summary>
    public string name;
    /// <summary>
    /// 等级
    /// </summary>
    public int lv;
    /// <summary>
    /// 经验
    /// </summary>
    public int exp;
    /// <summary>
    /// 头像
    /// </summary>
    public string avatar;
    /// <summary>
    /// 体力
    /// </summary>
    public int action;
    /// <summary>
    /// 体力刷新
    /// </summary>
    public long actionTime;
    /// <summary>
    /// 金币领取时间
    /// </summary>
    public long coinLeaveTime;
    /// <summary>
    /// 最后登陆游戏
    /// </summary>
    public long timeLogin;
    /// <summary>
    /// 精灵币
    /// </summary>
    public long spar;
    /// <summary>
    /// 金币
    /// </summary>
    public long gold;

    /// <summary>
    /// Set from an integer in SetData, where any nonzero value reads as true.
    /// </summary>
    public bool isRelicsMsg;//遗物信息

    /// <summary>
    /// 教学进度
    /// </summary>
    public int teachID;
    /// <summary>
    /// 体力领取或者购买的时间
    /// </summary>
    public long actionDay;

    /// <summary>
    /// 金币领取次数
    /// </summary>
    public int goldenNum { get; set; }

    /// <summary>
    /// 提交你的人民币数量
    /// </summary>
    public int RMBTotal { get; set; }

    /// <summary>
    /// 总的充值数量
    /// </summary>
    public int totalCharge { get; set; }

    /// <summary>
    /// 成功分享的数量
    /// </summary>
    public string[] shareNum { get; set; }

    /// <summary>
    /// 击杀Boss龙数量
    /// </summary>
    public int killDragonNum { get; set; }

    /// <summary>
    /// 通关英雄最高波数
    /// </summary>
    public int waveNum { get; set; }
    /// <summary>
    /// pvp队伍战斗
    /// </summary>
    public int shareCity { get; set; }

    /// <summary>
    /// 初始化执行
    /// </summary>
    public User(JsonData data)
    {
        // Logs the full incoming JSON before applying it.
        Debuger.Log("user data init : " + data.ToJson());
        SetData(data);
    }

    /// <summary>
    /// 赋值函数
    /// </summary>
    public void SetData(JsonData data)
    {
        // Viewing JsonData as IDictionary lets Contains test for a key, so each field is
        // overwritten only when the server sends it.
        IDictionary json = data;
        if (json.Contains("uid"))
        {
            uid = (int)data["uid"];
        }
        if (json.Contains("name"))
        {
            name = (string)data["name"];
        }
        if (json.Contains("lv"))
        {
            lv = (int)data["lv"];
        }
        if (json.Contains("exp"))
        {
            exp = (int)data["exp"];
        }
        if (json.Contains("avatar"))
        {
            avatar = (string)data["avatar"];
        }

        if (json.Contains("action"))
        {
            action = (int)data["action"];
        }

        if (json.Contains("actionTime"))
        {
            // The timestamps and actionDay are read through an int cast and widened into their
            // long fields.
            actionTime = (int)data["actionTime"];
        }

        if (json.Contains("timeLogin"))
        {
            timeLogin = (int)data["timeLogin"];
        }

        if (json.Contains("teachID"))
        {
            teachID = (int)data["teachID"];
        }

        if (json.Contains("spar"))
        {
            // gold and spar accept either LitJson integer type; any other JSON type, such as a
            // double or a string, leaves the previous value.
            switch (data["spar"].GetJsonType())
            {
                case JsonType.Int:
                    spar = (int)data["spar"];
                    break;
                case JsonType.Long:
                    spar = (long)data["spar"];
                    break;
                default:
                    break;
            }
        }
        if (json.Contains("gold"))
        {
            switch (data["gold"].GetJsonType())
            {
                case JsonType.Int:
                    gold = (int)data["gold"];
                    break;
                case JsonType.Long:
                    gold = (long)data["gold"];
                    break;
                default:
                    break;
            }
        }

        if (json.Contains("isRelicsMsg"))
        {
            isRelicsMsg = (int)data["isRelicsMsg"] == 0 ? false : true;
        }
        #region 成就系统  存档 临时存储于客户端
        // The achievement counters use the same presence check as the fields above.
        if (json.Contains("goldenNum"))
        {
            goldenNum = (int)data["goldenNum"];  //金币领取次数
        }
        if (json.Contains("RMBTotal"))
        {
            RMBTotal = (int)data["RMBTotal"];   //提交你的人民币数量
        }
        if (json.Contains("totalCharge"))
        {
            totalCharge = (int)data["totalCharge"];   //总的充值数量
        }
        if (json.Contains("shareNum"))
        {
            // A comma-separated string becomes an array, so "2,0,1" gives three entries.
            shareNum = ((string)data["shareNum"]).Split(',');   //成功分享的数量
        }
        if (json.Contains("actionDay"))
        {
            actionDay = (int)data["actionDay"];
        }
        if (json.Contains("killDragonNum"))
        {
            killDragonNum = (int)data["killDragonNum"];   //击杀Boss龙数量
        }
        if (json.Contains("waveNum"))
        {
            waveNum = (int)data["waveNum"]; //通关英雄最高波数
        }
        if (json.Contains("shareCity"))
        {
            shareCity = (int)data["shareCity"]; //pvp队伍战斗
        }
        #endregion
    }
}




public class User_achieve
{
    public int id { get; set; }
    public int uid { get; set; }

    public int aid { get; set; }

    public int type { get; set; }

    public int progress { get; set; }

    public int status { get; set; }

    public User_achieve(JsonData data)
    {
        SetData(data);
    }

    /// <summary>
    /// Every key is read without a presence check, unlike User.SetData, so each record must carry
    /// all six.
    /// </summary>
    public void SetData(JsonData data)
    {
        id = (int)data["id"];
        uid = (int)data["uid"];
        aid = (int)data["aid"];
        type = (int)data["type"];
        progress = (int)data["progress"];
        status = (int)data["status"];

    }
}

public class User_activity
{
    public int id { get; set; }
    public int uid { get; set; }

    public int aid { get; set; }

    public int tid { get; set; }

    public int status { get; set; }

    public User_activity(JsonData d)
    {
        SetData(d);
    }

    /// <summary>
    /// All five keys are read unconditionally and must be present.
    /// </summary>
    public void SetData(JsonData d)
    {
        id = (int)d["id"];
        uid = (int)d["uid"];
        aid = (int)d["aid"];
        tid = (int)d["tid"];
        status = (int)d["status"];
    }
}

/// <summary>
/// Ad reward timers as sent by the server and kept by Port_ADS; SetData replaces every field.
/// </summary>
public class User_ads
{
    public int id { get; set; }
    public int uid { get; set; }
    public long goldTimer { get; set; }
    public long goldCurrTime { get; set; }
    public float goldNum { get; set; }
    public long actionTimer { get; set; }
    public long actionCurrTime { get; set; }
    public float actionNum { get; set; }

    public User_ads(JsonData data)
    {
        SetData(data);
    }

    public void SetData(JsonData data)
    {
        id = (int)data["id"];
        uid = (int)data["uid"];
        // The timer values pass through int casts. goldNum and actionNum are parsed from text, so
        // both integer and fractional JSON numbers work.
        goldTimer = (int)data["goldTimer"];
        goldCurrTime = (int)data["goldCurrTime"];
        goldNum = float.Parse(data["goldNum"].ToString());
        actionTimer = (int)data["actionTimer"];
        actionCurrTime = (int)data["actionCurrTime"];
        actionNum = float.Parse(data["actionNum"].ToString());

    }
}

/// <summary>
/// 背包
/// </summary>
public class User_bag
{
    /// <summary>
    /// Cached base_item row, filled on demand by BaseItem and cleared by SetData.
    /// </summary>
    private Base_item baseItem;

    public User_bag()
    {
    }

    public User_bag(JsonData data)
    {
        SetData(data);
    }

    public int id { get; set; }
    public int uid { get; set; }

    public int iid { get; set; }

    public int num { get; set; }

    public Base_item BaseItem
    {
        get
        {
            // Loads the base_item row on first access and caches it; an iid of 0 returns null
            // without a query.
            if (baseItem == null && iid != 0)
            {
                if (baseItem == null)
                {
                    baseItem = Singleton.Instance.DBH.SelectFirstDB<Base_item>("base_item", "`id` = " + iid, string.Empty);
                }
            }
            return baseItem;
        }
    }

    public void SetData(JsonData data)
    {
        id = (int)data["id"];
        uid = (int)data["uid"];
        iid = (int)data["iid"];
        num = (int)data["num"];

        // Clearing the cache makes the next BaseItem access query the row for the new iid.
        this.baseItem = null;
    }
}

public class User_box
{

    public User_box()
    {
    }

    public User_box(JsonData json)
    {
        SetData(json);
    }

    /// <summary>
    /// Marks id as the primary key for SimpleSQL table mapping.
    /// </summary>
    [SimpleSQL.PrimaryKeyAttribute]
    public int id { get; set; }
    public int uid { get; set; }

    public int oneET { get; set; }
    public int oneFN { get; set; }

    public void SetData(JsonData json)
    {
        this.id = (int)json["id"];
        // uid is parsed from text, so the JSON may carry it as either a number or a string.
        this.uid = int.Parse(json["uid"].ToString());
        // Stores the end time relative to GameVO.TIME_SERVER_TIMESTAMP: a value of 1000 against a
        // server time of 900 stores 100.
        this.oneET = (int)(((int)json["oneET"]) - GameVO.TIME_SERVER_TIMESTAMP);
        this.oneFN = (int)json["oneFN"];
    }
}
/// <summary>
/// 用户竞技场数据
/// </summary>
public class User_competition
{
    public User_competition()
    {

    }
    /// <summary>
    /// 用户id
    /// </summary>
    public string uid { get; set; }
    /// <summary>
    /// 挑战uid以逗号隔开
    /// </summary>
    public string challenge { get; set; }
    /// <summary>
    /// 今日战斗次数
    /// </summary>
    public int count { get; set; }
    /// <summary>
    /// 分数
    /// </summary>
    public int score { get; set; }
    /// <summary>
    /// 排名
    /// </summary>
    public int rank { get; set; }

    /// <summary>
    /// 最后战斗时间戳
    /// </summary>
    public int time { get; set; }

    /// <summary>
    /// 胜利次数
    /// </summary>
    public int winCount { get; set; }
    /// <summary>
    /// 失败次数
    /// </summary>
    public int failCount { get; set; }
    /// <summary>
    /// 昨日排名
    /// </summary>
    public int lastRank { get; set; }
    /// <summary>
    /// 任务领取标记
    /// </summary>
    public string missionPrizeFlag { get; set; }
    /// <summary>
    /// 次数购买
    /// </summary>
    public int addCount { get; set; }
    /// <summary>
    /// 是否首次进入
    /// </summary>
    public int isNew { get; set; }
}

/// <summary>
/// 用户副本数据
/// </summary>
public class User_copy
{
    /// <summary>
    /// The parameterless constructor leaves every field at its default, including a null shareArr.
    /// </summary>
    public User_copy()
    {

    }
    /// <summary>
    /// ID
    /// </summary>
    public int id { get; set; }
    public int uid { get; set; }
    /// <summary>
    /// 副本ID
    /// </summary>
    public int copyID { get; set; }
    /// <summary>
    /// 副本星级
    /// </summary>
    public int starNum { get; set; }

    /// <summary>
    /// 分享数据
    /// </summary>
    private string share { get; set; }

    /// <summary>
    /// 分享记录数组
    /// </summary>
    public string[] shareArr { get; set; }

    /// <summary>
    /// 是通关
    /// </summary>
    public int isPass { get; set; }
    /// <summary>
    /// 是否可以扫荡
    /// </summary>
    public int isFirst { get; set; }

    /// <summary>
    /// Building from JSON goes through setData, so all of its keys are required here too.
    /// </summary>
    public User_copy(JsonData data)
    {
        setData(data);
    }

    public void setData(JsonData data)
    {
        id = (int)data["id"];
        uid = (int)data["uid"];
        copyID = (int)data["copyID"];
        starNum = (int)data["starNum"];
        // share is required and split on commas into shareArr: "a,b" gives two entries, and an
        // empty string gives one empty entry.
        share = (string)data["share"];
        shareArr = share.Split(',');
        isPass = (int)data["isPass"]; //0为未通关，1为通关，2我表示刚好替换关之前的数据来获取当前的关卡序减少一个请求
        isFirst = (int)data["isFirst"];
    }
}

/// <summary>
/// 用户每日任务数据
/// </summary>
public class User_daily_mission
{
    public int id { get; set; }
    public int uid { get; set; }

    public int mid { get; set; }

    public int progress { get; set; }

    public int status { get; set; }

    public User_daily_mission(JsonData d)
    {
        SetData(d);
    }

    public void SetData(JsonData d)
    {
        // All five keys are read unconditionally and must be present.
        id = (int)d["id"];
        uid = (int)d["uid"];
        mid = (int)d["mid"];
        progress = (int)d["progress"];
        status = (int)d["status"];
    }
}
public class User_equip
{
    /// <summary>
    /// Cached base_equip row, filled by BaseEquip and cleared by SetData.
    /// </summary>
    private Base_equip baseEquip;

    public User_equip(JsonData data)
    {
        SetData(data);
    }

    public int id { get; set; }
    public int uid { get; set; }

    public int e_id { get; set; }
    public int e_lv { get; set; }

    public int type { get; set; }
    public int star { get; set; }

    /// <summary>
    /// JSON text of this item's properties; PetBag.getPetData parses it and merges it for equipped
    /// items.
    /// </summary>
    public string property { get; set; }

    public Base_equip BaseEquip
    {
        get
        {
            // Unlike BaseItem, there is no zero check, so an e_id of 0 still queries base_equip.
            if (baseEquip == null)
            {
                baseEquip = Singleton.Instance.DBH.SelectFirstDB<Base_equip>("base_equip", "`id` = " + e_id, string.Empty);
            }
            return baseEquip;
        }
    }

    public void SetData(JsonData data)
    {
        this.id = (int)data["id"];
        this.uid = (int)data["uid"];
        // e_id is parsed from text, so it may arrive as a number or a string.
        this.e_id = int.Parse(data["e_id"].ToString());
        this.e_lv = (int)data["e_lv"];
        this.type = (int)data["type"];
        this.star = (int)data["star"];
        this.property = (string)data["property"];
        // Clears the cached row so that it is looked up again for the new e_id.
        this.baseEquip = null;
    }
}


/// <summary>
/// 用户扩展数据
/// </summary>
public class User_extra
{
    public User_extra()
    {

    }
    /// <summary>
    /// 用户id
    /// </summary>
    public string id { get; set; }
    /// <summary>
    /// 勇者点
    /// </summary>
    public int rp { get; set; }
    /// <summary>
    /// 选择五个名片的位置
    /// </summary>
    public string chooseFive { get; set; }

    /// <summary>
    /// 声效
    /// </summary>
    public int sound { get; set; }

    /// <summary>
    /// 场景(单人)
    /// </summary>
    public int scene { get; set; }

    /// <summary>
    /// 场景（多人）
    /// </summary>
    public int scenes { get; set; }

    /// <summary>
    /// action购买次数
    /// </summary>
    public int action_buy { get; set; }

    /// <summary>
    /// 判断是否开启其活力领取
    /// </summary>
    public int active { get; set; }
    /// <summary>
    /// 判断是否开启领取礼物
    /// </summary>
    public int giftLv { get; set; }

    /// <summary>
    /// 好友邀请数量添加属性
    /// </summary>
    public int inviteSucNum { get; set; }

    public int cardChangeNum { get; set; }

    public int cardChangeTime { get; set; }

    public int istakeriding { get; set; }
}
/// <summary>
/// 好友邀请
/// </summary>
public class User_friendNotice
{
    public User_friendNotice()
    {
    }
    /// <summary>
    /// 用户ID
    /// </summary>
    public string uid { get; set; }
    /// <summary>
    /// 邀请中是有fid和没fid的 查找搜索的时候要记住需要完全匹配才可以如" '333444555%' or fid='333444555' "
    /// </summary>
    public string fid { get; set; }


}

/// <summary>
/// 好友列表
/// </summary>
public class User_friendList
{
    public User_friendList()
    {
    }
    /// <summary>
    /// 用户ID
    /// </summary>
    public string uid { get; set; }
    /// <summary>
    /// 邀请中是有fid和没fid的 查找搜索的时候要记住需要完全匹配才可以如" '333444555%' or fid='333444555' "
    /// </summary>
    public string fid { get; set; }


}
/// <summary>
/// 好友爱心
/// </summary>
public class User_friendLove
{
    public User_friendLove()
    {
    }
    /// <summary>
    /// 用户ID
    /// </summary>
    public string uid { get; set; }

    public string fidlove { get; set; }

    public int sendlovenum { get; set; }
    public int friendtimelogin { get; set; }
}

public class User_genius
{
    public User_genius()
    {
    }

    public int id { get; set; }
    /// <summary>
    /// 用户ID
    /// </summary>
    public string uid { get; set; }
    /// <summary>
    /// 天赋ID
    /// </summary>
    
    public int gid { get; set; }

    /// <summary>
    /// 天赋等级
    /// </summary>
    public int lv { get; set; }

    /// <summary>
    /// 是否激活
    /// </summary>
    public int isUse { get; set; }
}
public class User_gift
{


    /// <summary>
    /// User_gift can only be built from JSON, and all four keys are required.
    /// </summary>
    public User_gift(JsonData data)
    {
        SetData(data);
    }

    /// <summary>
    /// Primary key for SimpleSQL mapping, as in User_box.
    /// </summary>
    [SimpleSQL.PrimaryKeyAttribute]
    public int id { get; set; }
    public int uid { get; set; }

    public int iid { get; set; }

    public int num { get; set; }

    public void SetData(JsonData data)
    {
        this.id = (int)data["id"];
        this.uid = (int)data["uid"];
        this.iid = (int)data["iid"];
        this.num = (int)data["num"];
    }
}
public class User_gold_pointing
{

    public User_gold_pointing(JsonData json)
    {
        SetData(json);
    }

    public int id { get; set; }
    public int uid { get; set; }

    public int spar { get; set; }
    public int gold { get; set; }

    public int multiple { get; set; }
    public int timeStamp { get; set; }

    public void SetData(JsonData json)
    {
        this.id = (int)json["id"];
        // uid is parsed from text as in User_box; the other five fields use int casts.
        this.uid = int.Parse(json["uid"].ToString());
        this.spar = (int)json["spar"];
        this.gold = (int)json["gold"];
        this.multiple = (int)json["multiple"];
        this.timeStamp = (int)json["timeStamp"];
    }
}
public class User_golddigging
{
    public User_golddigging()
    {
    }


    public string uid { get; set; }

    /// <summary>
    /// 图片位置
    /// </summary>
    public int pid { get; set; }
    /// <summary>
    /// 每点一下随机获得的数字
    /// </summary>
    public int dignum { get; set; }
    /// <summary>
    /// 可以点击的次数
    /// </summary>
    public int click { get; set; }
    /// <summary>
    /// 按下图片挖到金钱获取的数量
    /// </summary>
    public int goldcount { get; set; }
    /// <summary>
    /// 时间
    /// </summary>
    public int golddiggingtime { get; set; }
}
public class User_itemBuy
{

    public User_itemBuy()
    {
    }

    /// <summary>
    /// Besides the empty constructor, records can be filled directly from JSON.
    /// </summary>
    public User_itemBuy(JsonData json)
    {
        SetData(json);
    }

    [SimpleSQL.PrimaryKeyAttribute]
    public int id { get; set; }
    public int uid { get; set; }

    public int itemid { get; set; }

    public void SetData(JsonData json)
    {
        this.id = (int)json["id"];
        // uid is parsed from text, while id and itemid use int casts.
        this.uid = int.Parse(json["uid"].ToString());
        this.itemid = (int)json["itemid"];
    }
}
