/*
 * A popup that announces a reward. Each static ShowGetPrize loads the prefab, instantiates it,
 * calls the init with the same argument shape, and parents it under the given object or under
 * CanvasUI2. init fills the title and icon and chooses which count group to show. onClickYes
 * closes the popup, advances the tutorial if it is waiting, spawns a flying gold or diamond
 * effect, then runs the stored callback.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using LitJson;

public class PanelGetPrize : MonoBehaviour
{
	[SerializeField]
	private ICO_LOAD icoLoad;
	[SerializeField]
	private Text txtTitle;
	[SerializeField]
	private GameObject normal;
	[SerializeField]
	private GameObject newStuGift;
	[SerializeField]
	private Text txt_infoTip;

	private string urlPic;


	/// <summary>
	/// This is static, so all panels share it. Every ShowGetPrize overwrites it, even with null,
	/// and whichever panel is confirmed runs the callback stored most recently.
	/// </summary>
	private static Action func = null;

	public void init (string title, string _urlPic, int num)
	{
		txt_infoTip.gameObject.SetActive (false);
		urlPic = _urlPic;
		icoLoad.loadTexture (Func.getResourcesImage (urlPic));
		txtTitle.text = title;
		newStuGift.SetActive (false);
		// The count is formatted by Func.NumAddUint. The normal group keeps its prefab visibility.
		normal.transform.FindChild ("normalText").gameObject.GetComponent<Text> ().text = Func.NumAddUint (num);
	}

	public void init (string title, string _urlPic, int num, string infoTip)
	{
		// Only an exact empty string hides the tip. A null infoTip is not equal to string.Empty,
		// so the tip stays shown.
		if (infoTip == string.Empty) {
			txt_infoTip.gameObject.SetActive (false);
		} else {
			txt_infoTip.gameObject.SetActive (true);
		}
		txt_infoTip.text = infoTip;
		urlPic = _urlPic;
		icoLoad.loadTexture (Func.getResourcesImage (urlPic));
		txtTitle.text = title;
		newStuGift.SetActive (false);
		normal.transform.FindChild ("normalText").gameObject.GetComponent<Text> ().text = Func.NumAddUint (num);
	}




	/// <summary>
	/// 新手礼包用
	/// </summary>
	/// <param name="title">Title.</param>
	/// <param name="_urlPic">Url pic.</param>
	/// <param name="num">Number.</param>
	public void init (string title, string _urlPic, int[] num)
	{
		txt_infoTip.gameObject.SetActive (false);
		urlPic = _urlPic;
		icoLoad.loadTexture (Func.getResourcesImage (urlPic));
		txtTitle.text = title;
		normal.SetActive (false);
		// num needs at least three entries, shown in order as gold, spar and action.
		newStuGift.transform.FindChild ("goldText").gameObject.GetComponent<Text> ().text = Func.NumAddUint (num [0]);
		newStuGift.transform.FindChild ("sparText").gameObject.GetComponent<Text> ().text = Func.NumAddUint (num [1]);
		newStuGift.transform.FindChild ("actionText").gameObject.GetComponent<Text> ().text = Func.NumAddUint (num [2]);
	}

	public void init (string title, string _urlPic)
	{
		txt_infoTip.gameObject.SetActive (false);
		urlPic = _urlPic;
		icoLoad.loadTexture (Func.getResourcesImage (urlPic));
		txtTitle.text = title;
		// Title and icon only, with both count groups hidden.
		normal.SetActive (false);
		newStuGift.SetActive (false);
	}

	public void init (string title, string _urlPic, string num)
	{
		txt_infoTip.gameObject.SetActive (false);
		urlPic = _urlPic;
		icoLoad.loadTexture (Func.getResourcesImage (urlPic));
		txtTitle.text = title;
		newStuGift.SetActive (false);
		// The string is shown exactly as given, with no number formatting.
		normal.transform.FindChild ("normalText").gameObject.GetComponent<Text> ().text = num;
	}


	public void onClickYes ()
	{
		SoundManage.single.PlaySoundEF (SoundManage.NAME_EF_CLICK);
		// Destroy is deferred to the end of the frame, so the tutorial step, moveItem and the
		// callback still run.
		Destroy (gameObject);
		// If the tutorial is waiting on BtnCloseGold, it is given the close button of the buyGold
		// panel, found by path.
		if (TeachManager.isNextMy (TeachManager.BtnCloseGold)) {
			GameObject btn = GameObject.Find ("CanvasUI2/container/buyGold/close").gameObject;
			TeachManager.doMission (TeachManager.BtnCloseGold, btn);
		}
		moveItem ();

		if (func != null) {
			func ();
		}
	}

	private void moveItem ()
	{
		GameObject item;
		GameObject instantiateItem;
		// The icon's world position is sent to screen space and back through Camera.main to place
		// the effect.
		Vector3 pos = Camera.main.WorldToScreenPoint (icoLoad.transform.position);
		// The effect is chosen by a substring of the icon path: gold1 spawns Gold, spar6 spawns
		// Diamonds, and any other icon spawns nothing.
		if (urlPic.IndexOf ("gold1") > -1) {
			SoundManage.single.PlaySoundEF (SoundManage.NAME_EF_GETITEM);
			item = Resources.Load<GameObject> ("Gold");
			instantiateItem = (GameObject)Instantiate (item);
			instantiateItem.transform.position = Camera.main.ScreenToWorldPoint (new Vector3 (pos.x, pos.y, pos.z));
			instantiateItem.gameObject.SetActive (false);
			instantiateItem.GetComponent<MoveGold> ().moveGetGold (-9.7f, 18.5f);

		} else if (urlPic.IndexOf ("spar6") > -1) {
			SoundManage.single.PlaySoundEF (SoundManage.NAME_EF_GETITEM);
			item = Resources.Load<GameObject> ("Diamonds");
			instantiateItem = (GameObject)Instantiate (item);
			instantiateItem.transform.position = Camera.main.ScreenToWorldPoint (new Vector3 (pos.x, pos.y, pos.z));

			instantiateItem.gameObject.SetActive (false);
			instantiateItem.GetComponent<MoveSpar> ().moveGetSpar (-2.5f, 18.5f);
		}

	}

	public static void ShowGetPrize (string title, string urlPic, string num, GameObject _parent = null, Action _func = null)
	{
		// func is overwritten before the prefab is loaded, so it changes even when loading fails
		// and no panel appears.
		func = _func;
		GameObject item = Resources.Load<GameObject> ("prefab/firstPanel/PanelGetPrize");
		if (item) {
			PanelGetPrize panel = Instantiate (item).GetComponent<PanelGetPrize> ();
			panel.init (title, urlPic, num);
			if (_parent == null) {
				// Passing false keeps the prefab's local layout instead of its world position.
				panel.gameObject.transform.SetParent (GameObject.Find ("CanvasUI2").gameObject.transform, false);
			} else {
				panel.gameObject.transform.SetParent (_parent.gameObject.transform, false);
			}


		}
	}


	public static void ShowGetPrize (string title, string urlPic, int num, GameObject _parent = null, Action _func = null)
	{
		func = _func;
		GameObject item = Resources.Load<GameObject> ("prefab/firstPanel/PanelGetPrize");
		if (item) {
			PanelGetPrize panel = Instantiate (item).GetComponent<PanelGetPrize> ();
			panel.init (title, urlPic, num);
			if (_parent == null) {
				panel.gameObject.transform.SetParent (GameObject.Find ("CanvasUI2").gameObject.transform, false);
			} else {
				panel.gameObject.transform.SetParent (_parent.gameObject.transform, false);
			}


		}
	}

	public static void ShowGetPrize (string title, string urlPic, int num, string infoTip, GameObject _parent = null, Action _func = null)
	{
		func = _func;
		GameObject item = Resources.Load<GameObject> ("prefab/firstPanel/PanelGetPrize");
		if (item) {
			PanelGetPrize panel = Instantiate (item).GetComponent<PanelGetPrize> ();
			panel.init (title, urlPic, num, infoTip);
			if (_parent == null) {
				panel.gameObject.transform.SetParent (GameObject.Find ("CanvasUI2").gameObject.transform, false);
			} else {
				panel.gameObject.transform.SetParent (_parent.gameObject.transform, false);
			}


		}
	}

	/// <summary>
	/// 新手礼包用
	/// </summary>
	/// <param name="title">Title.</param>
	/// <param name="urlPic">Url pic.</param>
	/// <param name="num">Number.</param>
	public static void ShowGetPrize (string title, string urlPic, int[] num, GameObject _parent = null, Action _func = null)
	{
		func = _func;
		GameObject item = Resources.Load<GameObject> ("prefab/firstPanel/PanelGetPrize");
		if (item) {
			PanelGetPrize panel = Instantiate (item).GetComponent<PanelGetPrize> ();
			panel.init (title, urlPic, num);
			if (_parent == null) {
				panel.gameObject.transform.SetParent (GameObject.Find ("CanvasUI2").gameObject.transform, false);
			} else {
				panel.gameObject.transform.SetParent (_parent.gameObject.transform, false);
			}


		}
	}

	public static void ShowGetPrize (string title, string urlPic, GameObject _parent = null, Action _func = null)
	{
		func = _func;
		GameObject item = Resources.Load<GameObject> ("prefab/firstPanel/PanelGetPrize");
		if (item) {
			PanelGetPrize panel = Instantiate (item).GetComponent<PanelGetPrize> ();
			panel.init (title, urlPic);
			if (_parent == null) {
				panel.gameObject.transform.SetParent (GameObject.Find ("CanvasUI2").gameObject.transform, false);
			} else {
				panel.gameObject.transform.SetParent (_parent.gameObject.transform, false);
			}


		}
	}
}
