/*
 * Fetches a URL with WWW in a coroutine hosted by SoundManage.single and waits up to OutTime
 * seconds. When the wait ends it calls OnCallOver with the response text, or with an empty string
 * on a timeout or error. Count tracks how many requests are in flight.
 */
using UnityEngine;
using System.Collections;
using System;

public class Responder : MonoBehaviour
{

    /// <summary>
    /// 被连接到网络上.
    /// </summary>
    [HideInInspector]
    public bool IsConnect = false;

    /// <summary>
    /// 无响应时间. 单位(秒)
    /// </summary>
    public static int OutTime = 20;

    /// <summary>
    /// 当通讯结束时调用.
    /// </summary>
    public Action<string> OnCallOver;

    /// <summary>
    /// Raised when a request starts and lowered when it finishes, so it counts requests still
    /// waiting.
    /// </summary>
    public static int Count = 0;

    public static int tsig = 0;

    bool isReceived = false;

    /// <summary>
    /// 是否显示参数信息. 默认显示
    /// </summary>
    protected bool IsShowArguments = true;

    string ServerUrl = string.Empty;

    //是否使用压缩通讯
    private bool iscompression = true;


    /// <summary>
    /// 建立服务器连接
    /// </summary>
    public void CallServer(string url, Action<string> _OnCallOver)
    {
        OnCallOver = _OnCallOver;
        // The coroutine runs on SoundManage.single, which must exist; destroying this component
        // does not stop it.
        SoundManage.single.StartCoroutine(CallServer2(url));
    }

    public IEnumerator CallServer2(string url)
    {
        WWW www = new WWW(url);

        Responder.Count++;
        float SendTime = Time.time;
        // Starts true and is set false by the timeout check or an error, which picks the callback
        // below.
        isReceived = true;
        while (!www.isDone)
        {
            // Checked once per frame: a request sent at 5.0 s with OutTime 20 is abandoned at 25.0
            // s.
            if (Time.time >= SendTime + OutTime)
            {
                isReceived = false;
                break;
            }
            yield return null;
        }

        Debuger.Log("OK");

        if (www.isDone)
        {
            try
            {

            }
            catch (Exception e)
            {
                Debuger.Log("[WWW Error]: " + e.Message + "! [MSG]: ");
                isReceived = false;
            }
        }

        //超时
        if (www.error != null || !www.isDone)
        {
            isReceived = false;
        }


        Debug.Log("-- WWW : " + www.text);
        // In either branch OnCallOver is called exactly once, with an empty string standing for
        // failure.
        if (isReceived)
        {
            HandleData(www.text);
        }
        else
        {
            // Virtual so subclasses can handle failure differently.
            CallOver();
        }
        Responder.Count--;
        www = null;
    }

    public void HandleData(string resultStr)
    {
        if (OnCallOver != null)
            OnCallOver(resultStr);
    }

    protected virtual void CallOver()
    {
        if (OnCallOver != null)
            OnCallOver(string.Empty);
    }

    public virtual void Close()
    {
        // Removes only this component, not its GameObject.
        Destroy(this);
    }
}
