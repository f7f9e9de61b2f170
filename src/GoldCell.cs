/*
 * Shows one gold offer. Setting BaseCostGet redraws the cell. Video offers (isVideo 1) hide the
 * buy button and attach a GetCoinsButton whose ShowAd runs on click. Other offers show the spar
 * cost and the gold amount chosen for the current copy count. buyGold opens the gem shop instead
 * when spar is short, and otherwise sends ItemBuy.buyGold and shows the gained gold when the reply
 * has ok 1. OnDestroy drops the click listeners.
 */
using UnityEngine;
using UnityEngine.UI;
using LitJson;

public class GoldCell : MonoBehaviour {

	public Base_cost_get baseCostGet;
	public Image itemPic;
	public Text titleName;
	public Text timeCD;
	public Text txtBtnBuyValue;

	public Button btnVideo;
	public GameObject buyObj;
	public Image bestImg;
	public Image hotImg;

	// Use this for initialization
	void Start () {

	}

	public Base_cost_get BaseCostGet
	{
		get{ return this.baseCostGet;}
		set
		{
			this.baseCostGet = value;
			this.setPro();
		}
	}

	private void setPro()
	{
        this.timeCD.text = string.Empty;
        this.titleName.text = this.baseCostGet.name;
		// get holds one gold amount per copy, comma separated, indexed by copy count minus one;
		// with 3 copies "100,200,300" shows 300. No copies shows the first amount, more copies than amounts the last.
		string[] arr = this.baseCostGet.get.Split (',');
		int curNum = Mathf.Clamp(DataPort.copy.GetCopyAll().Count - 1, 0, arr.Length - 1);

		if (this.baseCostGet.isVideo == 1)
		{
			this.buyObj.gameObject.SetActive(false);
			this.btnVideo.gameObject.SetActive(true);
			GetCoinsButton getCoin = this.btnVideo.gameObject.AddComponent<GetCoinsButton>();
			Button btn = this.btnVideo.gameObject.GetComponent<Button>();
			btn.onClick.AddListener(()=>
			                        {
				getCoin.ShowAd();
			});
			this.btnVideo.gameObject.GetComponent<GetCoinsButton>().StartInit(this);
		}
		else
		{
			this.buyObj.gameObject.SetActive(true);
			this.btnVideo.gameObject.SetActive(false);
			this.txtBtnBuyValue.text = this.baseCostGet.cost + string.Empty;
            // With info "Pack", 3 copies and get "100,200,300", the text is Pack, a line break,
            // then 300 formatted by NumAddUint and the localized gold word.
            this.timeCD.text = this.baseCostGet.info + "\n" + Func.NumAddUint(double.Parse(arr[curNum])) + Language.Get("gold");
			
		}
		Debuger.Log ("***:" + this.timeCD.text);
		this.itemPic.sprite = Func.getResourcesImage ("icon/cost/" + this.baseCostGet.urlPic);
		this.bestImg.gameObject.SetActive (false);
		this.hotImg.gameObject.SetActive (false);

		if (this.baseCostGet.status == 1)
		{
			this.bestImg.gameObject.SetActive(true);
		}

		if (this.baseCostGet.status == 2)
		{
			this.hotImg.gameObject.SetActive(true);
		}
	}

	public void buyGold()
	{
		if (SoundManage.single)
		{
			SoundManage.single.PlaySoundEF(SoundManage.NAME_EF_GETITEM);
		}
		// Spar is checked locally first, so the server is asked only when the user can afford the
		// cost.
		if (DataPort.user.data.spar < this.baseCostGet.cost)
		{
			SystemOpen.SelectType (SystemOpen.SystemType.BuyGems, GameObject.Find ("CanvasUI2").transform.FindChild ("container").gameObject);
			return;
		}
        JsonData json = new JsonData ();
        json["id"] = this.baseCostGet.id;
        SocketController.api("ItemBuy.buyGold", json, this.onItemBuy, true);
	}

    private void onItemBuy(JsonData obj)//num
    {
		// A null reply or any ok other than 1 shows nothing.
		if (obj != null && (int)obj["ok"] == 1)
        {
            PanelGetPrize.ShowGetPrize(Language.Get("GoldCell.1"), "icon/cost/gold1", (int)obj["num"], null, null);
        }
	}

	public void watchVideo()
	{

	}

	void OnDestroy()
	{
		// btnVideo may already be destroyed, and Unity's object check then reads as false.
		if (this.btnVideo)
		{
			Button btn = this.btnVideo.gameObject.GetComponent<Button>();
			btn.onClick.RemoveAllListeners();
		}
		this.itemPic.sprite = null;
	}
}
