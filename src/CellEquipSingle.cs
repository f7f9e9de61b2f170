/*
 * Fills one equipment row from a User_equip: name, property text, icon, quality frame and stars.
 * It shows tip_comp when the item's id is in the equip list of the pet fetched with ID 1001. A
 * click sends "Equip.putOn" with the item id unless the tip is showing, and a non-null reply plays
 * the get-item sound.
 */
using UnityEngine;
using UnityEngine.UI;
using LitJson;

/// <summary>
/// 单个装备
/// </summary>
public class CellEquipSingle : MonoBehaviour {
    [SerializeField]
	private Text txt_title;
    [SerializeField]
    private Text txt_info;
    [SerializeField]
	private ICO_LOAD ico;
	[SerializeField]
	private ICO_LOAD ico_jy;
    [SerializeField]
	private Star5Comp star5;

	[SerializeField]
	private GameObject tip_comp;

	private User_equip baseData;

    public void init( User_equip _data ){
		baseData = _data;
		// star is doubled before being passed to setNum, so star 3 is passed as 6.
		star5.setNum( _data.BaseEquip.quality, _data.BaseEquip.star * 2, 5 );

        ico.loadTexture( "icon/equip/" + _data.BaseEquip.urlPic );
        ico_jy.loadTexture("icon/equip/quality"+ _data.BaseEquip.quality);

		txt_title.text = _data.BaseEquip.name;
		txt_info.text = DataPort.equip.getEquipProperty( _data.id, string.Empty );

		tip_comp.SetActive( false );

		User_pet pet = DataPort.pet.GetUserPetBuyPID( 1001 );
		for (int i = 0; i < pet.equip.Length; i++) {
			// pet.equip holds ids as strings, so the numeric id is turned into text before the
			// comparison.
			if(pet.equip[i] == (baseData.id + string.Empty) ){
				tip_comp.SetActive(true);
				return;
			}
        }
    }

    public void OnClickPutOn()
    {
		// The already-equipped marker also stops putOn from being sent again.
		if (tip_comp.activeSelf)
			return;

		SoundManage.single.PlaySoundEF( SoundManage.NAME_EF_CLICK );

		JsonData data = new JsonData();
		data["uEid"] = baseData.id;
		SocketController.api("Equip.putOn", data, CallBack);
    }

    private void CallBack(JsonData p)
    {
		if (p == null)return;

		SoundManage.single.PlaySoundEF( SoundManage.NAME_EF_GETITEM );

    }

    private void OnDestroy()
    {
        baseData = null;
    }

}
