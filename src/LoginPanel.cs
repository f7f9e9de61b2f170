/*
 * Drives the login and register panels. Start fills the labels from Language keys and restores the
 * saved username, plus the saved password only when the remember flag is 1. Handlers swap which
 * panel is active and call GameVO.isdk. A successful registration, whether through the form or
 * through Register1, fills the login fields and saves them to PlayerPrefs with the flag on.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using LitJson;

public class LoginPanel : MonoBehaviour {

	//NOTE:login
	public GameObject login;
	public GameObject register;
	public GameObject userNameLogin;
	public GameObject passwordLogin;
	public GameObject userNameRegister;
	public GameObject passwordRegister;
	public Toggle loginToggle;
	public Toggle registerToggle;


	public GameObject topTxt;
	public GameObject usernameTxt;
	public GameObject passwordTxt;
	public GameObject toggleTxt;
	public GameObject buttonTxt;
	public GameObject txt1;
	public GameObject txt2;
	public GameObject txt3;
	public GameObject txt4;

	void Start () {
		topTxt.GetComponent<Text>().text = Language.Get("loginPanel.1");
		usernameTxt.GetComponent<Text>().text = Language.Get("loginPanel.2");
		passwordTxt.GetComponent<Text>().text = Language.Get("loginPanel.3");
		toggleTxt.GetComponent<Text>().text = Language.Get("loginPanel.4");
		buttonTxt.GetComponent<Text>().text = Language.Get("loginPanel.5");
		txt1.GetComponent<Text>().text = Language.Get("loginPanel.7");
		txt2.GetComponent<Text>().text = Language.Get("loginPanel.2");
		txt3.GetComponent<Text>().text = Language.Get("loginPanel.3");
		txt4.GetComponent<Text>().text = Language.Get("loginPanel.8");
		userNameLogin.GetComponent<InputField>().text = PlayerPrefs.GetString("userNameLogin",string.Empty);
		// GetInt defaults to 0, so on first run the toggle is off and the stored password is wiped
		// rather than shown.
		loginToggle.isOn = PlayerPrefs.GetInt("loginToggleIsOn") == 1 ? true : false;
		if(loginToggle.isOn)
		{
			passwordLogin.GetComponent<InputField>().text = PlayerPrefs.GetString("passwordLogin",string.Empty);
		}else{
			PlayerPrefs.SetString("passwordLogin",string.Empty);			
		}
		

	}

	public void onClickLogin () {
		// Every handler plays the click sound only when the SoundManage instance exists.
		if(SoundManage.single){
			SoundManage.single.PlaySoundEF(SoundManage.NAME_EF_CLICK);
		}
		// The request passes the raw field texts. The response goes to loginCallBack, which
		// forwards it unchanged to isdk.onLogin.
		GameVO.isdk.Login(userNameLogin.GetComponent<InputField>().text,passwordLogin.GetComponent<InputField>().text,loginCallBack);
	}
	public void loginCallBack(JsonData jd){
		GameVO.isdk.onLogin(jd);
	}
	public void onGotoRegister(){
		if(SoundManage.single){
			SoundManage.single.PlaySoundEF(SoundManage.NAME_EF_CLICK);
		}
		login.SetActive(false);
		register.SetActive(true);
	}
	public void onClickBack(){
		if(SoundManage.single){
			SoundManage.single.PlaySoundEF(SoundManage.NAME_EF_CLICK);
		}
		login.SetActive(true);
		register.SetActive(false);
	}
	public void onClickRegister(){
		if(SoundManage.single){
			SoundManage.single.PlaySoundEF(SoundManage.NAME_EF_CLICK);
		}
		// Registration needs registerToggle checked; otherwise a tip is shown and no request is
		// sent.
		if(!registerToggle.isOn){
			TipPanel.showTip(Language.Get("loginPanel.6"));
			return ;
		}
		GameVO.isdk.Register(userNameRegister.GetComponent<InputField>().text,passwordRegister.GetComponent<InputField>().text,string.Empty,registerCallBack);
	}
	public void registerCallBack(JsonData jd){
		// A reply carrying an err key is shown as a tip and leaves both panels as they are. The
		// cast lets the key be tested without indexing it.
		if(((IDictionary)jd).Contains("err")){
			Debuger.Log(jd["err"].ToString());
			TipPanel.showTip(jd["err"].ToString());
			return ;
		}
		login.SetActive(true);
		register.SetActive(false);
		// On success the new credentials move to the login panel and are saved with the remember
		// flag set, so the next Start restores them.
		userNameLogin.GetComponent<InputField>().text = userNameRegister.GetComponent<InputField>().text;
		passwordLogin.GetComponent<InputField>().text = passwordRegister.GetComponent<InputField>().text;
		loginToggle.isOn = true;
		PlayerPrefs.SetInt("loginToggleIsOn",1);
		PlayerPrefs.SetString("userNameLogin",userNameLogin.GetComponent<InputField>().text);
		PlayerPrefs.SetString("passwordLogin",passwordLogin.GetComponent<InputField>().text);
	}
	public void onClickRegister1(){
		if(SoundManage.single){
			SoundManage.single.PlaySoundEF(SoundManage.NAME_EF_CLICK);
		}
		JsonData jd = GameVO.isdk.Register1();
		if(((IDictionary)jd).Contains("err")){
			Debuger.Log(jd["err"].ToString());
			// The tip shows the msg entry, while err is only logged.
			TipPanel.showTip(jd["msg"].ToString());
			return ;
		}
		login.SetActive(true);
		register.SetActive(false);
		userNameLogin.GetComponent<InputField>().text = jd["name"].ToString();
		passwordLogin.GetComponent<InputField>().text = jd["initPass"].ToString();
		loginToggle.isOn = true;
		PlayerPrefs.SetInt("loginToggleIsOn",1);
		PlayerPrefs.SetString("userNameLogin",userNameLogin.GetComponent<InputField>().text);
		PlayerPrefs.SetString("passwordLogin",passwordLogin.GetComponent<InputField>().text);
		// Logs in straight away with the generated name and initPass just placed in the fields.
		onClickLogin();
	}
	public void checkInfo(){
		if(SoundManage.single){
			SoundManage.single.PlaySoundEF(SoundManage.NAME_EF_CLICK);
		}
		Application.OpenURL("http://www.game-portal.example/agreement.html");
	}
	public void savePassword(){
		if(SoundManage.single){
			SoundManage.single.PlaySoundEF(SoundManage.NAME_EF_CLICK);
		}
		// Called after the toggle has changed. Turning it on stores only the flag, since the
		// password key is written by the register paths; turning it off clears that key.
		if(loginToggle.isOn){
			PlayerPrefs.SetInt("loginToggleIsOn",1);
		}else{
			PlayerPrefs.SetInt("loginToggleIsOn",0);
			PlayerPrefs.SetString("passwordLogin",string.Empty);
		}
	}
	public void forgetPassword(){
		if(SoundManage.single){
			SoundManage.single.PlaySoundEF(SoundManage.NAME_EF_CLICK);
		}
		// The username is escaped for the query string, and a null text becomes empty.
		Application.OpenURL("http://203.0.113.10/auth/client/getPass/ResetPass.php?username=" + System.Uri.EscapeDataString(userNameLogin.GetComponent<InputField>().text ?? string.Empty));
	}
	public void endEidt(){
		// Clears the login password field, including a password restored in Start or filled after
		// registration.
		passwordLogin.GetComponent<InputField>().text = string.Empty;
	}
}
