/*
 * Holds ladder data: player entries, loss reports, exchange goods, and the user's ladder state
 * built from server JSON. User_ladder takes its values from the JSON it is constructed with, and
 * SetData can refill the same object later.
 */
using System.Collections.Generic;
using UnityEngine;
using LitJson;


public class LadderPlayer
{
    public string name;
    public int lv;
    public int rank;
    public int fight;
}

public class LadderLoser
{
    public string name;
    public string fight;
    public string oldRank;
    public string curRank;
}

public class LadderGoods
{
    public string award;
    public string price;
}

public class User_ladder
{
    //当前排名
    public int rank;
    //系统赠送时间
    public int moneyTime;
    //当前竞技币
    public int curMoney;
    //挑战次数
    public int count;
    //竞技场对手
    public List<LadderPlayer> rivalPlayers;
    //光荣榜
    public List<LadderPlayer> rankPlayers;
    //使用物品兑换时间
    public int shopTime;
    //兑奖物品列表
    public List<LadderGoods> exchangeGoods;
    //兑换刷新价格
    public string refreshPrice;
    //竞技场战报
    public List<LadderLoser> loseInfos;

    public User_ladder(JsonData data)
    {
        this.SetData(data);
    }

    public void SetData(JsonData data)
    {
        this.rank = (int)data["rank"];
        // Only rank and moneyTime are read here, and moneyTime is kept relative to
        // GameVO.TIME_SERVER_TIMESTAMP. For example, a moneyTime of 1000 with a timestamp of 900
        // stores 100. The other fields keep their defaults.
        this.moneyTime = (int)((int)data["moneyTime"] - GameVO.TIME_SERVER_TIMESTAMP);
    }
}
