/*
 * Two parts. Static parsers turn base_fight and Base_copy rows into enemy, reward and wave
 * objects. A persistent MonoBehaviour wraps AndroidSDK for init, login, purchase and exit. A
 * purchase goes through GameVO.isdk.GenOrder. GenOrderBack stores the order id and calls the
 * static Purchase, which fills a JSON from base_charge and sends it. Init passes the object name
 * "VelvaRaSDK" and the method names of the handlers below to AndroidSDK.SDK_Init.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System;
using LitJson;
/// <summary>
/// Filled by getCopyData: the wave ids and the gold values of one Base_copy row.
/// </summary>
public class FightCopyData
{
    public List<int> c_Wave;   //此副本的波数
    public int id;           //对应的副本id(隐藏标错参数)
    public float goldNum;   //副本出金(通关总奖励)
    public float GoldOut;   //每波打败怪物掉出金币
}
public class FightEnemyData
{
    public int e_Id;            //对应怪物的id
    public int e_Num = 1;        //此波次怪物的数量
    public string[] e_Position;    //出生位置
    public float e_Hp = 1f ;     //血量
    public float e_Size = 1f;    //怪物大小
    public bool e_Loop;            //是否需要循环(默认不循环)
    public bool e_Boss;            //是否是boss(默认不是)
    public List<FightRewardData> e_RewardData;  //掉落物的数据

    //获取战斗(FightCopyData)中的数据
    public static List<FightEnemyData> GetData(int id)
    {
        // Builds the filter by joining "id=" with the number, then takes the first matching row.
        Base_fight enemy = Singleton.Instance.DBH.SelectFirstDB<Base_fight>("base_fight", "id=" + id,string.Empty);
        // Removes CRLF pairs so line breaks inside the cell do not end up in the fields.
        enemy.data = enemy.data.Replace("\r\n", string.Empty);
        List<FightEnemyData> EnemyList = new List<FightEnemyData>();
		string _data = enemy.data;
        // Entries are separated by ',' and fields by '|', in the order
        // id|num|positions|rewards|hp|loop|boss. For example, "101|3|1_2|0|50|0|1" gives id 101, 3
        // enemies, positions ["1","2"], no reward, hp 50, no loop, boss.
        string[] Data = _data.Split(',');
        for (int i = 0; i < Data.Length; i++)
        {
            FightEnemyData fe = new FightEnemyData();

            // An empty entry, such as one after a trailing comma, still adds an enemy with
            // defaults: count 1, hp 1, size 1.
            if (Data[i] != string.Empty)
            {
                string[] EnemeyData = Data[i].Split('|');
                for (int j = 0; j < EnemeyData.Length; j++)
                {
                    fe.e_Id = int.Parse(EnemeyData[0]);
                    fe.e_Num = int.Parse(EnemeyData[1]);
                    fe.e_Position = EnemeyData[2].Split('_');
                    // A reward field of "0" leaves e_RewardData null.
                    if (EnemeyData[3] != "0")
                    {
                        fe.e_RewardData = GetReward(EnemeyData[3].Split('&'));
                    }
                    fe.e_Hp = float.Parse(EnemeyData[4]);
                    // Any value other than "0" counts as true, for both loop and boss.
                    fe.e_Loop = EnemeyData[5].Equals("0") ? false : true;
                    fe.e_Boss = EnemeyData[6].Equals("0") ? false : true;
                }
            }
            EnemyList.Add(fe);
        }
        return EnemyList;
    }

    //获取奖励物品的数据
    private
    static List<FightRewardData> GetReward(string[] rewardData)
    {
        // Each reward string has the form "id:name_num_pro/name_num_pro$multi$fallPro". For
        // example, "5:gold_10_0.5/gem_1_0.1$1$0.8" gives reward_Id 5, two goods,
        // reward_Multiselect 1 and reward_fallPro 0.8.
        List<FightRewardData> FRD = new List<FightRewardData>();
        for (int i = 0; i < rewardData.Length; i++)
        {
            FightRewardData frd = new FightRewardData();
            FightGoodsData fwp = new FightGoodsData();
            string[] wpData = rewardData[i].Split('$');
            for (int j = 0; j < wpData.Length; j++)
            {
                if (j == 0)
                {
                    string[] wpInfo = wpData[0].Split(':');
                    frd.reward_Id = int.Parse(wpInfo[0]);                  //每轮独立的掉落的id
                    string[] Info = wpInfo[1].Split('/');

                    for (int k = 0; k < Info.Length; k++)
                    {
                        fwp = new FightGoodsData();
                        string[] Goods = Info[k].Split('_');
                        fwp.wp_name = Goods[0];                  //掉落的物品的名称
                        fwp.wp_Num = int.Parse(Goods[1]);           //掉落的物品的数量
                        fwp.wp_pro = float.Parse(Goods[2]);         //掉落的物品的概率
                        frd.reward_Wpdata.Add(fwp);
                    }
                }
                else
                {
                    // Reads the fixed positions 1 and 2. Without '$' parts the defaults stay: 1
                    // for reward_Multiselect and 0 for reward_fallPro.
                    frd.reward_Multiselect = int.Parse(wpData[1]);  // 只能二选一
                    frd.reward_fallPro = float.Parse(wpData[2]);  //掉落的概率
                }
            }
            FRD.Add(frd);
        }
        return FRD;
    }

    //获取buffzhu的波次
    public static List<int> getCopyWave(int wave)
    {
        Base_copy Wave = Singleton.Instance.DBH.SelectFirstDB<Base_copy>("Base_copy", "id=" + wave, string.Empty);
        // The Wave column holds comma-separated ints, so "3,4,5" gives [3, 4, 5]. int.Parse throws
        // on an empty item.
        string[] c_wave = Wave.Wave.Split(',');
        List<int> c_Wave = new List<int>();
        for (int i = 0; i < c_wave.Length; i++)
        {
            c_Wave.Add(int.Parse(c_wave[i]));
        }
        return c_Wave;
    }

    //子弹的副本
    public static FightCopyData getCopyData(int id)
    {
        // Copies the row's gold values and parses Wave the same way getCopyWave does.
        FightCopyData FCD = new FightCopyData();
        Base_copy Copy = Singleton.Instance.DBH.SelectFirstDB<Base_copy>("Base_copy", "id=" + id, string.Empty);
        FCD.id = Copy.id;
        FCD.goldNum = Copy.goldNum;
        FCD.GoldOut = Copy.GoldOut;
        string[] _Wave = Copy.Wave.Split(',');
        List<int> Wave = new List<int>();
        for (int i = 0; i < _Wave.Length; i++)
        {
            Wave.Add(int.Parse(_Wave[i]));
        }
        FCD.c_Wave = Wave;

        return FCD;
    }

    /// <summary>
    /// Returns the row as read, with the id string joined into the filter.
    /// </summary>
    public static Base_copy GetBaseCopy(string id)
    {
        Base_copy Copy = Singleton.Instance.DBH.SelectFirstDB<Base_copy>("Base_copy", "id=" + id, string.Empty);
        return Copy;
     }

    public static Base_fight GetBaseFight(string id)
    {
        Base_fight Enemy = Singleton.Instance.DBH.SelectFirstDB<Base_fight>("base_fight", "id=" + id, string.Empty);
        return Enemy;
     }
}



//掉落的物品
public class FightGoodsData
{
    public string wp_name;                          //单个物品的名称
    public int wp_Num = 1;                           //掉落物品的数量
    public float wp_pro = 1f;                       //掉落的概率
}

public class FightRewardData
{
    public int reward_Id;                                         //掉落的物品的id
    public int reward_Multiselect = 1;                           //1.二选取一.0不加
    public float reward_fallPro;                                //此轮的掉落的概率
    public List<FightGoodsData> reward_Wpdata = new List<FightGoodsData>();    //掉落物品的数据
}

//主类
public class VelvaRaSDK : MonoBehaviour {

    #region IOS调用

    /// <summary>
    /// Bound with "__Internal", so these resolve against native code linked into the player, as on
    /// iOS.
    /// </summary>
    [DllImport("__Internal")]
    private static extern int SDK_Init(string gameObject,string success,string fail);

    [DllImport("__Internal")]
    private static extern void SDK_LoadProducts(string gameObject,string success,string fail);

    [DllImport("__Internal")]
    private static extern void SDK_Purchase(string productIdentifier,string extraData,string gameObject,string success,string fail,string cancel,string progress);

    //事件回调
    private System.Action<string> actionStr;

    #endregion

    #region IOS调用接口
    /// <summary>
    /// Static. Set by GenOrderBack and written into mSerialNumber and mReserved by the static
    /// Purchase. It stays null until an order succeeds.
    /// </summary>
    private static string cporderid = null;
    private static void Init(string gameObject,string success,string fail)
    {
        AndroidSDK.SDK_Init(gameObject,success,fail);

    }

    private static void Login()
    {
        AndroidSDK.SDK_Login();
    }

    private static void LoadProducts(string gameObject,string success,string fail)
    {

    }

    /// <summary>
    /// Looks up the price row by fpid. extraData must parse as a JSON object, since item fields are
    /// set on it by key. For example, price 6 goes into both mItemPrice and mItemOrigPrice.
    /// </summary>
    public static void Purchase(string productIdentifier,string extraData,string gameObject,string success,string fail,string cancel,string progress)
    {
        Base_charge jiage = Singleton.Instance.DBH.SelectFirstDB<Base_charge>("base_charge",
               "fpid=" + productIdentifier,string.Empty);
        JsonData jd = JsonMapper.ToObject(extraData);
        jd["mItemName"] = jiage.name;
        jd["mPaymentDes"] = jiage.name;
        jd["mItemPrice"] = jiage.price;
        jd["mItemOrigPrice"] = jiage.price;
        jd["mItemId"] = jiage.id.ToString();
        jd["mItemCount"] = 1;
        jd["mSerialNumber"] = cporderid;
        jd["mReserved"] = cporderid;

        AndroidSDK.SDK_Purchase(productIdentifier, jd.ToJson());

    }

    #endregion

    #region 外部唤醒方法
    static VelvaRaSDK _instance;
    /// <summary>
    /// Created lazily from the Resources prefab "VelvaRaSDK". The clone's Awake then records itself
    /// in _instance.
    /// </summary>
    public static VelvaRaSDK Instance
    {
        get
        {
            if (_instance == null)
            {
                GameObject go = Resources.Load<GameObject>("VelvaRaSDK");
                _instance = GameObject.Instantiate(go).GetComponent<VelvaRaSDK>();
            }
            return _instance;
        }
    }
    #endregion

    void Awake()
    {
        // The name must match the "VelvaRaSDK" passed to Init, because callbacks are sent to the
        // object by that name.
        gameObject.name = "VelvaRaSDK";

        // The first instance survives scene loads, and any later copy destroys itself.
        if (_instance != null && _instance != this)
        {
            GameObject.Destroy(gameObject);
        }
        else
        {
            _instance = this;
            DontDestroyOnLoad(gameObject);
        }
    
    }

    /// <summary>
    /// Shared by initSDK and login, so the latest of those calls replaces the earlier callback.
    /// </summary>
    System.Action<JsonData> callBack;

    public void initSDK(System.Action<JsonData> _callBack = null)
    {
        callBack = _callBack;
        Init("VelvaRaSDK","InitSucceed","InitFailed");//初始化 "InitSucceed"
    }

    public void login(System.Action<JsonData> _callBack = null)
    {
        // Does nothing until InitSucceed has set inited.
        if (!inited)
            return;
        callBack = _callBack;
        Login();
    
    }

    public void logout(System.Action<JsonData> _callBack = null)
    {
    
    }

    string productIdentifier;
    string extraData;
    /// <summary>
    /// Static, so once init succeeds it stays set even if an instance is replaced.
    /// </summary>
    private static bool inited = false;

    /// <summary>
    /// Stores the product and extra data for GenOrderBack, then asks for an order id first.
    /// </summary>
    public void Purchase(string productIdentifier,string extraData, System.Action<string> _acitonStr)
    {
        this.productIdentifier = productIdentifier;
        this.extraData = extraData;
        actionStr = _acitonStr;

        GameVO.isdk.GenOrder(productIdentifier, GenOrderBack);
    }

    void GenOrderBack(JsonData jd)
    {
        Debug.Log("=========GenOrderBack============" + jd.ToJson());
        // A reply without err_code counts as a created order. A reply with it ends the flow here,
        // and the stored callback is not called.
        if (jd.ContainsKey("err_code") == false)
        {
            cporderid = jd["id"].ToString();
            Debug.Log("=========GenOdrderBack==2222222==========" + cporderid);
            Purchase(productIdentifier, extraData, "VelvaRaSDK", "PurchaseSucceed", "PurchaseFailed", "PurchaseCanceled", "PurchaseProgressing");
        }
    }

    public void Exit()
    {
        DestroySDK();
    }

    //--------------------------on BackMethod
    void InitSucceed(string msg)
    {
        Debug.Log("InitSucceed:" + msg);
        JsonData result = null;
        result = AndroidSDK.InitSucceed(msg);
        // A flag of 0 means success. Any other flag shows the desc text as a tip, and the callback
        // is not called.
        if ((int)result["flag"] == 0)
        {
            inited = true;
            if (callBack != null)
            {
                callBack(result);
            }
        }
        else
        {
            TipPanel.showTip((string)result["desc"], null, true);
         }

    }
    void InitFailed(string msg)
    {

        Debug.Log("InitFailed:" + msg);
        TipPanel.showTip(msg, null, true);
    }
    void LoginSucceed(string msg)
    {
        Debug.Log("===============LoginSucceed===============" + msg);
        JsonData result = null;
        result = AndroidSDK.LoginSucceed(msg);

        // A null result from AndroidSDK is ignored, and no callback runs.
        if (result == null)
        {
            return;
        }

        if ((int)result["flag"] == 0)
        {
            if (callBack != null)
            {
                callBack(result);
            }
        }
    }
    void LoginFailed(string msg)
    {
        Debug.Log("LoginFailed:" + msg);
        TipPanel.showTip(msg, null, true);
    }
    void PurchaseSucceed(string msg)
    {
        Debug.Log("PurchaseSucceed:" + msg);
        SocketController.hideLoading();
        // The loading indicator is hidden first, even when there is no callback to run.
        if (actionStr == null)
        {
            return;
        }
        JsonData js = AndroidSDK.PurchaseSucceed(msg);
        Debug.Log(msg);
        // An error reply such as {"err":"..."} stops here, so the callback only sees successful
        // purchases.
        if (js.ContainsKey("err"))  //circumstance1:js = {"err":"错误"}
        {
            return;
        }
        // Passes the raw message, not the parsed JSON.
        actionStr(msg);
    }
    void PurchaseFailed(string msg)
    {
        Debug.Log("PurchaseFailed:" + msg);
        SocketController.hideLoading();
        // Shows a tip only when there is message text.
        if (msg!=null&&msg!=string.Empty)
        {
            TipPanel.showTip(msg, null, true); 
        }
    }
    void PurchaseCanceled(string msg)
    {
        SocketController.hideLoading();
        Debug.Log("PurchaseCanceled:" + msg);
    }
    void PurchaseProgressing(string msg)
    {
        Debug.Log("PurchaseProgressing:" + msg);
    }

    public void LogoutSucceed(string msg)
    {
        Debug.Log("LogoutSucceed:" + msg);
        // Destroys the named objects, each only if GameObject.Find returns it (Find only sees
        // active objects), then loads the "CoverRe" scene asynchronously.
        GameObject obj = GameObject.Find("edge");
        if (obj)
        {
            GameObject.Destroy(obj);
        }
        obj = GameObject.Find("Ads_Google");
        if (obj)
        {
            GameObject.Destroy(obj);
        }
        obj = GameObject.Find("ShareSDK");
        if (obj)
        {
            GameObject.Destroy(obj);
        }
        obj = GameObject.Find("Global");
        if (obj)
        {
            GameObject.Destroy(obj);
        }
        obj = GameObject.Find("GloableSoundBG(Clone)");
        if (obj)
        {
            GameObject.Destroy(obj);
        }
        obj = GameObject.Find("TimerGlobal(Clone)");
        if (obj)
        {
            GameObject.Destroy(obj);
        }
        Application.LoadLevelAsync("CoverRe");
    }
    void LogoutFailed(string msg)
    {
        Debug.Log("LogoutFailed:" + msg);
    }
    void ExitSuccessed(string msg) 
    {
      // A result of 0 shuts down the SDK and quits the application. Results 1 and 2 do nothing.
      JsonData jd= JsonMapper.ToObject(msg);
      int result =  (int)jd["result"];
      switch (result)
      {
          case 0:
              DestroySDK();
              Application.Quit();

              break;
          case 1:
              break;

          case 2:
              break;
      }
    }

    public void DestroySDK()
    {
        AndroidSDK.DestroySDK();
    }


    void OtherCallBack(string msg)
    {
        Debug.Log("OtherCallBack:" + msg);
    }

    /// <summary>
    /// Its name matches a callback method name, so a message can hide the loading indicator; the
    /// message text itself is not used.
    /// </summary>
    void hideLoading(string msg)
    {
        SocketController.hideLoading();
    }
}
