/*
 * The pause panel that FightUI.ClickPause creates. Continue sets status 2 and timeScale 1, resumes
 * effects and destroys the panel. Exit sets status 1, updates the teaching missions, and reports
 * the fight through GameUtils.WinData with false.
 */
using UnityEngine;

public class PauseUI : MonoBehaviour {
	void Start () {
		if (SoundManage.SWITCH_EFF)
		{
			SoundManage.single.PlaySoundEF(SoundManage.NAME_EF_CLICK);
		}
	}
	public void ClickContinue()
	{
		Global.status = 2;
		gameObject.SetActive(false);
		if (SoundManage.SWITCH_EFF)
		{
			SoundManage.single.PlaySoundEF(SoundManage.NAME_EF_CLICK);
		}
		// Restoring timeScale lets scaled Invoke timers such as the skill drop run again.
		Time.timeScale = 1;
		Destroy(gameObject);
		
		SoundManage.single.playAllEFGoOn();
		GameUtils.Game_Resume();
	}
	public void ClickExit()
	{
		Global.status = 1;
		Time.timeScale = 1;
		gameObject.SetActive(false);
		Destroy(gameObject);
		TeachManager.finshMission(TeachManager.BtnGoFight, false);
		if (TeachManager.isNextMy(TeachManager.BtnGoFight2))
		{
			TeachManager.passMission(TeachManager.BtnGoFight2);
		}
		if (MainSelectCopy.COPY_Num == 2)
		{
			TeachManager.finshMission(TeachManager.BtnGoFight2, false);
		}
		SoundManage.single.PlaySoundEF(SoundManage.NAME_EF_CLICK);
        GameUtils.WinData(cb,false);
	}
    void cb(LitJson.JsonData p)
    {
        // The main copy scene loads only when the reply is present and its "ok" field equals 1.
        if (p!=null&&(int)p["ok"] == 1)
        {
            Application.LoadLevel("Scene_MainCopy");
        }
    }
}
