/*
 * Shows one chest purchase slot from a Chest_VO: while the role level is below openLv it shows a
 * localized lock message with the required level, otherwise a price with gold or spar icons and an
 * overlay when the user cannot afford it.
 */
using UnityEngine;
using UnityEngine.UI;
using System;


public class Chest : MonoBehaviour {
	[SerializeField]
	private Text txt_lock;
	[SerializeField]
	private Image img_goldBox;
	[SerializeField]
	private Image img_sparBox;
	[SerializeField]
	private Button btn_buy;
	[SerializeField]
	private Image img_goldBtn;
	[SerializeField]
	private Image img_sparBtn;
	[SerializeField]
	private Text txt_nomey;

	private Chest_VO vo;
	public Chest_VO VO
	{
		get
		{
			return vo;
		}
	}

	void Start () {
	
	}

	public void upDataUI(Chest_VO _vo)
	{
		vo = _vo ;

		int roleLV =  (int)DataPort.pet.GetRoleLv();
		// For example, openLv 5 at role level 3 hides the buy button and the GameObject child,
		// shows the lock text and returns.
		if(vo.openLv > DataPort.pet.GetRoleLv())
		{
			btn_buy.gameObject.SetActive(false);
			txt_lock.text = Language.Get("Chest.1",new string[]{vo.openLv.ToString()});
			txt_lock.gameObject.SetActive(true);
			this.transform.Find("GameObject").gameObject.SetActive(false);
			return ;
		}else
		{
			btn_buy.gameObject.SetActive(true);
			txt_lock.gameObject.SetActive(false);
			this.transform.Find("GameObject").gameObject.SetActive(true);

			txt_nomey.text = Func.NumAddUint( System.Convert.ToDouble (vo.needMoney));

			// typeMoney 1 is gold and 2 is spar; btn_Enabled is shown as the overlay when the
			// balance is below needMoney. Any other value leaves the icons and overlay as they
			// were.
			if(vo.typeMoney ==1)
			{
				setTypeIsGold(true);

				if(vo.needMoney > DataPort.user.data.gold)
				{	
					btn_buy.transform.Find("btn_Enabled").gameObject.SetActive(true);
				}else
				{
					btn_buy.transform.Find("btn_Enabled").gameObject.SetActive(false);
				}
			}else if (vo.typeMoney == 2)
			{
				setTypeIsGold(false);

				if(vo.needMoney > DataPort.user.data.spar)
				{	
					btn_buy.transform.Find("btn_Enabled").gameObject.SetActive(true);
				}else
				{
					btn_buy.transform.Find("btn_Enabled").gameObject.SetActive(false);
				}
			}
		}
	}
	/// <summary>
	/// true shows the gold images and hides the spar ones; false does the reverse.
	/// </summary>
	private void setTypeIsGold(bool value)
	{
		img_goldBox.gameObject.SetActive(value);
		img_goldBtn.gameObject.SetActive(value);
		img_sparBox.gameObject.SetActive(!value);
		img_sparBtn.gameObject.SetActive(!value);
	}
}
public class Chest_VO
{
	public long needMoney = 123;
	public int typeMoney = 1; // 1.Gold 2.Spar
	public int openLv = 1;
}
