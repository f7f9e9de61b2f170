// A small replacement of Unity Ads' UnityEngine.Advertisements (not the real library), a plain stand-in of
// the video-ad service: only the members the game's scripts call. There is no video to load or show, so a
// placement is ready at once and Show plays nothing: the ad ends at once and reports Finished through the
// caller's resultCallback. An ad is not a purchase: the reward the game asks its server for is the server's
// to grant (ADS.subNum).
using System;

namespace UnityEngine.Advertisements
{
	public enum ShowResult { Failed, Skipped, Finished }

	public class ShowOptions
	{
		public Action<ShowResult> resultCallback { get; set; }
	}

	public static class Advertisement
	{
		public static bool IsReady(string placementId)
		{
			return !string.IsNullOrEmpty(placementId);
		}

		public static void Show(string placementId, ShowOptions showOptions)
		{
			ShowResult result = IsReady(placementId) ? ShowResult.Finished : ShowResult.Failed;
			Debug.Log("Advertisement.Show " + placementId + ": " + result);
			if (showOptions != null && showOptions.resultCallback != null)
				showOptions.resultCallback(result);
		}
	}
}
