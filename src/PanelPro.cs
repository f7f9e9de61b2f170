/*
 * A property panel that exposes itself through single and forwards user data changes to
 * onUpDataPanelEvent. It picks a mask setup based on tutorial progress and fades in from 0.5 to 1
 * alpha. When the fade completes, it may hand a button to the tutorial. OnDestroy removes the
 * subscription and clears the static references.
 */
using UnityEngine;
using LitJson;
using UnityEngine.UI;

public class PanelPro : MonoBehaviour
{
	[SerializeField]
	private UpgradePet heroLv;
	[SerializeField]
	private GameObject itemSprite;

	[SerializeField]
	private GameObject scroll;


	public static PanelPro single;
	public onUpDataPanel onUpDataPanelEvent;

	void Awake ()
	{
		single = this;
		DataPort.user.onValueChanged += changeUserData;
		//遮罩
		if (DataPort.user.data.teachID >= TeachManager.teachComplete) {
			scroll.gameObject.GetComponent<RectMask2D> ().enabled = true;
			scroll.gameObject.GetComponent<Mask> ().enabled = false;
			scroll.gameObject.GetComponent<Image> ().enabled = false;
		} else {
			scroll.gameObject.GetComponent<RectMask2D> ().enabled = false;
			scroll.gameObject.GetComponent<Mask> ().enabled = true;
			scroll.gameObject.GetComponent<Image> ().enabled = true;
		}
	}
	// Use this for initialization
	void Start ()
	{
		try {
			// Stops any earlier alphaProperty tween before starting a new one. The catch swallows
			// any exception iTween throws.
			iTween.StopByName ("alphaProperty");
		} catch (System.Exception) {
		}
		iTween.ValueTo (gameObject, iTween.Hash (
					"from", 0.5,
					"name", "alphaProperty",
					"to", 1,
					"time", 0.3,
					"onupdate", "OnUpdateTween",
					"onupdatetarget", gameObject
				)
			);
	}

	void OnUpdateTween (float value)
	{
		if (gameObject) {
			gameObject.GetComponent<CanvasGroup> ().alpha = value;
		}
		//执行动画完成后，触发教学
		if (value == 1) {
			if (TeachManager.isNextMy (TeachManager.BtnHeroLvUp)) {
				var btnPro = gameObject.transform.Find ("Scroll/Move/MiddleBarSprite/Button001/Button");
				TeachManager.doMission (TeachManager.BtnHeroLvUp, btnPro.gameObject);
			}
			if (TeachManager.isNextMy (TeachManager.BtnOpenPet)) {
				// Pet 1003 is only offered to the tutorial while the user doesn't own it.
				if (DataPort.pet.GetUserPetBuyPID (1003) == null) {//选中的宠物未购买
					GameObject button = gameObject.transform.Find ("Scroll/Move/MiddleBarSprite/Button001 (2)/Button").gameObject;
					TeachManager.doMission (TeachManager.BtnOpenPet, button);
				}
			}
		}
	}


	private void changeUserData (User obj)
	{
		onUpDataPanelEvent (null);
	}

	public void updataBtn ()
	{
		heroLv.upData ();
	}

	void OnDestroy ()
	{

		// Without this, later user changes would still call changeUserData on the destroyed panel.
		DataPort.user.onValueChanged -= changeUserData;
		onUpDataPanelEvent = null;
		single = null;
	}

	public delegate void onUpDataPanel (UnityEngine.Object obj = null);

}
