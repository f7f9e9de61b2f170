using UnityEngine;

/// <summary>
/// 系统面板打开. Opens the panel of a system (buy gold, gems or stamina, achievements, relics, the hero,
/// tower and fairy info) under the given parent, from the prefab "prefab/firstPanel/" + its SystemType.
/// currOpen is the panel opened last and isOpenType its type; the buy panels reset both when they close,
/// and a panel of the type still open is not opened a second time.
/// </summary>
public static class SystemOpen
{
	public enum SystemType
	{
		BuyGems,
		BuyGold,
		BuyAction,
		Achieve,
		Relics,
		PropertyRoleInfo,
		PropertyTowerInfo,
		PropertyFairyInfo
	}

	public const int TYPE_NORMAL = -1;

	public static GameObject currOpen;

	public static int isOpenType = TYPE_NORMAL;

	public static void SelectType(SystemType t, GameObject parent)
	{
		if (currOpen != null && isOpenType == (int)t)
		{
			return;
		}
		GameObject prefab = Resources.Load<GameObject>("prefab/firstPanel/" + t);
		currOpen = Object.Instantiate(prefab);
		currOpen.transform.SetParent(parent.transform, false);
		isOpenType = (int)t;
	}

	/// <summary>
	/// Closes the open panel, before a fight starts.
	/// </summary>
	public static void cleanObj()
	{
		if (currOpen != null)
		{
			Object.Destroy(currOpen);
		}
		currOpen = null;
		isOpenType = TYPE_NORMAL;
	}
}
