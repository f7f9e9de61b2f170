/*
 * A settings panel shows the player id offset by 50000 and binds three on/off buttons to
 * background sound, effects and the notice switch. It also redeems a gift code by sending it to
 * Gift.getPrize. A reply carrying "prizes" is parsed into gold, spar and action amounts, which are
 * shown in prize popups.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using LitJson;
using System;

public class Setting : MonoBehaviour
{
	[SerializeField]
	private ButtonOnOff btnSoundBG;
	[SerializeField]
	private ButtonOnOff btnSoundEFF;
	[SerializeField]
	private ButtonOnOff btnSoundNOTICE;
	[SerializeField]
	private Text txtUid; 
	[SerializeField]
	private Text txt_code;
	[SerializeField]
	private InputField txt_input;
	[SerializeField]
	private GameObject showGift;


	/// <summary>
	/// Stored as an int under "_SWITCH_NOTICE" in PlayerPrefs and on when unset; any stored value
	/// other than 1 reads as off.
	/// </summary>
	public static bool SWITCH_NOTICE {
		get { return (PlayerPrefs.GetInt ("_SWITCH_NOTICE", 1) == 1) ? true : false; }
		set { PlayerPrefs.SetInt ("_SWITCH_NOTICE", value ? 1 : 0); }
	}

	private void Awake ()
	{
		// The id is offset for display, e.g. uid 123 shows as "50123".
		txtUid.text = (50000 + DataPort.user.data.uid) + "";
		txt_code.text = Language.Get ("Setting.1");	
		txt_input.textComponent.text = Language.Get ("Setting.2");	
		// The gift code section is shown only when GameVO.curStatus is true.
		showGift.SetActive(GameVO.curStatus);
	}

	void Start ()
	{
		// Each button gets this object, the name of one of the handlers below and the current
		// stored state.
		btnSoundBG.setInit (gameObject, "clickBG", SoundManage.SWITCH_BG);
		btnSoundEFF.setInit (gameObject, "clickEFF", SoundManage.SWITCH_EFF);
		btnSoundNOTICE.setInit (gameObject, "clickNOTICE", SWITCH_NOTICE);
	}

	private void clickBG (bool isOn)
	{
		SoundManage.SWITCH_BG = isOn;
		if (SoundManage.single) {
			SoundManage.single.PlaySoundEF (SoundManage.NAME_EF_CLICK);
		}
	}

	private void clickEFF (bool isOn)
	{
		SoundManage.SWITCH_EFF = isOn;
		if (SoundManage.single) {
			SoundManage.single.PlaySoundEF (SoundManage.NAME_EF_CLICK);
		}
	}

	private void clickNOTICE (bool isOn)
	{
		if (SoundManage.single) {
			SoundManage.single.PlaySoundEF (SoundManage.NAME_EF_CLICK);
		}
		SWITCH_NOTICE = isOn;
	}

	public void onClickClose ()
	{
		if (SoundManage.single) {
			SoundManage.single.PlaySoundEF (SoundManage.NAME_EF_BACK);
		}
		Destroy (gameObject);
	}

	public void onClickScore ()
	{
		if (SoundManage.single) {
			SoundManage.single.PlaySoundEF (SoundManage.NAME_EF_CLICK);
		}
	}

	/**
	 * 礼包接口
	 */ 
	public void onClickGetCodeItem(){
		// Awake writes the Setting.2 prompt into the input's text, so matching it counts as
		// nothing typed, the same as an empty field.
		if (txt_input.text == string.Empty ||txt_input.text == Language.Get ("Setting.2")) {
			TipPanel.showTip (Language.Get ("Setting.3"));
			SoundManage.single.PlaySoundEF (SoundManage.NAME_EF_FAILURE);
			return;
		}
		SoundManage.single.PlaySoundEF (SoundManage.NAME_EF_CLICK);
		LitJson.JsonData _data = new LitJson.JsonData ();
		// The code is sent as typed, under the key "cdkey".
		_data ["cdkey"] = txt_input.text;
		SocketController.api ("Gift.getPrize", _data, (p) => {
			cbJava (p);
		});
	}

	private void cbJava(LitJson.JsonData p){
		// Replies without "prizes" are ignored, with no tip and no sound.
		if (p != null && ((IDictionary)p).Contains ("prizes")) {
			// -1 marks a prize type that is absent from the reply.
			int gold = -1;
			int sp = -1;
			int act = -1;
			string prizeStr = p ["prizes"].ToString ();
			// The reply holds comma-separated "type:amount" pairs, e.g. "gold:100" gives gold 100
			// with sp and act left at -1. Unknown types are skipped, and a repeated type keeps its
			// last amount.
			string[] prizeArr = prizeStr.Split (',');
			for (int i = 0; i < prizeArr.Length; i++) {
				string[] prizeType = prizeArr [i].Split (':');
				if (prizeType[0] == "gold") {
					gold = Convert.ToInt32(prizeType[1]);
				}else if (prizeType[0] == "spar") {
					sp = Convert.ToInt32(prizeType[1]);
				}else if (prizeType[0] == "action") {
					act = Convert.ToInt32(prizeType[1]);
				}
			}
			// When all three are present, one combined popup lists them together.
			if(gold != -1 && sp != -1 && act != -1){//金 钻 体
				PanelGetPrize.ShowGetPrize (Language.Get("Setting.4"),"icon/cost/money", new int[]{gold, sp, act });
			}else if(gold != -1 && sp != -1 && act == -1){//金 钻 
			}else if(gold != -1 && sp == -1 && act != -1){//金 体力
			}else if(gold == -1 && sp != -1 && act != -1){//钻 体
			}else{
				// With exactly one type present, only that type's popup is shown.
				if(gold != -1){//金
					PanelGetPrize.ShowGetPrize (Language.Get("Setting.4"),"icon/cost/gold1", gold);
				}
				if(sp != -1){//钻
					PanelGetPrize.ShowGetPrize (Language.Get("Setting.4"),"icon/cost/spar6", sp);
				}
				if(act != -1){//体
					PanelGetPrize.ShowGetPrize (Language.Get("Setting.4"),"icon/cost/action1", act);
				}
			}
			SoundManage.single.PlaySoundEF (SoundManage.NAME_EF_GETITEM);
		}
	}
}
