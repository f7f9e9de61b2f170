/*
 * Binds an email address to the login saved in PlayerPrefs. Start fills the labels and shows the
 * saved user name with the password masked. onClickBanDing sends the name, password and entered
 * email through GameVO.isdk, and AddEmailCallBack closes the panel and shows the result. The
 * static single stops show from opening a second panel.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using LitJson;

public class PanelBinDingMail : MonoBehaviour
{

		[SerializeField]
		private Text
				txt_name;
		[SerializeField]
		private Text
				txt_passWord;
		[SerializeField]
		private InputField
				txt_email;

		private string name;
		private string passW;

		private static PanelBinDingMail
				single;

		void Start ()
		{
				txt1.GetComponent <Text> ().text = Language.Get ("PanelBinDingMail.1");
				txt2.GetComponent <Text> ().text = Language.Get ("PanelBinDingMail.2");
				txt3.GetComponent <Text> ().text = Language.Get ("PanelBinDingMail.3");
				txt4.GetComponent <Text> ().text = Language.Get ("PanelBinDingMail.4");

				name = PlayerPrefs.GetString ("userNameLogin", "");
				txt_name.text = name;
		
				passW = PlayerPrefs.GetString ("passwordLogin", "");
				string str = "";
				// One asterisk per character, so a 6-character password shows ******.
				for (int i = 0; i < passW.Length; i++) {
						str += "*";
				}
				txt_passWord.text = str;
		
				single = this;
		}
		public GameObject txt1;
		public GameObject txt2;
		public GameObject txt3;
		public GameObject txt4;

		//绑定确定
		public void onClickBanDing ()
		{
				// Addresses shorter than 5 characters are rejected with a tip, and no request is
				// sent.
				if (txt_email.text.Length < 5) {
						if (SoundManage.single) {
								SoundManage.single.PlaySoundEF (SoundManage.NAME_EF_FAILURE);
						}
						TipPanel.showTip (Language.Get ("PanelBinDingMail.5"), null, true);
						return;
				}
				if (SoundManage.single) {
						SoundManage.single.PlaySoundEF (SoundManage.NAME_EF_CLICK);
				}
		
				GameVO.isdk.AddEmail (name, passW, txt_email.text, AddEmailCallBack);
		}

		//绑定邮箱回调
		public void AddEmailCallBack (JsonData jd)
		{
				// The panel is closed before the result is shown. An err key in the reply becomes
				// the tip text; otherwise a success message is shown.
				single = null;
				Destroy (gameObject);
				if (((IDictionary)jd).Contains ("err")) {
						Debuger.Log (jd ["err"].ToString ());
						TipPanel.showTip (jd ["err"].ToString (), null, true);
				} else {
						TipPanel.showTip (Language.Get ("PanelBinDingMail.6"), null, true);
				}
		}

		//打开论坛
		public void onClickIco ()
		{
				if (SoundManage.single) {
						SoundManage.single.PlaySoundEF (SoundManage.NAME_EF_CLICK);
				}
				Application.OpenURL ("http://forum.example/bbs/forum.php?mod=forumdisplay&fid=131");
		}

		//关闭按钮
		public void onClickClose ()
		{
				if (SoundManage.single) {
						SoundManage.single.PlaySoundEF (SoundManage.NAME_EF_BACK);
				}
				single = null;
				Destroy (gameObject);
		}

		public static void show ()
		{
				// single is set in Start and cleared on close, so an open panel blocks a second
				// one. A missing prefab does nothing.
				if (single) {
						return;
				}
				GameObject tempObj = Resources.Load<GameObject> ("prefab/firstPanel/PanelBindingMail");
				if (tempObj) {
						GameObject temp = (GameObject)Instantiate (tempObj);
						temp.transform.SetParent (GameObject.Find ("CanvasUI2").gameObject.transform, false);
				}
		}
}
