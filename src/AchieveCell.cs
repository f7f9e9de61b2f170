/*
 * Shows one achievement row and claims its reward. Setting UserAchieve also loads the base_achieve
 * row whose id equals aid, so it must come before setPro, which draws the icon, title, progress,
 * gem amount, state overlays and trophies. clickGetPrize sends Achieve.getAwards only at status 1.
 * Its callback passes the gem anchor's screen point to callBackMove, reloads the record by the
 * returned id, redraws and rechecks achievements.
 */
using UnityEngine;
using UnityEngine.UI;
using LitJson;

public class AchieveCell : MonoBehaviour {

	private Base_achieve baseAchieve;
	private User_achieve userAchieve;
	public Image imagePic;
	public Text txtTitleName;
	public Text txtCompelet;
	public Text txtGetGems;
	public GameObject compeletGobj;
	public GameObject getPrizeGobj;
	public GameObject offObj;
	public Image[] trophies;
	public Image[] trophiesBg;
	public Image sparPos;
	public System.Action<Vector3> callBackMove;
	public User_achieve UserAchieve
	{
		get{return this.userAchieve;}
		set
		{
			this.userAchieve = value;
			this.baseAchieve = Singleton.Instance.DBH.SelectFirstDB<Base_achieve>("base_achieve","id = "+this.userAchieve.aid,"");
		}
	}

	public void setPro()
	{
		this.imagePic.sprite = Func.getResourcesImage ("icon/achieve/"+this.baseAchieve.url_pic);
		string[] arrName = this.baseAchieve.name.Split ('#');
		// The name needs a '#', where the goal is inserted: "Win # games" with goal 10 reads "Win
		// 10 games".
		this.txtTitleName.text = arrName [0] + this.baseAchieve.goal + arrName [1];
		this.txtCompelet.text = this.userAchieve.progress + "/" + this.baseAchieve.goal;
		string[] arrPrize = this.baseAchieve.prizes.Split (':');
		// prizes must contain a ':'; only the part after the first one is shown.
		this.txtGetGems.text = arrPrize [1];

		this.compeletGobj.gameObject.SetActive (false);
		this.offObj.gameObject.SetActive (false);
		this.getPrizeGobj.gameObject.SetActive (true);

		if (this.userAchieve.status == 0)
		{
			this.offObj.gameObject.SetActive(true);
		}
		else if (this.userAchieve.status == 2)
		{
			this.compeletGobj.gameObject.SetActive(true);
			this.getPrizeGobj.gameObject.SetActive(false);
		}

		int length = this.trophies.Length;
		for (int i = 0; i < length;i++)
		{
			// Trophy i lights when lv exceeds i+1, so lv 3 lights the first two; at lv 5 the last
			// one also lights once status is 2.
			if (this.baseAchieve.lv > i+1 || (this.baseAchieve.lv == 5 &&  i == length -1 && this.userAchieve.status == 2))
			{
				this.trophies[i].gameObject.SetActive(true);
				this.trophiesBg[i].gameObject.SetActive(false);
			}
			else
			{
				this.trophies[i].gameObject.SetActive(false);
				this.trophiesBg[i].gameObject.SetActive(true);
			}
		}
	}

	public void clickGetPrize()
	{
		if (SoundManage.single)
		{
			SoundManage.single.PlaySoundEF(SoundManage.NAME_EF_GETITEM);
		}
		if (this.userAchieve.status == 1)
		{
			JsonData json = new JsonData();
			json["id"] = this.userAchieve.id;
			SocketController.api("Achieve.getAwards",json,this.getAwardsCallBack,true);
		}
	}

	private void getAwardsCallBack(JsonData obj)
	{
        Vector3 pos = Camera.main.WorldToScreenPoint(this.sparPos.transform.position);
		this.callBackMove(pos);
		this.UserAchieve = DataPort.achieve.GetUserAchieve((int)obj["id"]);
		this.setPro();
		DataPort.achieve.checkAchieve ();
	}

	void OnDestroy()
	{
		this.imagePic.sprite = null;
	}
}
