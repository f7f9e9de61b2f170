/*
 * Sets up sharing through ShareSDK and sends share content. Start keeps this object and edge alive
 * across scene loads and stores the ShareSDK component in the static ssdk. TryShareMessage depends
 * on ssdk, so Start must have run first. TryShareMessage remembers the calling SharePanel, builds
 * the content table, and either opens the share view (Facebook) or shares directly.
 * ShareResultHandler passes each result back to that panel.
 */
using UnityEngine;
using System.Collections;
using cn.sharesdk.unity3d;
using LitJson;
using UI.PanelMain;

public class InitShareSDK : MonoBehaviour
{
    public GameObject edge;
    public static ShareSDK ssdk;

    public static SharePanel sharePanel;
 
	// Use this for initialization
	void Start ()
	{
        DontDestroyOnLoad(edge);
	    DontDestroyOnLoad(gameObject);
        Hashtable wechatFrdnew = new Hashtable();
        wechatFrdnew.Add("app_id", "YOUR_WECHAT_APP_ID");

        Hashtable facebook = new Hashtable();
        facebook.Add("ConsumerKey", "YOUR_FACEBOOK_CONSUMER_KEY");
		facebook.Add("ConsumerSecret", "YOUR_FACEBOOK_CONSUMER_SECRET");

        Hashtable qq = new Hashtable();
        qq.Add("consumer_key", "YOUR_CONSUMER_KEY");
        qq.Add("consumer_secret", "YOUR_CONSUMER_SECRET");
        qq.Add("redirect_uri", "http://game.example");
		ssdk = gameObject.GetComponent<ShareSDK>();
		// Every share result is routed to ShareResultHandler.
		ssdk.shareHandler = ShareResultHandler;
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public static void TryShareMessage(PlatformType type, string text, string title, SharePanel sharePanel,int copyID, string url = "")
    {
        
        // Only WeChat Moments checks that the client app is installed. A missing client shows a
        // tip and stops the share.
        if (type == PlatformType.WeChatMoments)
        {
            if (!ssdk.IsClientValid(type))
            {
                TipPanel.showTip("Please check whether the installation of the client");
                return;
            }
        }

		// Stored statically so ShareResultHandler can report to the panel that started the latest
		// share.
		InitShareSDK.sharePanel = sharePanel;
		string tempStr = string.Empty;
		// copyID -1 selects 0.jpg. Any other id picks "<copyID>.jpg", e.g. 3 gives 3.jpg.
		if(copyID != -1)
		{
			tempStr = copyID+ ".jpg";
		}
		else{
			tempStr = "0.jpg";
		}
		#region allPlat
		Hashtable content = new Hashtable();
		// Moments get only the text. Other platforms append url, or the default link when url is
		// empty. A null text becomes a single space with no link.
		if (type == PlatformType.WeChatMoments)
		{
			content["content"] = text ==null? " ":text;
		}
		else
		{
			content["content"] = text == null ? " " : text + (url.Equals(string.Empty)?"http://game.example":url);
		}
        // The image path combines GameVO.shareChannel with the chosen file name.
        content["image"] = "http://203.0.113.10/defend/share/" + GameVO.shareChannel + "/" + tempStr;
		content["title"] = title;
		content["description"] = string.Empty;
		content["url"] = url.Equals(string.Empty)?"http://game.example" : url;
		content["type"] = "2";
		content["siteUrl"] = url.Equals(string.Empty) ? "http://game.example" : url;
		content["shareTheme"] = "classic";
		content["site"] = "ShareSDK";
		content["musicUrl"] = string.Empty;
		#endregion

		// Facebook opens the interactive share view, while other platforms share the content
		// directly.
		if (type == PlatformType.Facebook)
		{
			ssdk.ShowShareView(type, content);
		}
		else
		{
			
			ssdk.ShareContent(type, content);
		}

	}

	private void ShareResultHandler(int reqID, ResponseState state,PlatformType type,Hashtable result)
	{
		Debug.Log("ALL result:  "+ MiniJSON.jsonEncode(result));
		// Reports to whichever panel the most recent TryShareMessage stored.
		sharePanel.ShareResultHandler(state, type, result, result, true);
	}
}
