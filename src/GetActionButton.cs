/*
 * Drives a button that plays a rewarded video for action points. A once-per-second timer reads the
 * first ad-queue entry, writes its countdown into the cell's label and decides whether an ad may
 * be watched, and Update copies that onto the button. A click first calls the server, then shows a
 * Unity ad or, failing that, a Google interstitial. Each outcome is reported through Refresh, and
 * the server reply shows the prize. Until StartInit runs, neither the timer nor Update touches the
 * button.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using LitJson;
using UnityEngine.Advertisements;

[RequireComponent(typeof (Button))]
public class GetActionButton : MonoBehaviour
{
	public string zoneID = "actionVideo"; //影片zoneID
	private bool interactable;
	private Button _button;
	private ActionCell cell;
	private bool isOK;
	private bool isCallBackIng;
	/// <summary>
	/// Seconds left to wait for an ad to load after a click found none ready; set to
	/// toWatchTimeTotal, so at most 8 ticks.
	/// </summary>
	private Int32 toWatchTime;
	private Int32 toWatchTimeTotal = 8;

	void Awake()
	{
		AdsGoogle.OnEvent += googleAdsCB1;
		AdsGoogle.single.LoadInterstitial ();
	}

	void Start ()
	{
	}

	public void StartInit (ActionCell _cell)
	{
		cell = _cell;
		_button = GetComponent<Button>();
		_button.interactable = false;
		// Lets Update start driving the button; before StartInit, _button is unset.
		interactable = true;
		TimerGlobal.single.onTimerSecond += onTimerAction;
		// Runs once now so the label and readiness are set without waiting a second.
		onTimerAction ();
	}

	private void Refresh (Boolean isComplete)
	{
		NoTouch.Hide ();
		toWatchTime = 0;
		JsonData sendData = new JsonData ();
		sendData ["id"] = cell.baseCostGet.id;
		sendData ["type"] = 1;
		sendData ["isComplete"] = isComplete == true ? 1 : 0;
		// Keeps setTimerIsOK returning false until onItemBuy answers.
		isCallBackIng = true;
		SocketController.api ("ADS.subNum", sendData, onItemBuy, true); 
	}

	private void onItemBuy (JsonData obj)
	{
		isCallBackIng = false;
		if (obj != null && (int)obj ["ok"] == 1) {
			int isComplete = (int)obj ["isComplete"];
			string subtitle = string.Empty;
			// A subtitle is added only when the server marks the reward as not complete.
			if (isComplete == 0) {
				subtitle = Language.Get ("GetCoinsButton.1");
			}
			SoundManage.single.PlaySoundEF (SoundManage.NAME_EF_GETITEM);
			PanelGetPrize.ShowGetPrize (Language.Get ("GetActionButton.1"), "icon/cost/action1", (int)obj ["num"], subtitle);
		}
	}

	private void onTimerAction (UnityEngine.Object obj = null)
	{
		if (cell == null || !cell.timeCD) {
			return;
		}
		isOK = setTimerIsOK ();
		// Counts down only while a click is waiting for an ad; each tick retries both providers.
		if (toWatchTime > 0) {
			toWatchTime--;
			if (IsReady ()) {
				if (Advertisement.IsReady (zoneID)) {
					toWatchTime = 0;
					SubADCallBack ();
				} else if (AdsGoogle.single.IsReadyInterstitial ()) {
					NoTouch.Hide ();
					toWatchTime = 0;
					AdsGoogle.single.ShowInterstitial ();
				} else {
					// After the wait runs out with no ad, it is reported as not completed, as
					// Google event type 2 would be.
					if (toWatchTime == 0) {
						AdsGoogle.single.HideInterstitial ();
						googleAdsCB1 (2);
					}
				}
			}
		}
	}

	private Boolean setTimerIsOK ()
	{
		if (isCallBackIng) {
			return false;
		}
		// Seconds until the next ad is allowed; while positive and ads remain, the label shows
		// minutes and seconds.
		long time = DataPort.ads.queueNotSort [0].actionCurrTime - TimerGlobal.SEVER_TIME;
		if (time > 0 && DataPort.ads.queueNotSort [0].actionNum > 0) {
			cell.timeCD.text = Func.dateFormat ("xx:xx", (int)time);
			return false;
		} else if (DataPort.ads.queueNotSort [0].actionNum > 0) {
			cell.timeCD.text = Language.Get ("GetActionButton.2");
			return true;
		}
		// With no ads left, counts down to actionTimer instead; for example, 3700 seconds shows
		// hours because it is at least 3600.
		time = DataPort.ads.queueNotSort [0].actionTimer - TimerGlobal.SEVER_TIME;
		if (time > 0) {
			if (time >= 3600) {
				cell.timeCD.text = Func.dateFormat ("xx:xx:xx", (int)time);
			} else {
				cell.timeCD.text = Func.dateFormat ("xx:xx", (int)time);
			}
			return false;
		}
		// When the timer has run out, the server is asked to update the ad data, and the ad is
		// treated as ready.
		isCallBackIng = false;
		JsonData sendData = new JsonData ();
		sendData ["type"] = 1;
		SocketController.api ("ADS.updata", sendData, UpdataADCallBack, true);
		return true;
	}

	void Update ()
	{
		if (interactable) {
			_button.interactable = IsReady ();
		}
	}

	private Boolean IsReady ()
	{
		if (isOK) {
			return true;
		}
		return false;
	}

	public void ShowAd ()
	{
		SoundManage.single.PlaySoundEF (SoundManage.NAME_EF_CLICK);
		// Blocks repeat clicks while the server call and the ad are pending.
		_button.interactable = false;
		JsonData sendData = new JsonData ();
		SocketController.api ("ADS.clickAds", sendData, clickAds, true); 
	}

	private void clickAds (JsonData obj)
	{
		if (Advertisement.IsReady (zoneID)) {
			SubADCallBack ();
		} else if (AdsGoogle.single.IsReadyInterstitial ()) {
			NoTouch.Hide ();
			AdsGoogle.single.ShowInterstitial ();
		} else {
			AdsGoogle.single.LoadInterstitial ();
			// Shows a blocking overlay while onTimerAction retries for up to toWatchTimeTotal
			// seconds.
			NoTouch.Show (true);
			toWatchTime = toWatchTimeTotal;
		}
	}

	private void SubADCallBack ()
	{
		NoTouch.Hide ();
		Advertisement.Show (zoneID, new ShowOptions {
			resultCallback = result => {
				switch (result) {
				case ShowResult.Finished:
					Debuger.Log ("该广告已成功显示");
					Refresh (true);
					break;
				case ShowResult.Skipped:
					Refresh (false);
					Debuger.Log ("这则广告在到达终点之前就被跳过了。");
					break;
				// A failed Unity ad falls back to a ready interstitial, and only without one is
				// reported as incomplete.
				case ShowResult.Failed:
					if (AdsGoogle.single.IsReadyInterstitial()) {
						AdsGoogle.single.ShowInterstitial ();
					} else {
						Refresh (false);
					}
					Debuger.LogError ("广告未能显示。");
					break;
				}
			}
		});
	}

	private void googleAdsCB1 (int type)
	{
		// Type 1 counts as completed and type 2 as not; any other type only hides the overlay and
		// reloads.
		if (type == 1) {
			Refresh (true);
		} else if (type == 2) {
			Refresh (false);
		}
		NoTouch.Hide ();
		AdsGoogle.single.LoadInterstitial ();
	}

	private void UpdataADCallBack (JsonData obj)
	{
		isCallBackIng = false;
	}

	void OnDestroy ()
	{
		// Unsubscribes from both events so they stop calling this destroyed component.
		AdsGoogle.OnEvent -= googleAdsCB1;
		TimerGlobal.single.onTimerSecond -= onTimerAction;
	}

}
