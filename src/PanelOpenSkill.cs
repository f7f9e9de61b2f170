/*
 * A popup announcing a newly unlocked skill. Only one can be open: ShowGetOpenSkill returns at
 * once while single is set. Closing it may pass the skill menu button to the tutorial.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

public class PanelOpenSkill : MonoBehaviour {
	[SerializeField]
	private ICO_LOAD icoLoad;
	[SerializeField]
	private Text txtTitle;
	[SerializeField]
	private Text txtName;

	private static PanelOpenSkill single;
	public void init(string title,string name,string urlPic){
		icoLoad.loadTexture (Func.getResourcesImage(urlPic));
		txtTitle.text = title;
		txtName.text = name;
		// Set in init, so the guard in ShowGetOpenSkill takes effect as soon as the panel is
		// built.
		single = this;
		SoundManage.single.PlaySoundEF (SoundManage.NAME_EF_GETITEM);
	}

	public void onClickYes(){
		SoundManage.single.PlaySoundEF (SoundManage.NAME_EF_CLICK);
		Destroy(gameObject);
		single = null;
		if(TeachManager.isNextMy(TeachManager.BtnM_Skill)){
			TeachManager.doMission(TeachManager.BtnM_Skill,FirstBG.single.menuBtnComp.transform.Find("btns/btn_skill").gameObject);
		}
	}
	public static void ShowGetOpenSkill(string title,string name,string urlPic,GameObject _parent = null){
		if (single) {
			return;
		}

		GameObject item = Resources.Load<GameObject>("prefab/firstPanel/PanelOpenSkill");
		if (item) {
			PanelOpenSkill panel = Instantiate (item).GetComponent<PanelOpenSkill> ();
			panel.init (title, name, urlPic);
			if (_parent == null) {
				//如果技能解锁是在新手引导层
				if (TeachManager.isNextMy (TeachManager.BtnM_Skill)) {
					panel.gameObject.transform.SetParent (TeachManager.TeachLayer.transform.Find ("Canvas_Teach/container"), false);
				} else {
					panel.gameObject.transform.SetParent (GameObject.Find ("CanvasUI2").gameObject.transform, false);
				}
			} else {
				panel.gameObject.transform.SetParent (_parent.gameObject.transform, false);
			}
		}

	}
}
