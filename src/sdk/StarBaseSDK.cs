/*
 * HTTP GET client for account and order calls to the login server. Login, Register, AddEmail,
 * Verify and GenOrder each store a callback and apiName, build a query URL and pass it to
 * Responder.CallServer with wwwwCallBack. wwwwCallBack parses the reply and adds localized error
 * text. On an empty or unparsable reply it repeats the named call up to three times, then hands
 * the result to the stored callback. apiName, callBack and the credentials are shared fields, so
 * one request is tracked at a time. Register1 is a blocking variant built on SendRequest with the
 * same retry limit.
 */
using System;
using System.Collections;
using UnityEngine;
using System.Collections.Generic;
using LitJson;

namespace sdk
{
    class StarBaseSDK : MonoBehaviour, ISDK
	{

		private Responder rep = new Responder();

		protected string host = "http://203.0.113.10/auth/amfphp/Services/Server.php";
		protected string ip = "http://203.0.113.10/";
		/// <summary>
		/// Retry counter shared by wwwwCallBack and Register1. It returns to 0 once a result is
		/// handed on.
		/// </summary>
		private int tryingTimes=0;
		private Action<JsonData> onLoginF;
		private string userNameStr;
		private string passwordStr;
		private string emailStr;
		private bool needInit;
		private GameObject obj;
		GameObject curUI;
		/// <summary>
		/// Name of the request in flight, used by wwwwCallBack to pick which call to repeat.
		/// </summary>
		private string apiName = string.Empty;
		Action<JsonData> callBack;
		
		virtual public string getChannelID()
		{
			return "1";
		}

		virtual public void Init()
		{
			// host is rebuilt from ip here, so a host set by a subclass before calling base.Init
			// is replaced.
			host = ip + "auth/amfphp/Services/Server.php";
			VelvaRaSDK.Instance.login(onLogin);
		}

		/// <summary>
		/// Maps codes 1001 to 1015 to localized messages stored under err, e.g. 1003 gives
		/// StarSDK.13. Data with no code, or an unlisted code, passes through unchanged.
		/// </summary>
		JsonData ErrorMessageHandler(JsonData data)
		{
			if (!(((IDictionary)data).Contains("code")))
			{
				return data;
			}
			string code = data["code"].ToString();
			string newErrorStr = null;
		
			if (code == "1001"){
				newErrorStr = Language.Get("StarSDK.11");
			}else if (code == "1002"){
				newErrorStr = Language.Get("StarSDK.12");
			}else if (code== "1003"){
				newErrorStr = Language.Get("StarSDK.13");
			}else if (code == "1004"){
				newErrorStr = Language.Get("StarSDK.14");
			}else if (code == "1005"){
				newErrorStr = Language.Get("StarSDK.15");
			}else if (code == "1006"){
				newErrorStr = Language.Get("StarSDK.16");
			}else if (code == "1007"){
				newErrorStr = Language.Get("StarSDK.17");
			}else if (code == "1008"){
				newErrorStr = Language.Get("StarSDK.18");
			}else if (code == "1009"){
				newErrorStr = Language.Get("StarSDK.19");
			}else if (code == "1010"){
				newErrorStr = Language.Get("StarSDK.10");
			}else if (code == "1011"){
				newErrorStr = Language.Get("StarSDK.21");
			}else if (code == "1012"){
				newErrorStr = Language.Get("StarSDK.22");
			}else if (code == "1013"){
				newErrorStr = Language.Get("StarSDK.23");
			}else if (code == "1014"){
				newErrorStr = Language.Get("StarSDK.24");
			}else if (code == "1015"){
				newErrorStr = Language.Get("StarSDK.25");
			}

			if (newErrorStr != null)
			{
				data["err"] = newErrorStr;
			}
			return data;
		}

		public void onLogin(JsonData data)
		{
			// An err entry shows a tip and returns before the credentials are saved or onLoginF is
			// called.
			if (((IDictionary)data).Contains("err"))
			{
				TipPanel.showTip(data["err"].ToString());
				return;
			}



			// Saves the username and password from the most recent Login, Register or AddEmail
			// call.
			PlayerPrefs.SetString("userNameLogin", userNameStr);
			PlayerPrefs.SetString("passwordLogin", passwordStr);
			Debuger.Log("userNameLogin:" + userNameStr);

			if (((IDictionary)data).Contains("needInit"))
			{
				needInit = true;
			}
			if (onLoginF != null)
			{
				onLoginF(data);
			}
		}

		public  void addOnLogin(Action<JsonData> _callback)
		{
			// Only one login listener is kept, and a later call replaces it.
			onLoginF = _callback;
		}
		public void setShow(bool bl)
		{
			if (this.curUI != null)
			{
				this.curUI.SetActive(bl);
			}
		}

		public void Verify(Action<JsonData> _callBack)
		{
			callBack = _callBack;
			apiName = "Verify";
			string httpUrl = ip + "defend/auth/amfphp/Services/Server.php";


			string channelid = getChannelID();
			// openid and sessionkey come from UserVO. The logged URL leaves them out.
			string url = httpUrl + "?api=SDK.login&channelid=" + channelid + "&openid=" + UserVO.openid + "&sessionkey=" + UserVO.sessionkey;

			Debug.Log("url:" + httpUrl + "?api=SDK.login&channelid=" + channelid);
			rep.CallServer(url, wwwwCallBack);
		}
		public void GenOrder(string fpid, Action<JsonData> _callBack)
		{
			callBack = _callBack;
			apiName = "GenOrder";

			string httpUrl = ip + "defend/auth/amfphp/Services/Server.php";

			string url = httpUrl + "?api=Charge.genOrder&sessionkey=" + UserVO.sessionkey + "&fpid=" + fpid + "&uid=" + UserVO.uid;
			Debug.Log("url:" + httpUrl + "?api=Charge.genOrder&fpid=" + fpid + "&uid=" + UserVO.uid);
			rep.CallServer(url, wwwwCallBack);
		}
		public void ResetPass()
		{
			Application.OpenURL(ip + "auth/client/getPass/ResetPass.php?username=" + userNameStr);
		}
		public JsonData Login(string userName, string pass, Action<JsonData> _callBack = null)
		{
			userNameStr = userName;
			passwordStr = pass;
			callBack = _callBack;
			apiName = "Login";
			string url = host + "?api=User.login&username=" + userName + "&password=" + pass;
			Debug.Log("Login:" + host + "?api=User.login&username=" + userName);
			SocketController.showLoading();
			rep.CallServer(url, wwwwCallBack);
			// The return value is null. The server reply arrives later through wwwwCallBack and is
			// passed to _callBack.
			return null;
		}
		public JsonData Register(string userName, string pass, string email, Action<JsonData> _callBack = null)
		{

			userNameStr = userName;
			passwordStr = pass;
			emailStr = email;
			callBack = _callBack;
			apiName = "Register";

			string url = host + "?api=User.register&username=" + userName + "&password=" + pass + "&email=" + email;
			SocketController.showLoading();
			rep.CallServer(url, wwwwCallBack);
			return null;
		}
		public JsonData AddEmail(string userName, string pass, string email, Action<JsonData> _callBack = null)
		{

			userNameStr = userName;
			passwordStr = pass;
			emailStr = email;
			callBack = _callBack;
			apiName = "AddEmail";
			string url = host + "?api=User.boundEmail&username=" + userName + "&password=" + pass + "&email=" + email;
			SocketController.showLoading();
			rep.CallServer(url, wwwwCallBack);
			return null;
		}

		public void wwwwCallBack(string re)
		{
			bool needTry = false;
			SocketController.hideLoading();
			// An empty reply is replaced by the localized StarSDK.1 text and marked for retry.
			// That text is parsed as JSON next, so it must hold valid JSON.
			if (re == null || re == string.Empty)
			{
				re = Language.Get("StarSDK.1");
				needTry = true;
			}
			JsonData ret;
			try
			{
		      
				ret = JsonMapper.ToObject(re);
				ret = ErrorMessageHandler(ret);
			}
			catch (Exception e)
			{
			   
				re = Language.Get("StarSDK.2");
				// The localized StarSDK.2 fallback is parsed as JSON too. If it is not valid JSON,
				// the exception leaves this method.
				ret = JsonMapper.ToObject(re);
				needTry = true;
			}
			// tryingTimes goes 0→1→2→3 over three retries. A fourth failure skips this branch, and
			// the fallback object is handed to the callback.
			if (needTry && tryingTimes < 3)
			{
				tryingTimes++;
				Debug.Log("ISDK.Register retry:" + tryingTimes);

				if (apiName == "Login")
				{
					Login(userNameStr, passwordStr, callBack);
				}
				else if (apiName == "Register")
				{
					Register(userNameStr, passwordStr, emailStr, callBack);
				}
				else if (apiName == "AddEmail")
				{
					AddEmail(userNameStr, passwordStr, emailStr, callBack);
				}
				else if (apiName == "Verify")
				{
					Verify(callBack);
				}
				return;
			}

			// Reset so the next request gets three fresh retries.
			tryingTimes = 0;

			if (callBack != null)
			{
				callBack(ret);
			}
		}


		/// <summary>
		/// Blocks on SendRequest and retries by recursion, following the same three-attempt rule as
		/// wwwwCallBack.
		/// </summary>
		public JsonData Register1()
		{
			string baseUrl = host + "?api=User.register1";
		
			string re = SendRequest(baseUrl, System.Text.Encoding.GetEncoding("utf-8"));
			Debuger.Log("url" + baseUrl);
			bool needTry = false;
			if (re == null || re == string.Empty)
			{
				re = Language.Get("StarSDK.3");
				needTry = true;
			}
			JsonData ret;
			try
			{
				ret = JsonMapper.ToObject(re);
			}
			catch (Exception e)
			{
				re = Language.Get("StarSDK.4");
				ret = JsonMapper.ToObject(re);
				needTry = true;
			}
			if (needTry && tryingTimes < 3)
			{
				tryingTimes++;
				Debug.Log("ISDK.Register1 retry:" + tryingTimes);
				return Register1();
			}

			tryingTimes = 0;
			Debug.Log("ISDK.Register1 return:" + re);
			return ret;
		}
		public JsonData editProfile(string newpassword, string emailnew)
		{
			Application.OpenURL(ip + "auth/client/getPass/Profile.php?username=" + userNameStr + "&oldpassword=" + passwordStr);
			return null;
		}
		/// <summary>
		/// Synchronous GET with a 10-second timeout. Any exception returns an empty string, which
		/// Register1 treats as no reply and retries.
		/// </summary>
		public string SendRequest(string url, System.Text.Encoding encoding)
		{
			try
			{
				Debuger.Log(1111);
				SocketController.showLoading();
				Debuger.Log(2222);
				System.Net.HttpWebRequest request = (System.Net.HttpWebRequest)System.Net.WebRequest.Create(url);
				Debuger.Log(3333);
				request.Method = "GET";
				request.Timeout = 10000;
				System.Net.HttpWebResponse response = (System.Net.HttpWebResponse)request.GetResponse();
				System.IO.StreamReader sr = new System.IO.StreamReader(response.GetResponseStream(), encoding);
				SocketController.hideLoading();
				return sr.ReadToEnd();
			}
			catch (Exception e)
			{
				SocketController.hideLoading();
				Debuger.Log("SendRequest time out");
				return string.Empty;
			}

		}

		public void cleanObj()
		{
			this.obj = null;
			curUI = null;
		}

	}
}
