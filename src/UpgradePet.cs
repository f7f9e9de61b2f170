/*
 * Keeps three BtnHeroTowerLv buttons in step with pet data. Level-1 base_pet rows are cached once
 * and matched against the user's pets by id. Each match builds a Vo_PetBtn and routes it to a
 * button by id 1001, 1002 or 1003. Refreshes run on PanelPro's panel event and on equipment and
 * pet changes, and OnDestroy removes all three handlers.
 */
using UnityEngine;
using System.Collections.Generic;

public class UpgradePet : MonoBehaviour
{
	[SerializeField]
	private BtnHeroTowerLv btnHero;
	[SerializeField]
	private BtnHeroTowerLv btnTower;
	[SerializeField]
	private BtnHeroTowerLv btnPet;

	private List<User_pet> userPetList;
	private List<Base_pet> basePetList;

	private void Awake ()
	{
	}

	private void Start ()
	{
		upData ();
		// The PanelPro handler is only added if PanelPro exists at Start; OnDestroy checks again
		// before removing it.
		if (PanelPro.single) {
			PanelPro.single.onUpDataPanelEvent += updataEvent;
		}
		DataPort.equip.onValueChanged += updataEquipEvent;
		DataPort.pet.onValueChanged += updataPetEvent;
	}

	private void updataEvent (Object obj = null)
	{
		upData ();
	}

	private void updataEquipEvent (User_equip obj = null)
	{
		upData ();
	}

	private void updataPetEvent (User_pet obj = null)
	{
		upData ();
	}

	public void upData ()
	{
		// Built once per instance; keeping only lv == 1 rows leaves one base entry for each pet.
		if (basePetList == null) {
			basePetList = new List<Base_pet> ();
			List<Base_pet> basePet = Singleton.Instance.DBH.SelectDB<Base_pet> ("base_pet", string.Empty, string.Empty);
			for (int i = 0; i < basePet.Count; i++) {
				if (basePet [i].lv == 1) {
					basePetList.Add (basePet [i]);
				}
			}
		}
		bool isSame = false;
		// The user's pets are fetched again on every update.
		userPetList = DataPort.pet.GetAllUserPet ();

		for (int i = 0; i < basePetList.Count; i++) {
			isSame = false;
			for (int j = 0; j < userPetList.Count; j++) {
				// If several user entries share an iid, each updates the button and the last one
				// wins.
				if (userPetList [j].p_id == basePetList [i].iid) {
					isSame = initBtn (basePetList [i], userPetList [j], userPetList [j].p_id);
				}
			}
			if (!isSame) {
				// A pet the user does not own is shown with a null user record.
				initBtn (basePetList [i], null, basePetList [i].iid);
			}
		}
	}

	private bool initBtn (Base_pet bVo, User_pet uVo, int p_id)
	{
		if (p_id == 1001) {
			Vo_PetBtn _vo = new Vo_PetBtn ();
			_vo.setVo_PetBtn (bVo, uVo);
			btnHero.updata (_vo, this);
			return true;
		} else if (p_id == 1002) {
			Vo_PetBtn _vo = new Vo_PetBtn ();
			_vo.setVo_PetBtn (bVo, uVo);
			btnTower.updata (_vo, this);
			return true;
		} else if (p_id == 1003) {
			Vo_PetBtn _vo = new Vo_PetBtn ();
			_vo.setVo_PetBtn (bVo, uVo);
			btnPet.updata (_vo, this);
			return true;
		}
		// Ids outside the three return false, so the caller retries with a null user record; that
		// call also reaches no button.
		return false;
	}

	private void OnDestroy ()
	{
		if (PanelPro.single) {
			PanelPro.single.onUpDataPanelEvent -= updataEvent;
		}
		DataPort.equip.onValueChanged -= updataEquipEvent;
		DataPort.pet.onValueChanged -= updataPetEvent;
	}
}
