// A small replacement of the ShareSDK Unity plug-in (not the real library), a plain stand-in of the share
// service: only the members the game's scripts call. No share client or share service exists here, so
// nothing is shown or sent: IsClientValid answers false, and ShowShareView/ShareContent report Fail (with
// "msg") to shareHandler on the next frame, as the native side answers. A share never reports Success, so no
// share reward is claimed for a share that did not happen. MiniJSON.jsonEncode hands the value to LitJson.
using System.Collections;
using LitJson;
using UnityEngine;

namespace cn.sharesdk.unity3d
{
	public enum PlatformType { Facebook, Twitter, WeChatMoments }

	public enum ResponseState { Success, Fail, Cancel }

	public delegate void ResultHandler(int reqID, ResponseState state, PlatformType type, Hashtable result);

	public class ShareSDK : MonoBehaviour
	{
		public ResultHandler shareHandler;
		int reqID;

		// Whether the platform's app is installed: none is.
		public bool IsClientValid(PlatformType type)
		{
			return false;
		}

		public void ShowShareView(PlatformType type, Hashtable content)
		{
			Share(type, content);
		}

		public void ShareContent(PlatformType type, Hashtable content)
		{
			Share(type, content);
		}

		void Share(PlatformType type, Hashtable content)
		{
			reqID++;
			Debug.Log("ShareSDK " + type + ": " + MiniJSON.jsonEncode(content));
			Hashtable result = new Hashtable();
			result["msg"] = "No share service: nothing was shared to " + type + ".";
			StartCoroutine(Report(reqID, type, result));
		}

		IEnumerator Report(int id, PlatformType type, Hashtable result)
		{
			yield return null;
			if (shareHandler != null)
				shareHandler(id, ResponseState.Fail, type, result);
		}
	}

	public class MiniJSON
	{
		public static string jsonEncode(object json)
		{
			return json == null ? "null" : JsonMapper.ToJson(json);
		}
	}
}
