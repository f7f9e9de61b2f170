/*
 * Loads the three boot bundles under the "logo" tag, then waits frame by frame until each is
 * reported loaded before initialising the database. isOk turns true only after that and is reset
 * on each Start.
 */
using System.Collections;
using UnityEngine;
using AssetBundles;

/// <summary>
/// 启动场景：检查并加载 db、language、loadmanager/resources 资源包，完成后初始化数据库，Cover 等待 isOk。
/// </summary>
public class LogoScript : MonoBehaviour
{
	public static bool isInit;
	public static bool isOk;

	static readonly string[] bootBundles = { "db", "language", "loadmanager/resources" };

	void Start()
	{
		isOk = false;
		LoadManager.LoadAssetBundle(bootBundles, "logo", null, null, (abu, names) => StartCoroutine(waitLoaded()));
	}

	IEnumerator waitLoaded()
	{
		string error;
		foreach (string name in bootBundles)
		{
			while (AssetBundleManager.GetLoadedAssetBundle(name, out error) == null)
			{
				yield return null;
			}
		}
		AssetBundleUpdate.IsLoadLoadManager = true;
		Singleton.Instance.InitDB();
		isOk = true;
	}
}
