/*
 * Drives a button that pays gold for watching a rewarded ad, preferring a Unity Ads video and
 * falling back to a Google interstitial. StartInit must be called with the owning GoldCell before
 * the button works; it hooks a once-per-second timer that refreshes the cell's label and
 * readiness, while Update copies readiness onto the button. A click asks the server
 * (ADS.clickAds), then shows whichever ad is ready or polls for up to eight seconds. Ad results
 * from either network end in Refresh, which reports completion to the server (ADS.subNum), and
 * onItemBuy shows the prize. OnDestroy removes the two event subscriptions made in Awake and
 * StartInit.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using LitJson;
using UnityEngine.Advertisements;

[RequireComponent(typeof(Button))]
public class GetCoinsButton:MonoBehaviour
{
	/// <summary>
	/// Stays false until StartInit runs, so Update leaves the button alone before the cell is set.
	/// </summary>
	bool interactable = false;
	private Button _button;
	private GoldCell cell;
	private bool isOK = false;
	/// <summary>
	/// True while an ADS.subNum reply is pending; setTimerIsOK reports not ready during that time.
	/// </summary>
	private bool isCallBackIng=false;
	public static string zoneID="rewardedVideo";
	/// <summary>
	/// Seconds left to keep polling for a loaded ad after a click found none; 0 means not waiting.
	/// </summary>
	private int toWatchTime = 0;
	private  int toWatchTimeTotal = 8;
	private int whatchTotalNum=8;//总的广告次数
	private int unityWatchNum=5;//unity广告次数

	void Awake ()
	{
		// Google ad events call googleAdsCB, and an interstitial is preloaded so one may be ready
		// on the first click.
		AdsGoogle.OnEvent += googleAdsCB;
		AdsGoogle.single.LoadInterstitial();
	}

	void Start ()
	{
		
		
	}

	public void StartInit (GoldCell _cell)  {
		cell = _cell;
		_button = GetComponent<Button> ();
		_button.interactable = false;
		interactable = true;
		TimerGlobal.single.onTimerSecond += onTimer;
		// Runs the timer handler once now so the label and readiness are correct before the first
		// tick.
		onTimer ();
		StartCoroutine (domission ());
	}

	IEnumerator domission ()
	{
		yield return new WaitForSeconds (0.4f);
		if (TeachManager.isNextMy( TeachManager.BtnWatchADS )) {
			TeachManager.doMission( TeachManager.BtnWatchADS, _button.gameObject );
		}
	}

	void Refresh (bool isComplete)
	{
		NoTouch.Hide ();
		toWatchTime = 0;
		JsonData subData=new JsonData();
		subData["id"]=cell.baseCostGet.id;
		subData["type"]=0;
		// The server gets 1 for a watched ad and 0 for a skipped or failed one.
		subData["isComplete"]=isComplete?1:0;
		SocketController.api ("ADS.subNum", subData, onItemBuy,true);
		// Set after the request so setTimerIsOK reports not ready until onItemBuy or
		// UpdataADCallBack clears it.
		isCallBackIng=true;
	}

	void onItemBuy (JsonData obj)
	{
		isCallBackIng = false;
		if (obj != null && (int)obj ["ok"] == 1) {
			int isComplete=(int)obj ["isComplete"];
			string textInfo=string.Empty;
			if(isComplete==0){
				// A reply with isComplete 0 still shows the prize, plus an extra language line.
				textInfo=Language.Get("GetCoinsButton.1");
			}
			SoundManage.single.PlaySoundEF (SoundManage.NAME_EF_GETITEM);
			TeachManager.finshMission ( TeachManager.BtnWatchADS );
			// During the tutorial step for closing the gold panel the prize panel opens in the
			// tutorial layer's container.
			if (TeachManager.isNextMy ( TeachManager.BtnCloseGold )) {
				PanelGetPrize.ShowGetPrize (Language.Get ("GoldCell.1"), "icon/cost/gold1", (int)obj ["num"],  textInfo, TeachManager.TeachLayer.transform.Find ("Canvas_Teach/container").gameObject);
			} else {
				PanelGetPrize.ShowGetPrize (Language.Get ("GoldCell.1"), "icon/cost/gold1", (int)obj ["num"],  textInfo);
			}
		}
	}

	void onTimer (Object obj = null)
	{
		if (cell && cell.timeCD) {
			// Each tick recomputes readiness; while polling after a click, each tick also tries
			// Unity Ads first, then the interstitial, and when the countdown reaches 0 hides the
			// interstitial and reports a failed view.
			isOK = setTimerIsOK ();
			if (toWatchTime > 0) {
				toWatchTime--;
				if (IsReady ()) {
					if (Advertisement.IsReady (zoneID)) {
						toWatchTime = 0;
						SubADCallBack ();
					} else if (AdsGoogle.single.IsReadyInterstitial()) {
						NoTouch.Hide ();
						toWatchTime = 0;
						AdsGoogle.single.ShowInterstitial();
					}else if(toWatchTime==0){
						AdsGoogle.single.HideInterstitial();
						googleAdsCB(2);
					}
				}

			}
		}
	}

	bool  setTimerIsOK ()
	{
		if (isCallBackIng) {
			return false;
		}

		// First state: views remain but the gap between views is still running, so the label shows
		// the remaining minutes and seconds.
		long toTime = DataPort.ads.queueNotSort [0].goldCurrTime - TimerGlobal.SEVER_TIME;
		if (toTime > 0 && DataPort.ads.queueNotSort [0].goldNum>0) {
			cell.timeCD.text = Func.dateFormat ("xx:xx", (int)toTime);
			return false;
		}else if(DataPort.ads.queueNotSort [0].goldNum>0){
			string[] base_num = cell.baseCostGet.get.Split (',');
			// The reward list is indexed by the copy count minus one; with get "100,200,300" and
			// two copies the reward is 200, halved to 100 when 3 or fewer views remain.
			int cell_id = DataPort.copy.GetCopyAll ().Count - 1;
			int get_num = int.Parse (base_num [cell_id]);
			if(DataPort.ads.queueNotSort [0].goldNum<=whatchTotalNum-unityWatchNum){
				get_num/=2;
			}
			cell.timeCD.text =  Language.Get("GetCoinsButton.2")+"\n"+Func.NumAddUint( get_num )+ Language.Get("gold");
			return true;
		}

		// Third state: no views remain, so the label counts down to the reset, adding hours once
		// the time is 3600 seconds or more.
		toTime = DataPort.ads.queueNotSort [0].goldTimer - TimerGlobal.SEVER_TIME;
		if (toTime > 0) {
			if (toTime >= 3600) {
				cell.timeCD.text = Func.dateFormat ("xx:xx:xx", (int)toTime);
			} else {
				cell.timeCD.text = Func.dateFormat ("xx:xx", (int)toTime);
			}
			return false;
		}
		isCallBackIng = false;
		JsonData subData=new JsonData ();
		subData["type"]=0;
		// After the reset time has passed, asks the server to restore the ad views and reports
		// ready.
		SocketController.api ("ADS.updata", subData, UpdataADCallBack,true);
		return true;
	}

	void Update ()
	{
		if (interactable) {
			_button.interactable = IsReady ();
		}
	}

	bool IsReady ()
	{
		// Both branches return true, so the result is just isOK.
		if (isOK) {
			if( TeachManager.isNextMy( TeachManager.BtnCloseGold ) ) {
				return true;
			}
			return true;
		}
		return false;
	}

	public void ShowAd ()
	{
		SoundManage.single.PlaySoundEF (SoundManage.NAME_EF_CLICK);
		_button.interactable = false;
		// In the tutorial's gold-closing step the ad is skipped and the reward is claimed directly
		// as complete.
		if (TeachManager.isNextMy ( TeachManager.BtnCloseGold )) {
			Refresh (true);
		} else {
			JsonData subData=new JsonData ();
			SocketController.api ("ADS.clickAds", subData, clickAds,true);
		}
	}
	void clickAds(JsonData obj){
		if (Advertisement.IsReady (zoneID)) {
			SubADCallBack();
		} else if (AdsGoogle.single.IsReadyInterstitial()) {
			NoTouch.Hide ();
			AdsGoogle.single.ShowInterstitial();
		} else {
			AdsGoogle.single.LoadInterstitial();
			NoTouch.Show (true);
			// With no ad loaded, input is blocked and onTimer polls for up to toWatchTimeTotal
			// seconds.
			toWatchTime = toWatchTimeTotal;
		}
	}

	void SubADCallBack ()
	{
		toWatchTime = 0;
		NoTouch.Hide ();
		var options = new ShowOptions {
			resultCallback = result => {
				switch (result) {
				case ShowResult.Finished:
					Debuger.Log("该广告已成功显示");
					// A finished video is not reported during the two tutorial ad steps.
					if( !TeachManager.isNextMy ( TeachManager.BtnCloseGold ) && !TeachManager.isNextMy( TeachManager.BtnWatchADS) ){
						Refresh (true); 
					}
					break;
				case ShowResult.Skipped:
					Refresh (false);
					Debuger.Log( "这则广告在到达终点之前就被跳过了。" );
					break;
				case ShowResult.Failed:
					// A failed video falls back to a ready interstitial and is reported as not
					// complete only when none is ready.
					if (AdsGoogle.single.IsReadyInterstitial()) {
						AdsGoogle.single.ShowInterstitial();
					}else{
						Refresh (false);
					}
					Debuger.LogError( "广告未能显示。" );
					break;
				}
			}
		};
		Advertisement.Show (zoneID, options);
	}

	void googleAdsCB(int type){
		// Type 1 counts as a complete view and type 2 as incomplete; other types only unblock
		// input and reload.
		if (type == 1) {
			Refresh (true);
		}else if(type == 2){
			Refresh (false);
		}
		NoTouch.Hide ();
		// Loads the next interstitial so a later click can use it.
		AdsGoogle.single.LoadInterstitial();
	}

	void UpdataADCallBack (JsonData obj)
	{
		isCallBackIng = false;
	}

	void OnDestroy ()
	{
		AdsGoogle.OnEvent -= googleAdsCB;
		// Both handlers must be removed, or the static events would keep calling into this
		// destroyed button.
		TimerGlobal.single.onTimerSecond -= onTimer;
	}


}
