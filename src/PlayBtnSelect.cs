/*
 * A play button panel shows one of three images: play, locked, or out of action. A one-second
 * repeating poll reads the user's action count and actionDay against TimerGlobal.SEVER_TIME and
 * refreshes the images when the result changes. ClickPlay stops when locked, and opens the
 * BuyAction system when no action is left. Otherwise it may first load an asset bundle, then sends
 * Copy.goFight to the server. On an ok reply it loads the Battle scene behind the shared loading
 * screen.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using System;
using LitJson;
using AssetBundles;

public class PlayBtnSelect : MonoBehaviour
{

	[SerializeField]
	private Image img_hurt;
	[SerializeField]
	private Image img_lock;
	[SerializeField]
	private Image img_play;
	[SerializeField]
	private Text txt_Right;
	private bool isHasHeart = true;
	private bool isLock;

	void Awake ()
	{
		gameObject.SetActive (true);
		// settime runs at once and then every second until OnDestroy cancels it.
		InvokeRepeating ("settime", 0, 1);
		txt_Right.text = Language.Get ("PlayBtnSelect.1");
	}

	private void settime ()
	{
		// The null check guards only this poll; SetType reads DataPort.user.data directly, so it
		// needs user data to be loaded already.
		if (DataPort.user.data != null && DataPort.user.data.action < 1 && DataPort.user.data.actionDay < TimerGlobal.SEVER_TIME) {
			// setStatus is only called when the computed state flips, so the images refresh once
			// per change rather than every second.
			if (isHasHeart) {
				isHasHeart = false;
				setStatus (isLock);
			}
		} else {
			if (!isHasHeart) {
				isHasHeart = true;
				setStatus (isLock);
			}
		}
	}

	public void setStatus (bool _isLock)
	{
		// The current lock is passed back in by the poll, so only the action part changes there;
		// SetType then recomputes isHasHeart from the data.
		isLock = _isLock;
		//和心锁关系 这里要重set
		SetType ();
	}

	public void SetType ()
	{
		// This overwrites whatever the poll set: true when action is positive or actionDay is
		// later than the server time.
		isHasHeart = (DataPort.user.data.action > 0 || DataPort.user.data.actionDay > TimerGlobal.SEVER_TIME) ? true : false;

		btnType1 ();
	}

	public void btnType1 ()
	{
		// Lock takes priority. Play needs action and no lock, and the action-empty image shows
		// only when unlocked with no action left.
		img_play.gameObject.SetActive (isHasHeart && !isLock);
		img_lock.gameObject.SetActive (isLock);
		img_hurt.gameObject.SetActive (!isHasHeart && !isLock);
	}

	public void ClickBack ()
	{
		ClickUpDownC ();
	}

	private IEnumerator GetTexture ()
	{
		ScreenShots.Instance.CaptureScreenshot ();
		yield return 1;
		ClickUpDownC ();
	}

	private void ClickUpDownC ()
	{
		// Hides this panel, reshows the FirstBG menu buttons and runs the button selection again.
		gameObject.SetActive (false);
		FirstBG.single.menuBtnComp.gameObject.SetActive (true);
		FirstBG.single.btnArrManage.selectAgain ();
	}

	public void ClickPlay ()
	{
		// The order matters: lock is checked before action, so a locked copy never opens the
		// purchase screen.
		if (isLock) {
			if (SoundManage.single) {
				SoundManage.single.PlaySoundEF (SoundManage.NAME_EF_FAILURE);
			}
			return;
		}

		if (!isHasHeart) {
			if (SoundManage.single) {
				SoundManage.single.PlaySoundEF (SoundManage.NAME_EF_CLICK);
			}
			SystemOpen.SelectType (SystemOpen.SystemType.BuyAction, GameObject.Find ("CanvasUI2").transform.FindChild ("container").gameObject);
			return;
		}


		// Copies numbered above 4 need the "enemys2" bundle first. fightControl runs only from its
		// completion callback, and the cancel handler is empty, so a cancelled download leaves the
		// panel as it is.
		if (MainSelectCopy.COPY_Num > 4) {
			LoadManager.LoadAssetBundle (new string[] { "enemys2" }, "fight", null, null, (a, b) => {
				fightControl ();
			}).OnNetDownloadCancel += delegate(AssetBundles.AssetBundleUpdate arg1, string[] arg2, string key) {
			};
		} else {
			fightControl ();
		}
	}

	private void fightControl ()
	{
		// Clears open SystemOpen objects before the fight request goes out.
		SystemOpen.cleanObj ();
		if (SoundManage.single) {
			SoundManage.single.PlaySoundEF (SoundManage.NAME_EF_STARTFIGHT);
		}

		LitJson.JsonData _data = new LitJson.JsonData ();
		_data ["cid"] = MainSelectCopy.COPY_ID;

		SocketController.api ("Copy.goFight", _data, (p) => {
			cbJS (p);
		});
	}

	private void cbJS (JsonData p)
	{
		// Only an "ok" of 1 continues; a null reply does nothing, and the panel stays on screen.
		if (p != null && (int)p ["ok"] == 1) {
			MainSelectCopy.isLose = false;
			// Tutorial mode is on when teachID equals either of the two TeachManager fight ids.
			TeachInit.isTeach = (DataPort.user.data.teachID == TeachManager.DOINGID_FirstFight || DataPort.user.data.teachID == TeachManager.DOINGID_SecondFigh) ? true : false;
			Resources.UnloadUnusedAssets ();
			// The coroutine runs on LoadManager.Instance, so its life is tied to that component
			// rather than to this panel.
			LoadManager.Instance.StartCoroutine (LoadLevel ());
		}
	}

	protected IEnumerator LoadLevel ()
	{
		LoadManager.Instance.LoadResourcesUI.Begin ();
		LoadManager.Instance.LoadResourcesUI.StartProgress ();
		LoadingProgressInfo custom = LoadManager.Instance.LoadResourcesUI.AddHandle (LoadingProgressInfo.ProgressType.Custom, null, null, 1.5f);
		// loadingIndex cycles through backgrounds 1 to 3: at 3 it shows "loading3" and becomes 4,
		// and the next call resets it to 1 before use.
		if (PlayBtn.loadingIndex > 3) {
			PlayBtn.loadingIndex = 1;
		}
		LoadManager.Instance.LoadResourcesUI.SetBackground ("loading" + PlayBtn.loadingIndex);
		PlayBtn.loadingIndex++;
		LoadingProgressInfo level = LoadManager.Instance.LoadResourcesUI.AddHandle (LoadingProgressInfo.ProgressType.Level, null, null, 1f);
		// Each rendered frame adds Time.fixedDeltaTime, not the real elapsed time, so the length
		// of this pause depends on the frame count.
		while (custom.customProgress < custom.maxProgress) {
			custom.customProgress += Time.fixedDeltaTime;
			yield return null;
		}
		
		AsyncOperation asy = LoadManager.LoadLevelAsyncN ("Battle", null, false);
		// Binding the async operation lets the Level handle report the scene's load progress.
		level.levelAsync = asy;
		yield return asy;
		LoadManager.Instance.LoadResourcesUI.EndBegin ();
	}

	private void cbFightWinJS (JsonData p)
	{
		if (p != null && (int)p ["ok"] == 1) {
			// This reply handler turns tutorial mode on only when teachID is 0, and then loads the
			// same way as cbJS.
			TeachInit.isTeach = (DataPort.user.data.teachID == 0) ? true : false;
			Resources.UnloadUnusedAssets ();
			LoadManager.Instance.StartCoroutine (LoadLevel ());
		}
	}

	private void OnDestroy ()
	{
		// Drops the sprite from every child Image. A failure on one child is swallowed so that the
		// rest are still cleared, and the poll is cancelled afterwards.
		List<GameObject> childs = Func.getAllChild (gameObject);
		for (int i = 0; i < childs.Count; i++) {

			try {
				Image tmp = childs [i].GetComponent<Image> ();
				if (tmp) {
					tmp.sprite = null;		
				}
			} catch (Exception) {
				
			}

		}
		childs = null;
		CancelInvoke ("settime");
	}
}
