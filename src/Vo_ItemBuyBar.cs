/*
 * A display object for an item-buy row. It copies display fields from a Base_itemBuy, keeps the
 * base record and an optional user record, and marks the item bought when a user record is given.
 */
using UnityEngine;
using SimpleSQL;

public class Vo_ItemBuyBar : styleCell
{	
	/// <summary>
	/// Filled from the base record and exposed read-only through moneyLvUp.
	/// </summary>
	private long baseMoneyLvUp;

	private Base_itemBuy _baseVo;
	private User_itemBuy _userVo;

	private bool _isBuy;

	/// <summary>
	/// SimpleSQL's PrimaryKeyAttribute marks id as the key column.
	/// </summary>
	[PrimaryKeyAttribute]
	public int id {
		get;
		set;
	}

	public string name {
		get;
		set;
	}

	public int quality {
		get;
		set;
	}

	public int type {
		get;
		set;
	}


	public float addPer {
		get;
		set;
	}

	public int openLV {
		get;
		set;
	}

	public int moneyType {
		get;
		set;
	}

	public long moneyLvUp {
		get{ return baseMoneyLvUp; }
	}

	public string info {
		get;
		set;
	}

	public string urlPic {
		get;
		set;
	}

	// base vo对象
	public Base_itemBuy dataBase {
		get{ return _baseVo; }
	}

	public User_itemBuy dataUser {
		get{ return _userVo; }
	}

	// 全局变量 是否解锁
	public bool isBuy {
		get{ return _isBuy; }
	}

	public void setUserItemBuy (Base_itemBuy _baseItemBuy, User_itemBuy _uItemBuy)
	{
		_baseVo = _baseItemBuy;
		_userVo = _uItemBuy;
		// The flag is only ever set to true: a null user record leaves it unchanged, so on a
		// reused instance it keeps its earlier value.
		if (_userVo != null) {
			_isBuy = true;
		}
		id = _baseItemBuy.id;
		name = _baseItemBuy.name;
		type = _baseItemBuy.type;
		addPer = _baseItemBuy.addPer;
		openLV = _baseItemBuy.openLV;
		moneyType = _baseItemBuy.moneyType;
		baseMoneyLvUp = _baseItemBuy.moneyLvUp;
		info = _baseItemBuy.info;
		urlPic = _baseItemBuy.urlPic;
	}

	/// <summary>
	/// The base-only setter leaves _userVo and _isBuy as they were.
	/// </summary>
	public void setbaseItemBuy (Base_itemBuy _baseItemBuy)
	{
		_baseVo = _baseItemBuy;
		id = _baseItemBuy.id;
		name = _baseItemBuy.name;
		type = _baseItemBuy.type;
		addPer = _baseItemBuy.addPer;
		openLV = _baseItemBuy.openLV;
		moneyType = _baseItemBuy.moneyType;
		baseMoneyLvUp = _baseItemBuy.moneyLvUp;
		info = _baseItemBuy.info;
		urlPic = _baseItemBuy.urlPic;
	}
}
