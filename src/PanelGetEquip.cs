/*
 * A two-stage panel for buying a treasure box and then using the equip that comes out of it.
 * upDataUI sets up the buy view for box type 1 (gold) or 2 (spar). onClickBuyEnter saves the
 * current properties of pet 1001's three equip slots and asks the server to open the box; cbOpen
 * loads the new equip, fills both compare cells and plays the box-opening animation, whose event
 * calls showLight. After 2.3 seconds StartCoutineFunc enables the enter button, and onClickEnter
 * switches to the mount view. From there the player either wears the new equip (Equip.putOn) or
 * replaces the current one (Box.addEquip); both paths close the panel and may show a suit tip.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System.Collections.Generic;
using LitJson;

public class PanelGetEquip : MonoBehaviour
{
	[SerializeField]
	private GameObject buyComp;
	[SerializeField]
	private GameObject mountComp;

	[SerializeField]
	private Text txt_money;
	[SerializeField]
	private Image img_gold;
	[SerializeField]
	private Image img_spar;
	[SerializeField]
	private GameObject img_boxGold;
	[SerializeField]
	private GameObject img_boxSpar;
	[SerializeField]
	private Star5Comp star5Comp;

	[SerializeField]
	private Equip_Cell equipUserComp;
	[SerializeField]
	private Equip_Cell equipBaseComp;

	private PanelGetEquip_VO vo;

	[SerializeField]
	private Text txt_titleComp;

	[SerializeField]
	private GameObject animEquipComp;

	[SerializeField]
	private ICO_LOAD animEquipIco;

	[SerializeField]
	private ICO_LOAD animEquipIcoType;

	private GameObject boxOpenGold;
	private GameObject boxOpenSpar;
	[SerializeField]
	private GameObject btnYes;
	[SerializeField]
	private GameObject btnEnter;

	[SerializeField]
	private GameObject particlesGold;
	[SerializeField]
	private GameObject particlesSpar;

	[SerializeField]
	private GameObject starAndBtn;


	/// <summary>
	/// Newest instance. Awake destroys any older panel's GameObject, so only one panel exists at a
	/// time.
	/// </summary>
	private static PanelGetEquip single;
	/// <summary>
	/// onClickBuyEnter appends three entries, one per equip slot 0..2, with an empty string for an
	/// empty slot. cbOpen reads it by base_equip.type - 1, so type 1 reads slot 0.
	/// </summary>
	private List<string> saveOldProperty = new List<string> ();

	// Use this for initialization
	void Awake ()
	{
		if (single) {
			Destroy (single.gameObject);
			single = null;
		}
		single = this;

	}

	void Start ()
	{
		btnEnter.gameObject.SetActive (false);
		animEquipComp.gameObject.SetActive (false);
		particlesGold.gameObject.SetActive (false);
		particlesSpar.gameObject.SetActive (false);

		// box001 and box002 must be direct children of buyComp. They are hidden until cbOpen picks
		// one to animate.
		boxOpenGold = buyComp.gameObject.transform.FindChild ("box001").gameObject;
		boxOpenSpar = buyComp.gameObject.transform.FindChild ("box002").gameObject;
		boxOpenGold.gameObject.SetActive (false);
		boxOpenSpar.gameObject.SetActive (false);
	}

	public void upDataUI (PanelGetEquip_VO _vo)
	{
		vo = _vo;
		// For gold boxes the title depends on the copy count. For example, 0–2 uses
		// PanelGetEquip.1, 3–4 uses .2, 5 uses .3, 6 uses .4, and any other count, such as 7,
		// keeps .5. Other box types leave visibility unchanged but still set stars and price.
		if (vo.typeBox == 1) {
			int partnerNum = DataPort.copy.GetCopyAll ().Count;
			string name = Language.Get ("PanelGetEquip.5");
			if (partnerNum <= 2) {
				name = Language.Get ("PanelGetEquip.1");
			} else if (partnerNum > 2 && partnerNum <= 4) {
				name = Language.Get ("PanelGetEquip.2");
			} else if (partnerNum == 5) {
				name = Language.Get ("PanelGetEquip.3");
			} else if (partnerNum == 6) {
				name = Language.Get ("PanelGetEquip.4");
			}
			txt_titleComp.text = Language.Get ("PanelGetEquip.6", name);
			img_boxGold.gameObject.SetActive (true);
			img_boxSpar.gameObject.SetActive (false);
			img_gold.gameObject.SetActive (true);
			img_spar.gameObject.SetActive (false);
			buyComp.gameObject.SetActive (true);
			mountComp.gameObject.SetActive (false);

		} else if (vo.typeBox == 2) {
			txt_titleComp.text = Language.Get ("PanelGetEquip.7");
			img_boxGold.gameObject.SetActive (false);
			img_boxSpar.gameObject.SetActive (true);
			img_gold.gameObject.SetActive (false);
			img_spar.gameObject.SetActive (true);
			buyComp.gameObject.SetActive (true);
			mountComp.gameObject.SetActive (false);

		}
		star5Comp.setNum (vo.starType, vo.starNum);
		txt_money.text = Func.NumAddUint (System.Convert.ToDouble (vo.needMoney));
	}

	/// <summary>
	/// single is not cleared here. Unity's null check on a destroyed object is false, so the next
	/// Awake skips its destroy step.
	/// </summary>
	public void onClickBuyClose ()
	{
		if (SoundManage.single) {
			SoundManage.single.PlaySoundEF (SoundManage.NAME_EF_BACK);
		}
		Destroy (gameObject);
	}

	//装备，替换当前装备
	public void onClickChangeClose ()
	{
		// Destroy only takes effect at the end of the frame, so showTipSuit below can still read
		// vo.
		single = null;
		Destroy (gameObject);
		if (SoundManage.single) {
			SoundManage.single.PlaySoundEF (SoundManage.NAME_EF_BACK);
		}
		if (PanelPro.single) {
			PanelPro.single.onUpDataPanelEvent (null);
		}
		showTipSuit ();
	}

	public void onClickBuyEnter ()
	{
		// Close is hidden while the request is pending. cbOpen shows it again if the reply is
		// null.
		buyComp.gameObject.transform.FindChild ("btnClose").gameObject.SetActive (false);
		JsonData jd = new JsonData ();
		jd ["typeBox"] = vo.typeBox;
		//开宝箱前 保存装备的属性值OldProperty
		User_pet up = DataPort.pet.GetUserPetWithPid (1001);
		// Each of the first three entries of up.equip must parse as an int.
		for (int i = 0; i < 3; i++) {
			User_equip ue = DataPort.equip.GetUserEquip (int.Parse (up.equip [i]));
			if (ue != null) {
				saveOldProperty.Add (ue.property);
			} else {
				saveOldProperty.Add (string.Empty);
			}
		}


		SocketController.api ("Box.getEquipBox", jd, cbOpen);
	}

	/// <summary>
	/// A null reply returns early and shows close again, so the panel can still be dismissed.
	/// </summary>
	private void cbOpen (JsonData p)
	{
		if (p == null) {
			buyComp.gameObject.transform.FindChild ("btnClose").gameObject.SetActive (true);
			return;
		}
		if (SoundManage.single) {
			SoundManage.single.PlaySoundEF (SoundManage.NAME_EF_GETITEM);
		}
		if (p ["iid"] != null) {
			print (p ["iid"]);
		}
		// showTipSuit returns early when this is 0.
		vo.equipNew = int.Parse (p ["newEquip"].ToString ());
		System.Random rd = new System.Random ();
		// The upper bound is exclusive, so type is 1 or 2.
		int type = rd.Next (1, 3);//开出装备的类型
		vo.typeEquip = type;
		// Takes the first base_equip row whose id is the iid the server returned.
		Base_equip base_equip = Singleton.Instance.DBH.SelectFirstDB<Base_equip> ("base_equip", "id=" + p ["iid"], "");
		vo.voBaseEquip = base_equip;
		//读取数据库，将最初的（动画开始之前）装备property传递给vo

		vo.propertyJson = saveOldProperty [base_equip.type - 1];


		//填充属性
		List<string> info = DataPort.equip.getEquipPropertyCompare (vo.voBaseEquip.id, vo.propertyJson);
		// info[0] describes the equip currently worn; info[1] describes the new one.
		vo.infoUser = info [0];
		vo.infoNew = info [1];

		// This is the equip the pet wears of the same type. When there is none, the user cell is
		// given the type so it can show an empty slot.
		Base_equip ue = DataPort.pet.GetUserPet (1001).getEquipBuyType (base_equip.type);
		if (ue == null) {
			Debuger.Log ("用户装备为空");
			equipUserComp.init (null, true, base_equip.type);
		} else {
			Debuger.Log ("userTrue");
			vo.voUserEquip = ue;
			equipUserComp.init (vo, true, 1);
		}
		equipBaseComp.init (vo, false, 1);

		if (vo.typeBox == 1) {
			boxOpenGold.gameObject.SetActive (true);
			boxOpenSpar.gameObject.SetActive (false);

			// The animation event on this object calls funcCB, which here is showLight.
			boxOpenGold.gameObject.GetComponent<Animator> ().Play ("box002");
			boxOpenGold.gameObject.GetComponent<boxAnimationEvent> ().funcCB = showLight;
		} else {
			boxOpenGold.gameObject.SetActive (false);
			boxOpenSpar.gameObject.SetActive (true);
			boxOpenSpar.gameObject.GetComponent<Animator> ().Play ("box002");
			boxOpenSpar.gameObject.GetComponent<boxAnimationEvent> ().funcCB = showLight;
		}

		img_boxGold.gameObject.SetActive (false);
		img_boxSpar.gameObject.SetActive (false);
		btnYes.gameObject.SetActive (false);
		// btnEnter is shown but stays non-interactable until StartCoutineFunc runs.
		btnEnter.gameObject.SetActive (true);

		//ico
		animEquipIco.loadTexture (Func.getResourcesImage ("icon/equip/" + base_equip.urlPic));
		//ico-Background
		animEquipIcoType.loadTexture (Func.getResourcesImage ("icon/equip/quality"+base_equip.quality));

		//替换按钮 禁用
		btnEnter.GetComponent<Button> ().interactable = false;


		// Started by name, so it can be stopped by that name.
		StartCoroutine ("StartCoutineFunc");
		//Star&Btn 渐变消失
		iTween.ValueTo (starAndBtn, iTween.Hash (
			"from", 1,
			"name", "upAlphaComp",
			"to", 0,
			"time", 0.3,
			"onupdate", "OnUpdateAlphaComp",
			"onupdatetarget", gameObject
		));
	}

	/// <summary>
	/// iTween calls this by name on every step of either upAlphaComp tween. starAndBtn must carry a
	/// CanvasGroup.
	/// </summary>
	private void OnUpdateAlphaComp (float value)
	{
		if (starAndBtn) {
			starAndBtn.GetComponent<CanvasGroup> ().alpha = value;

		}
	}

	private void showLight ()
	{
		if (vo.typeBox == 1) {
			particlesGold.gameObject.SetActive (true);
		} else {
			particlesSpar.gameObject.SetActive (true);
		}
		// Stops any tween named upAlphaComp. The catch swallows any exception iTween throws.
		try {
			iTween.StopByName ("upAlphaComp");
		} catch (System.Exception) {
		}
	}


	IEnumerator StartCoutineFunc ()
	{
		// The 2.3 s delay is counted from the start of cbOpen, not from the end of the box
		// animation.
		yield return new WaitForSeconds (2.3f);
		buyComp.gameObject.transform.FindChild ("btnClose").gameObject.SetActive (false);
		//动画播放完成后，替换按钮 启用
		btnEnter.GetComponent<Button> ().interactable = true;
		//动画播放完成后，激活装备组件，设置动画，改变属性
		animEquipComp.gameObject.SetActive (true);
		animEquipComp.gameObject.GetComponent<Animator> ().Play ("equipAnim");

		// The stars now show the new equip. For example, star 3 with quality 2 calls setNum(2, 6).
		star5Comp.setNum (vo.voBaseEquip.quality, vo.voBaseEquip.star * 2);

		//Star&Btn 上升出现
		iTween.ValueTo (starAndBtn, iTween.Hash (
			"from", 0,
			"name", "upAlphaComp",
			"to", 1,
			"time", 0.3,
			"onupdate", "OnUpdateAlphaComp",
			"onupdatetarget", gameObject
		));
	}

	public void onClickEnter ()
	{
		if (SoundManage.single) {
			SoundManage.single.PlaySoundEF (SoundManage.NAME_EF_CLICK);
		}

		animEquipComp.gameObject.SetActive (false);
		buyComp.gameObject.SetActive (false);
		mountComp.gameObject.SetActive (true);

		// If the worn equip has the same id as the new one, put-on is hidden and btn_yes is moved
		// to world x 0. This local btnYes shadows the field of the same name.
		if (equipUserComp.VO!=null && equipUserComp.VO.voUserEquip != null && equipUserComp.VO.voUserEquip.id == equipBaseComp.VO.voBaseEquip.id) {
			
			mountComp.transform.Find ("btn_putOn").gameObject.SetActive (false);
			GameObject btnYes = mountComp.transform.Find ("btn_yes").gameObject;
			Vector3 pos = btnYes.GetComponent<RectTransform> ().position;
			btnYes.GetComponent<RectTransform> ().position = new Vector3 (0, pos.y, pos.z);
		}
	}
//	替换装备
	public void onClickChangeEquip (Equip_Cell cell)
	{
		// Sends nothing when vo or its proterty string is null.
		if (vo == null || vo.proterty == null) {
			return;
		}
		if (SoundManage.single) {
			SoundManage.single.PlaySoundEF (SoundManage.NAME_EF_ENTER);
		}

		JsonData jd = new JsonData ();
		jd ["property"] = vo.proterty;
		jd ["iid"] = vo.voBaseEquip.id;
		SocketController.api ("Box.addEquip", jd, cbChange);
	}

	private void cbChange (JsonData p)
	{
		// Closes on any reply, including null.
		onClickChangeClose ();
	}

	//穿上装备
	public void OnClickPutOn ()
	{
		SoundManage.single.PlaySoundEF (SoundManage.NAME_EF_CLICK);
		var jd = new JsonData ();

		var userEquipArr = DataPort.equip.GetAllUserEquip ();
		// Takes the first user equip whose e_id matches the new equip's id. Setting i past Count
		// ends the loop.
		for (int i = 0; i < userEquipArr.Count; i++) {
			if (userEquipArr [i].e_id == equipBaseComp.VO.voBaseEquip.id) {
				jd ["uEid"] = userEquipArr [i].id;
				i = userEquipArr.Count + 1;
			}
		}
		SocketController.api ("Equip.putOn", jd, CallBack);
	}

	void CallBack (JsonData p)
	{
		if (p == null) {
			// A null reply leaves the panel open.
			return;
		}
		SoundManage.single.PlaySoundEF (SoundManage.NAME_EF_GETITEM);
		Destroy (gameObject);
		showTipSuit ();
	}

	//替换装备弹出套装提示
	private void showTipSuit ()
	{
		// Only newly obtained equips can trigger the suit tip.
		if (vo.equipNew == 0) {
			return;
		}

		var suitArr = Singleton.Instance.DBH.SelectDB<Base_equipSuit> ("base_equipSuit", "", "");
		Base_equipSuit baseEquipSuit = null;
		for (int i = 0; i < suitArr.Count; i++) {
			var eidArr = suitArr [i].eids.Split (',');

			for (int j = 0; j < eidArr.Length; j++) {
				// The match is on exact strings. For example, in "101,102,103" the id 102 matches
				// but 1020 does not. Both indices are pushed past their bounds to leave both loops
				// at the first suit found.
				if (eidArr [j].Equals (vo.voBaseEquip.id.ToString ())) {
						//成功找到该装备所在的套装eids,赋值给baseEquipSuit
					baseEquipSuit = suitArr [i];
					j = eidArr.Length + 1;
					i = suitArr.Count + 1;
				}
			}
		}
		if (baseEquipSuit == null) {
			return;
		}

		var theSuitEidArr = baseEquipSuit.eids.Split (',');
		var userEquipArr = DataPort.equip.GetAllUserEquip ();
		int num = 0;
		for (int i = 0; i < userEquipArr.Count; i++) {
			for (int j = 0; j < theSuitEidArr.Length; j++) {
				// Every user equip whose e_id appears in the suit adds one, so owning two copies
				// of one piece counts twice. For example, owning 101, 102 and 103 gives 3 and the
				// tip is shown.
				if (theSuitEidArr [j].Equals (userEquipArr [i].e_id.ToString ())) {
					num++;
				}

			}
		}
			//用户装备中找到的套装件数
		if (num >= 3) {
			TipEquipSuit.Show (baseEquipSuit);
		}
	}

}
