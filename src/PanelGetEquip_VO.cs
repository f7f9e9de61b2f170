/*
 * Data shared by PanelGetEquip and its equip cells: box type, star display, price, the new and
 * worn equips, and their property strings.
 */
using UnityEngine;

public class PanelGetEquip_VO
{
	public int typeBox = 1;//开宝箱类型
	public int starType = 1;//星级类型
	private int _starNum = 5;//星级数量
	/// <summary>
	/// Values above 10 are stored as 10. Lower values are kept as given.
	/// </summary>
	public int starNum {
		set {
			if (value > 10) {
				value = 10;
			}
			_starNum = value;
		}
		get {
			return _starNum;
		}
	}

	public int needMoney = 123456;//宝箱售价
	public int typeEquip = 1;//开出装备的类型
	public Base_equip voBaseEquip;
	public Base_equip voUserEquip;

	public int equipNew;
	public string infoUser;
	public string  infoNew;

	public string propertyJson;
	public string proterty;
}
