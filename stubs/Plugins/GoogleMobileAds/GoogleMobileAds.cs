// A small replacement of the part of the Google Mobile Ads Unity plug-in that src/GoogleMobileAds/ lacks (not
// the real library), a plain stand-in of the ad service: only the members the game's scripts call. No ad
// network is reachable here, so a load request stays unanswered: no ad loads, IsLoaded stays false, Show
// shows nothing and no event is raised. (A load failure is not reported: AdsGoogle turns it into OnEvent,
// and the game's ad buttons answer that by reporting an unwatched view and loading again at once.)
using System;
using System.Collections.Generic;

namespace GoogleMobileAds.Api
{
	public class AdSize
	{
		public static readonly AdSize Banner = new AdSize(320, 50);

		readonly int width, height;

		AdSize(int width, int height)
		{
			this.width = width;
			this.height = height;
		}
	}

	public class AdRequest
	{
		public const string TestDeviceSimulator = "SIMULATOR";

		readonly List<string> testDevices = new List<string>();
		readonly HashSet<string> keywords = new HashSet<string>();
		readonly Dictionary<string, string> extras = new Dictionary<string, string>();
		Gender gender;
		DateTime? birthday;
		bool? childDirected;

		public class Builder
		{
			readonly AdRequest request = new AdRequest();

			public Builder AddTestDevice(string deviceId) { request.testDevices.Add(deviceId); return this; }
			public Builder AddKeyword(string keyword) { request.keywords.Add(keyword); return this; }
			public Builder SetGender(Gender gender) { request.gender = gender; return this; }
			public Builder SetBirthday(DateTime birthday) { request.birthday = birthday; return this; }
			public Builder TagForChildDirectedTreatment(bool tag) { request.childDirected = tag; return this; }
			public Builder AddExtra(string key, string value) { request.extras[key] = value; return this; }
			public AdRequest Build() { return request; }
		}
	}

	public class BannerView
	{
		public event EventHandler<EventArgs> AdLoaded, AdOpened, AdClosing, AdClosed, AdLeftApplication;
		public event EventHandler<AdFailedToLoadEventArgs> AdFailedToLoad;

		public BannerView(string adUnitId, AdSize adSize, AdPosition position) { }

		// The request waits for an ad network that never answers; there is no banner to show or hide.
		public void LoadAd(AdRequest request) { }
		public void Show() { }
		public void Hide() { }
	}

	public class InterstitialAd
	{
		public event EventHandler<EventArgs> AdLoaded, AdOpened, AdClosing, AdClosed, AdLeftApplication;
		public event EventHandler<AdFailedToLoadEventArgs> AdFailedToLoad;

		public InterstitialAd(string adUnitId) { }

		// As BannerView.LoadAd: nothing ever loads, so nothing is shown.
		public void LoadAd(AdRequest request) { }
		public bool IsLoaded() { return false; }
		public void Show() { }
		public void Destroy() { }
	}
}
