/*
 * Drives one hero button that either unlocks a hero or levels it up. updata stores the view data
 * and calls setInit, which treats a missing vo.voUsPet as locked and routes to setLock or setOpen
 * to switch icons, prices and the grey overlay (btn_imgEnabled). onClickBtn checks the role-level
 * gate, the max level and the balance, then sends Pet.unLock or Pet.upLVdata based on the isLock
 * flag from the last setInit, with cbLvUp handling the reply. Awake must run before updata because
 * it resolves the button's child transforms.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using LitJson;

public class BtnHeroTowerLv : MonoBehaviour {
	[SerializeField]
	private Text txt_add;
	[SerializeField]
	private Text txt_money;

	[SerializeField]
	private Text txt_Lock ;
	[SerializeField]
	private Button btn;

	/// <summary>
	/// Children of btn resolved by name in Awake; btn_imgEnabled is the overlay shown whenever the
	/// action is unavailable.
	/// </summary>
	private Transform btn_imgEnabled;
	private Transform btn_imgWordLvUp;
	private Transform btn_imgWordUnLock;
	[SerializeField]
	private Image img_lock;
	[SerializeField]
	private Image img_gold;
	[SerializeField]
	private Image img_wuqi;

	public int openLv = 1 ;
	private int moneyType = 1;
	private int moneyNeed = 1264;
	public long needMoney = 0;
	public int addNum = 0;
	public int userLv = 1;
	public bool isCanOpen = false;
	public bool isLock = false;

	public int userGold = 0;
	public int userShpar = 0;

	/// <summary>
	/// Role levels required before hero1 and hero3 can be unlocked; static, so shared by every
	/// button.
	/// </summary>
	public static int openTower = 15;
	public static int openPet = 3;

	private UpgradePet upgradePet;
	private Vo_PetBtn vo;
	private GameObject finger;
   private GameObject tipNum1;
   private GameObject tipNum2;
   

	void Awake()
   {
      // If the lookup throws, the exception is swallowed and finger stays null, so later tutorial
      // steps check finger before using it.
      try
      {
         finger = gameObject.transform.FindChild("Button/teachTipContainer").gameObject; 
      }
      catch (Exception)
      {
         
      }

      if (finger != null)
      {
         finger.gameObject.SetActive(false);
         tipNum1 = finger.transform.Find("teachTipLvUp/tip/img1").gameObject;
         tipNum2 = finger.transform.Find("teachTipLvUp/tip/img2").gameObject;
         tipNum1.SetActive(false);
         tipNum2.SetActive(false);
      }

		btn_imgEnabled = btn.transform.FindChild("btn_enabled");
		btn_imgWordLvUp = btn.transform.FindChild("imgWord_lvup");
		btn_imgWordUnLock = btn.transform.FindChild("imgWord_Unlock");
		// The level-up label starts hidden; setOpen turns it on.
		btn_imgWordLvUp.gameObject.SetActive(false);
	}
	public void updata(Vo_PetBtn _vo, UpgradePet _upgradePet)
	{
		upgradePet = _upgradePet;
		vo = _vo;
		setInit();
	}
	/// <summary>
	/// A hero the user does not own yet (voUsPet null) is shown as locked; an owned hero gets the
	/// level-up state.
	/// </summary>
	private void setInit()
	{
		btn_imgEnabled.gameObject.SetActive(false);

		if(vo.voUsPet != null)
		{
			isLock = false ;
		}else
		{
			isLock = true ;
		}
		if(isLock)
		{
			setLock();
		}else
		{
			setOpen();
		}
	}
	private void setLock()
	{

		btn.gameObject.SetActive(true);
		txt_add.gameObject.SetActive(false);
		txt_money.gameObject.SetActive(true);
		img_lock.gameObject.SetActive(true);
		btn_imgWordLvUp.gameObject.SetActive(false);
		img_wuqi.gameObject.SetActive(false);

		// The price defaults to the server value, but hero1 and hero3 replace it with fixed prices
		// of 1500 and 500.
		needMoney = vo.needMoney;



		if(vo.voBasePet.iid == (int)HeroID.hero1)
		{
			needMoney = 1500;
			// Below the required role level the price and gold icon are hidden, the overlay is
			// shown and txt_Lock gets a localized message with the required level; for example,
			// role level 10 with openTower 15 takes this path.
			if(DataPort.pet.GetRoleLv() < openTower)
			{
				img_gold.gameObject.SetActive(false);
				btn_imgEnabled.gameObject.SetActive(true);
				btn_imgWordUnLock.gameObject.SetActive(false);
				txt_money.text =string.Empty;
				txt_Lock.text =Language.Get ("Chest.1", new string[] {openTower.ToString()});
				return;
			}
		}else if(vo.voBasePet.iid == (int)HeroID.hero3)
		{
			needMoney = 500;
			if(DataPort.pet.GetRoleLv() < openPet)
			{
				img_gold.gameObject.SetActive(false);
				btn_imgEnabled.gameObject.SetActive(true);
				btn_imgWordUnLock.gameObject.SetActive(false);
				txt_money.text =string.Empty;
				txt_Lock.text =Language.Get ("Chest.1", new string[] {openPet.ToString()});
				return;
			}
		}

		img_gold.gameObject.SetActive(true);
		txt_Lock.gameObject.SetActive(false);
		btn_imgEnabled.gameObject.SetActive(false);
		btn_imgWordUnLock.gameObject.SetActive(true);
		txt_money.text = Func.NumAddUint(needMoney);

		// Shows the overlay when the balance in the hero's currency is below the required amount.
		if(vo.moneyType == (int)MoneyType.Gold)
		{
			if(needMoney > DataPort.user.data.gold)
			{
				btn_imgEnabled.gameObject.SetActive(true);
			}
		}else if(vo.moneyType == (int)MoneyType.Diamonds)
		{
			if(vo.needMoney > DataPort.user.data.spar)
			{
				btn_imgEnabled.gameObject.SetActive(true);
			}
		}
	}
	private void setOpen()
	{
		btn.gameObject.SetActive(true);

		txt_Lock.gameObject.SetActive(false);
		txt_add.gameObject.SetActive(true);
		txt_money.gameObject.SetActive(true);
		img_wuqi.gameObject.SetActive(true);
		img_lock.gameObject.SetActive(false);

		img_gold.gameObject.SetActive(true);
		btn_imgEnabled.gameObject.SetActive(false);
		// Resets the label tint to white on every redraw, so an earlier grey state does not carry
		// over.
		btn_imgWordLvUp.gameObject.GetComponent<Image>().color = Color.white;

      // Tutorial pointer for teachID 1: level 1 shows tipNum2, level 2 shows tipNum1, and level 3
      // or above hides it; cbLvUp ends the mission when hero_2 reaches level 3.
      if (finger != null && DataPort.user.data.teachID == 1)
      {
         if (vo.voUsPet.lv < 3)
         {
            finger.gameObject.SetActive(true);
            if (vo.voUsPet.lv == 1)
            {
               tipNum1.SetActive(false);
               tipNum2.SetActive(true);
            }
            else if (vo.voUsPet.lv == 2)
            {
               tipNum1.SetActive(true);
               tipNum2.SetActive(false);
            }
         }
         else
         {
            finger.SetActive(false);
         }
      }
      // Greys the label and shows the overlay when the balance in the hero's currency is below the
      // level-up cost.
      if (vo.moneyType == (int)MoneyType.Gold)
		{
         if (vo.needMoney > DataPort.user.data.gold)
         {
            btn_imgWordLvUp.gameObject.GetComponent<Image>().color = Color.grey;
            btn_imgEnabled.gameObject.SetActive(true);
         }
		}else if(vo.moneyType == (int)MoneyType.Diamonds)
		{
         if (vo.needMoney > DataPort.user.data.spar)
         {
            btn_imgWordLvUp.gameObject.GetComponent<Image>().color = Color.grey;
            btn_imgEnabled.gameObject.SetActive(true);
         }
		}
		btn_imgWordUnLock.gameObject.SetActive(false);
		btn_imgWordLvUp.gameObject.SetActive(true);

		// At or above maxLv both texts read Max and the button is greyed; otherwise txt_add shows
		// the getPetDamageAdd value for the current pet and level, prefixed with +.
		if(vo.voUsPet != null && vo.voUsPet.lv >= vo.maxLv)
		{
			btn_imgWordLvUp.gameObject.GetComponent<Image>().color = Color.grey;
			btn_imgEnabled.gameObject.SetActive(true);
			txt_money.text =  "Max" ;
			txt_add.text =  "Max" ;
		}else
		{
			txt_money.text = Func.NumAddUint(vo.needMoney);
			txt_add.text = "+" +DataPort.pet.getPetDamageAdd(vo.voUsPet.p_id,vo.voUsPet.lv) ;
		}
	}
	/// <summary>
	/// Checks run in order: role-level gate, max level, then balance. Each failure plays the
	/// failure sound when SoundManage.single exists and returns without sending a request.
	/// </summary>
	public void onClickBtn()
	{
		if(vo.voBasePet.iid == (int)HeroID.hero1)
		{
			if(DataPort.pet.GetRoleLv() < openTower)
			{
				if(SoundManage.single)
				{
					SoundManage.single.PlaySoundEF(SoundManage.NAME_EF_FAILURE);
				}
				return ;
			}
		}else if(vo.voBasePet.iid == (int)HeroID.hero3)
		{
			if(DataPort.pet.GetRoleLv() < openPet)
			{
				if(SoundManage.single)
				{
					SoundManage.single.PlaySoundEF(SoundManage.NAME_EF_FAILURE);
				}
				return ;
			}
		}

		// A locked hero (voUsPet null) skips the max-level check.
		if(vo.voUsPet != null && vo.voUsPet.lv >= vo.maxLv)
		{
			TipPanel.showTip(Language.Get("BtnHeroTowerLv.1"));
			if(SoundManage.single)
			{
				SoundManage.single.PlaySoundEF(SoundManage.NAME_EF_FAILURE);
			}
			return ;
		}

		if(vo.moneyType == (int)MoneyType.Gold)
		{
			
			// Too little gold opens the buy-gold flow under CanvasUI2/container; the diamond
			// branch below does the same for gems.
			if(DataPort.user.data.gold < vo.needMoney)
			{
				
				Debuger.Log("没有足够的金币");
				SystemOpen.SelectType(SystemOpen.SystemType.BuyGold,GameObject.Find("CanvasUI2").transform.FindChild("container").gameObject);
				if(SoundManage.single)
				{
					SoundManage.single.PlaySoundEF(SoundManage.NAME_EF_FAILURE);
				}
				return;
			}
		}
		else if(vo.moneyType == (int)MoneyType.Diamonds)
		{
			if(DataPort.user.data.spar < vo.needMoney)
			{
				Debuger.Log("没有足够的钻石");
				SystemOpen.SelectType(SystemOpen.SystemType.BuyGems,GameObject.Find("CanvasUI2").transform.FindChild("container").gameObject);
				if(SoundManage.single)
				{
					SoundManage.single.PlaySoundEF(SoundManage.NAME_EF_FAILURE);
				}
				return;
			}
		}

		// Only the hero id is sent; isLock, set by the last setInit, chooses unlock or level-up,
		// and both replies go to cbLvUp.
		JsonData jd = new JsonData();
		jd["p_id"] = vo.voBasePet.iid;
		if(isLock)
		{
			SocketController.api("Pet.unLock", jd , cbLvUp);
		}else
		{
			SocketController.api("Pet.upLVdata", jd , cbLvUp);
		}
	}
	/// <summary>
	/// Server reply handler; a null reply does nothing, so no sound plays and the panel is not
	/// refreshed.
	/// </summary>
	private void cbLvUp(JsonData p)
	{
		if(p == null) return;
		
		if(vo.voBasePet.iid == (int)HeroID.hero_2)
		{
			// For hero_2, user_pet.lv in the reply drives the tutorial.
			JsonData jd = p["user_pet"];
			int _lv = (int)jd["lv"];
			// Reaching level 3 ends the level-up tutorial; finger is hidden only when present.
			if (_lv == 3)
			{
				if (finger != null)
				{
					finger.SetActive(false);
				}
				TeachManager.finshMission(TeachManager.BtnHeroLvUp);
			}

			// user_skill may be absent or malformed; any exception is swallowed so the sound and
			// panel refresh below still run. A skill at level 1 has just been gained, so its name
			// and icon are loaded from base_skill and shown.
			try
			{
				JsonData jd2 = p["user_skill"];
				if(jd2 != null)
				{
					int _lv2 =(int)jd2["lv"];
					if(_lv2 == 1)
					{
						int id =(int)jd2["skillid"];
						Base_skill _base= Singleton.Instance.DBH.SelectFirstDB<Base_skill> ("base_skill", "id=" + id);
						PanelOpenSkill.ShowGetOpenSkill(Language.Get( "BtnHeroTowerLv.2"),_base.name, "icon/skillIcon/" + _base.urlPic);
					}
				}
				
			}
			catch (System.Exception)
			{
				
			}
			
		}
		else if(vo.voBasePet.iid == (int)HeroID.hero3)
		{
			// A missing or level-1 hero3 counts as just unlocked: the pet wakes up, the open-pet
			// mission finishes and the go-to-fight mission starts.
			User_pet hero = DataPort.pet.GetUserPetBuyPID((int)HeroID.hero3);
			if (hero == null || (hero != null && hero.lv == 1))
			{
				if(FirstBG.single)
				{
					FirstBG.single.Pet.playWakeUpPet();
				}
				TeachManager.finshMission(TeachManager.BtnOpenPet);				
				TeachManager.doMission(TeachManager.BtnM_ToFight, FirstBG.single.menuBtnComp.transform.Find("btns/btn_fight").gameObject);
				if(SoundManage.single)
				{
					SoundManage.single.PlaySoundEF(SoundManage.NAME_EF_UNLOCK_PET);
				}
			}
		}
		else if (vo.voBasePet.iid == (int)HeroID.hero1)
		{
			// Same just-unlocked test for hero1, which only plays the tower-unlock sound.
			User_pet hero = DataPort.pet.GetUserPetBuyPID((int)HeroID.hero1);
			if (hero == null || (hero != null && hero.lv == 1))
			{
				if(SoundManage.single)
				{
					SoundManage.single.PlaySoundEF(SoundManage.NAME_EF_UNLOCK_TOWER);
				}
			}
		}

		// The upgrade sound and the PanelPro refresh run for every non-null reply, after any
		// hero-specific handling.
		if(SoundManage.single)
		{
			SoundManage.single.PlaySoundEF(SoundManage.NAME_EF_UPGRADE);
		}

		if(PanelPro.single)
		{
			PanelPro.single.onUpDataPanelEvent(null);
		}
	}
}
