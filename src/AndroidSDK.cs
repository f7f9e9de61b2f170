using UnityEngine;
using System;
using System.Collections;
using LitJson;

/// <summary>
/// The game's bridge to the channel's native SDK (used by VelvaRaSDK and Global).
/// Plain stand-in: no native SDK exists here. The native side answers as the SDK does, by a
/// message to the object named in SDK_Init, delivered on a later frame: init succeeds, sign-in
/// answers with a local account kept in PlayerPrefs, and a purchase always answers unpaid.
/// </summary>
public static class AndroidSDK
{
    //回调对象名(SDK_Init 传入)
    static string objName;

    public static void SDK_Init(string goName, string successMethod, string failMethod)
    {
        objName = goName;
        JsonData msg = new JsonData();
        msg["flag"] = 0;
        msg["desc"] = "init ok";
        Send(successMethod, msg.ToJson());
    }

    /// <summary>
    /// Signs in with the local account: its uid is made once and kept, and each sign-in gets a
    /// new session key.
    /// </summary>
    public static void SDK_Login()
    {
        string uid = PlayerPrefs.GetString("AndroidSDK.uid", string.Empty);
        if (uid == string.Empty)
        {
            uid = "local" + Guid.NewGuid().ToString("N").Substring(0, 12);
            PlayerPrefs.SetString("AndroidSDK.uid", uid);
        }
        JsonData msg = new JsonData();
        msg["flag"] = 0;
        msg["uid"] = uid;
        msg["sessionkey"] = Guid.NewGuid().ToString("N");
        Send("LoginSucceed", msg.ToJson());
    }

    /// <summary>
    /// No payment service: the purchase is never paid and is answered as failed.
    /// </summary>
    public static void SDK_Purchase(string productId, string json)
    {
        Debug.Log("AndroidSDK.SDK_Purchase " + productId + " " + json);
        Send("PurchaseFailed", "No payment service: " + productId + " was not paid.");
    }

    public static JsonData InitSucceed(string msg)
    {
        JsonData jd = Parse(msg);
        if (jd == null || !jd.ContainsKey("flag"))
        {
            jd = new JsonData();
            jd["flag"] = 1;
            jd["desc"] = msg ?? string.Empty;
        }
        return jd;
    }

    /// <summary>
    /// null when the message is not an account result.
    /// </summary>
    public static JsonData LoginSucceed(string msg)
    {
        JsonData jd = Parse(msg);
        if (jd == null || !jd.ContainsKey("flag"))
            return null;
        return jd;
    }

    /// <summary>
    /// A result without flag 0 comes back as {"err": text}.
    /// </summary>
    public static JsonData PurchaseSucceed(string msg)
    {
        JsonData jd = Parse(msg);
        if (jd != null && jd.ContainsKey("flag") && jd["flag"].IsInt && (int)jd["flag"] == 0)
            return jd;
        JsonData err = new JsonData();
        err["err"] = msg ?? string.Empty;
        return err;
    }

    /// <summary>
    /// The native SDK has no exit view: false, the game shows its own.
    /// </summary>
    public static bool ShowExitView()
    {
        return false;
    }

    public static void DestroySDK()
    {
        objName = null;
    }

    static JsonData Parse(string msg)
    {
        try
        {
            JsonData jd = JsonMapper.ToObject(msg);
            return jd.IsObject ? jd : null;
        }
        catch (Exception)
        {
            return null;
        }
    }

    //同 UnitySendMessage: 下一帧送到对象上
    static void Send(string method, string msg)
    {
        GameObject go = objName == null ? null : GameObject.Find(objName);
        MonoBehaviour mb = go == null ? null : go.GetComponent<MonoBehaviour>();
        if (mb == null)
        {
            Debug.Log("AndroidSDK: no object " + objName + " for " + method);
            return;
        }
        mb.StartCoroutine(Deliver(go, method, msg));
    }

    static IEnumerator Deliver(GameObject go, string method, string msg)
    {
        yield return null;
        if (go != null)
            go.SendMessage(method, msg);
    }
}
