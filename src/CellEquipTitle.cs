/*
 * Shows the base combat stats of the pet fetched with ID 1001 at its current level, with Language
 * labels in two text blocks and the matching values beside them. It subscribes to
 * DataPort.pet.onValueChanged in Start and redraws on every change. It unsubscribes in OnDestroy
 * so the event stops calling this component once it is destroyed.
 */
using UnityEngine;
using UnityEngine.UI;
using LitJson;

/// <summary>
/// 装备前基础属性
/// </summary>
public class CellEquipTitle : MonoBehaviour
{
    [SerializeField]
    private Text txtBase1;
    [SerializeField]
    private Text txtBase2;

    [SerializeField]
    private Text txt_value1;
    [SerializeField]
    private Text txt_value2;

    private void Start()
    {
        DataPort.pet.onValueChanged += updataEvent;
        updataUI();
    }

    private void updataEvent(User_pet p)
    {
        updataUI();
    }

    private void updataUI()
    {
		// Each label line must line up with a line of the value text below: three lines in the
		// first block, two in the second.
		txtBase1.text =  Language.Get("CellEquipTitle.1") + "\n"+
                        Language.Get("CellEquipTitle.2") + "\n"+
                        Language.Get("CellEquipTitle.3");

        txtBase2.text =  Language.Get("CellEquipTitle.4") + "\n"+
                        Language.Get("CellEquipTitle.5");

		User_pet data = DataPort.pet.GetUserPetBuyPID( 1001 );

		Fight_pet baseData = DataPort.pet.getPetData( 1001, data.lv );

		string str = string.Empty;
		str = Func.NumAddUint( baseData.damageAverage );
        str = str + "\n" + Func.NumAddUint(baseData.damageBasic);
        // Ratio fields are multiplied by 100 before formatting and followed by a % sign, so a
        // stored 0.25 is passed as 25.
        str = str + "\n" + Func.NumAddUint(baseData.damageBonus*100) + "%";
		txt_value1.text = str;

        str = Func.NumAddUint(baseData.critRatio*100) + "%";
        str = str + "\n" + Func.NumAddUint(baseData.critDamageAdd*100) + "%";
        txt_value2.text = str;
    }


    private void OnDestroy()
    {
        DataPort.pet.onValueChanged -= updataEvent;
    }
}
