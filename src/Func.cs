using System;
using System.Collections.Generic;
using UnityEngine;
using LitJson;
using Server.Protocal;

/// <summary>
/// Global helpers: number units, Resources loading, child lists, MD5 and the property dictionaries
/// that equipment, relics and sets add up.
/// </summary>
public static class Func
{
	/// <summary>
	/// Property keys, in the order of propertyNameStr (Cover replaces the names with "Func.1".."Func.8").
	/// </summary>
	public static string[] propertyStr = new string[]
	{
		"heroAtkAdd", "heroCrit", "heroCritDamage", "towerAtkAdd",
		"towerAtkSpeedAdd", "fairyAtkAdd", "fairyAtkSpeedAdd", "sparDownChance"
	};

	public static string[] propertyNameStr = new string[]
	{
		"主角伤害", "主角暴击率", "主角暴击伤害", "主塔伤害",
		"主塔攻速", "精灵伤害", "精灵攻速", "晶石掉落"
	};

	static string[] units = new string[] { "", "K", "M", "B", "T" };

	/// <summary>
	/// 数字加单位：每满1000进一个单位，最多两位小数，如 999 → "999"，1500 → "1.5K"，1234567 → "1.23M"。
	/// </summary>
	public static string NumAddUint(double num)
	{
		int i = 0;
		while (Math.Abs(num) >= 1000 && i < units.Length - 1)
		{
			num /= 1000;
			i++;
		}
		return num.ToString("0.##") + units[i];
	}

	public static Sprite getResourcesImage(string path)
	{
		return Resources.Load<Sprite>(path);
	}

	/// <summary>
	/// 怪物（enemys/<id>）先从已载入的资源包 enemys2 取（第5关起和无尽模式开战前载入），没有再从 Resources 取。
	/// </summary>
	public static GameObject getResourcesGameObject(string path)
	{
		GameObject inBundle = path.StartsWith(ResPath.ppath_enemys) ? LoadManager.GetBundleAsset<GameObject>("enemys2", path.Substring(ResPath.ppath_enemys.Length)) : null;
		return inBundle ? inBundle : Resources.Load<GameObject>(path);
	}

	public static RuntimeAnimatorController getResourcesRAC(string path)
	{
		return Resources.Load<RuntimeAnimatorController>(path);
	}

	/// <summary>
	/// 对象本身及其所有子孙对象（含未激活的）。
	/// </summary>
	public static List<GameObject> getAllChild(GameObject obj)
	{
		List<GameObject> list = new List<GameObject>();
		foreach (Transform t in obj.GetComponentsInChildren<Transform>(true))
			list.Add(t.gameObject);
		return list;
	}

	public static string dateFormat(string format, int time)
	{
		return Singleton.Instance.func.dateFormat(format, time);
	}

	/// <summary>
	/// 32位小写十六进制MD5。
	/// </summary>
	public static string StrToMD5(string str)
	{
		return MD5Coder.ToMD5Hash(str);
	}

	/// <summary>
	/// Every key of propertyStr set to 0.
	/// </summary>
	public static JsonData initAddProperty()
	{
		JsonData jd = new JsonData();
		for (int i = 0; i < propertyStr.Length; i++)
			jd[propertyStr[i]] = 0.0;
		return jd;
	}

	/// <summary>
	/// Adds each numeric value of b to the same key of a, e.g. {heroCrit:0.1} + {heroCrit:0.05,
	/// towerAtkAdd:0.2} gives {heroCrit:0.15, towerAtkAdd:0.2}; returns a.
	/// </summary>
	public static JsonData propertyMerge(JsonData a, JsonData b)
	{
		if (b == null || !b.IsObject)
			return a;
		foreach (string key in b.Keys)
		{
			double add = double.Parse(b[key].ToString());
			a[key] = a.ContainsKey(key) ? double.Parse(a[key].ToString()) + add : add;
		}
		return a;
	}
}
