/*
 * When something calls Update, this operation reports whether the named bundle is ready. A bundle
 * counts as ready only once it and every dependency recorded for it are loaded. It stops polling
 * when the bundle is ready or when an error has been recorded for the bundle or a dependency. On
 * success, onCompleted runs once. After that, the getters read assets straight from the loaded
 * AssetBundle. Before success, or after a failure, every getter returns null.
 */
using UnityEngine;
using System;
using AssetBundles;

/// <summary>
/// LoadManager 的AssetBundle加载操作:由AssetBundleManager驱动,包(及依赖)加载完成后调用一次onCompleted,之后从包中取资源
/// </summary>
public class AssetBundleLoadAssetOperationLoadManager : AssetBundleLoadOperation
{
    public string assetBundleName { get; private set; }
    public Action<AssetBundleLoadAssetOperationLoadManager> onCompleted;

    private LoadedAssetBundle bundle;
    private string downloadingError;

    public AssetBundleLoadAssetOperationLoadManager(string assetBundleName)
    {
        this.assetBundleName = assetBundleName;
    }

    /// <summary>
    /// 还需要继续Update返回true
    /// </summary>
    public override bool Update()
    {
        // After success or failure, Update returns false straight away. The error is therefore
        // logged only once, and onCompleted is not looked at again.
        if (IsDone())
        {
            return false;
        }
        // This stays null until the bundle and all its recorded dependencies are loaded.
        // downloadingError is set when the bundle or any dependency has failed.
        bundle = AssetBundleManager.GetLoadedAssetBundle(assetBundleName, out downloadingError);
        if (bundle != null)
        {
            if (onCompleted != null)
            {
                // The callback is cleared before it is invoked. It then runs at most once, even if
                // Update is called again from inside it.
                Action<AssetBundleLoadAssetOperationLoadManager> action = onCompleted;
                onCompleted = null;
                action(this);
            }
            return false;
        }
        // On failure, bundle stays null. IsDone becomes true through the error alone, so the asset
        // getters keep returning null.
        if (!string.IsNullOrEmpty(downloadingError))
        {
            Debug.LogError(downloadingError);
            return false;
        }
        return true;
    }

    public override bool IsDone()
    {
        return bundle != null || !string.IsNullOrEmpty(downloadingError);
    }

    public UnityEngine.Object GetAsset(string asset)
    {
        return bundle == null ? null : bundle.m_AssetBundle.LoadAsset(asset);
    }

    public T GetAsset<T>(string asset) where T : UnityEngine.Object
    {
        return bundle == null ? null : bundle.m_AssetBundle.LoadAsset<T>(asset);
    }

    public UnityEngine.Object[] GetAllAssets()
    {
        return bundle == null ? null : bundle.m_AssetBundle.LoadAllAssets();
    }

    public T[] GetAllAssets<T>() where T : UnityEngine.Object
    {
        return bundle == null ? null : bundle.m_AssetBundle.LoadAllAssets<T>();
    }

    public AssetBundleRequest GetAssetAsync(string asset)
    {
        return bundle == null ? null : bundle.m_AssetBundle.LoadAssetAsync(asset, typeof(UnityEngine.Object));
    }

    public AssetBundleRequest GetAssetAsync<T>(string asset) where T : UnityEngine.Object
    {
        return bundle == null ? null : bundle.m_AssetBundle.LoadAssetAsync<T>(asset);
    }

    public AssetBundleRequest GetAllAssetsAsync()
    {
        return bundle == null ? null : bundle.m_AssetBundle.LoadAllAssetsAsync();
    }

    public AssetBundleRequest GetAllAssetsAsync<T>() where T : UnityEngine.Object
    {
        return bundle == null ? null : bundle.m_AssetBundle.LoadAllAssetsAsync<T>();
    }
}
