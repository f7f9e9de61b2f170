/*
 * Shows one charge offer and forwards purchases. Setting BaseCharge redraws the cell: name, info,
 * price, icon, and a best or hot badge for status 1 or 2. Offers of type 2 that already have a
 * user gift record show as bought, with the price and badges hidden, and getSpar ignores clicks on
 * them. Other clicks go to func.
 */
using UnityEngine;
using UnityEngine.UI;

public class GemsCell : MonoBehaviour {

	public Base_charge baseCharge;
	public Image itemPic;
	public Text titleName;
	public Text txtInfo;
	public Text txtBtnBuyValue;
	public Image bestImg;
	public Image hotImg;
	public GameObject completeBuy;
	private User_gift userGift;
	public System.Action<Base_charge> func;

	// Use this for initialization
	void Start () {}

	public Base_charge BaseCharge
	{
		get{ return this.baseCharge;}
		set
		{
			this.baseCharge = value;
			this.setPro();
		}
	}

	private void setPro()
	{
		this.titleName.text = this.baseCharge.name;
		// An info of "none" shows as empty; stored "\n" character pairs become real line breaks.
		this.txtInfo.text = this.baseCharge.info.Equals ("none") ? string.Empty : this.baseCharge.info.Replace ("\\n", "\n");
		this.txtBtnBuyValue.text ="¥"+ this.baseCharge.price;
		this.itemPic.sprite = Func.getResourcesImage ("icon/cost/" + this.baseCharge.picid);
		this.completeBuy.gameObject.SetActive (false);

		if (this.baseCharge.status == 1)
		{
			this.bestImg.gameObject.SetActive(true);
		}
		else
		{
			this.bestImg.gameObject.SetActive(false);
		}

		if (this.baseCharge.status == 2)
		{
			this.hotImg.gameObject.SetActive(true);
		}
		else
		{
			this.hotImg.gameObject.SetActive(false);
		}

		// The lookup uses the charge id; a null result means no gift is recorded.
		this.userGift = DataPort.gift.GetUserAchieve (this.baseCharge.id);
		if (this.baseCharge.type == 2 && this.userGift != null)
		{
			this.completeBuy.gameObject.SetActive(true);
			this.txtBtnBuyValue.text = string.Empty;
			this.bestImg.gameObject.SetActive(false);
			this.hotImg.gameObject.SetActive(false);
		}
	}

	public void getSpar()
	{
		if (SoundManage.single)
		{
			SoundManage.single.PlaySoundEF(SoundManage.NAME_EF_GETITEM);
		}
		if (this.baseCharge.type == 2 && this.userGift != null)
		{
			return;
		}
		if (this.func != null)
		{
			this.func(this.baseCharge);
		}
	}

	void OnDestroy()
	{
		this.itemPic.sprite = null;
	}
}
