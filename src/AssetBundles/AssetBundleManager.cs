using UnityEngine;
using System.Collections;
using System.Collections.Generic;

namespace AssetBundles
{
	// Loaded assetBundle contains the references count which can be used to unload dependent assetBundles automatically.
	public class LoadedAssetBundle
	{
		public AssetBundle m_AssetBundle;
		public int m_ReferencedCount;

		public LoadedAssetBundle(AssetBundle assetBundle)
		{
			m_AssetBundle = assetBundle;
			m_ReferencedCount = 1;
		}
	}

	// Class takes care of loading assetBundle and its dependencies automatically, loading variants automatically.
	public class AssetBundleManager : MonoBehaviour
	{
		static AssetBundleManager m_Instance = null;
		static string m_BaseDownloadingURL = "";
		static AssetBundleManifest m_AssetBundleManifest = null;
		static Dictionary<string, LoadedAssetBundle> m_LoadedAssetBundles = new Dictionary<string, LoadedAssetBundle>();
		static Dictionary<string, string> m_DownloadingErrors = new Dictionary<string, string>();
		static List<string> m_DownloadingBundles = new List<string>();
		static List<AssetBundleLoadOperation> m_InProgressOperations = new List<AssetBundleLoadOperation>();
		static Dictionary<string, string[]> m_Dependencies = new Dictionary<string, string[]>();

		// The base downloading url which is used to generate the full downloading url with the assetBundle names.
		public static string BaseDownloadingURL
		{
			get { return m_BaseDownloadingURL; }
			set { m_BaseDownloadingURL = value; }
		}

		// AssetBundleManifest object which can be used to load the dependecies and check suitable assetBundle variants.
		public static AssetBundleManifest AssetBundleManifestObject
		{
			get { return m_AssetBundleManifest; }
			set { m_AssetBundleManifest = value; }
		}

		public static List<AssetBundleLoadOperation> InProgressOperations { get { return m_InProgressOperations; } }
		public static Dictionary<string, LoadedAssetBundle> LoadedAssetBundles { get { return m_LoadedAssetBundles; } }
		public static Dictionary<string, string> DownloadingErrors { get { return m_DownloadingErrors; } }
		public static List<string> DownloadingBundles { get { return m_DownloadingBundles; } }

		public static bool IsValid()
		{
			return m_Instance != null;
		}

		public static void CreateInstance(bool dontDestroyOnLoad)
		{
			var go = new GameObject("AssetBundleManager", typeof(AssetBundleManager));
			m_Instance = go.GetComponent<AssetBundleManager>();
			if (dontDestroyOnLoad)
				DontDestroyOnLoad(go);
		}

		public static string GetStreamingAssetsPath()
		{
			// On Android the path already carries its jar:file:// scheme.
			string path = Application.streamingAssetsPath;
			return path.Contains("://") ? path : "file://" + path;
		}

		// The manifest just written by AssetBundleUpdate is read from Application.persistentDataPath.
		public static void SetPersistentDataDirectory()
		{
			BaseDownloadingURL = "file://" + Application.persistentDataPath + "/";
		}

		public static void SetSourceAssetBundleURL(string absolutePath)
		{
			if (!absolutePath.EndsWith("/"))
				absolutePath += "/";
			BaseDownloadingURL = absolutePath + Utility.GetPlatformName() + "/";
		}

		// Get loaded AssetBundle, only return vaild object when all the dependencies are downloaded successfully.
		public static LoadedAssetBundle GetLoadedAssetBundle(string assetBundleName, out string error)
		{
			if (m_DownloadingErrors.TryGetValue(assetBundleName, out error))
				return null;

			LoadedAssetBundle bundle = null;
			m_LoadedAssetBundles.TryGetValue(assetBundleName, out bundle);
			if (bundle == null)
				return null;

			// No dependencies are recorded (or all the dependencies are loaded), return it.
			string[] dependencies = null;
			if (!m_Dependencies.TryGetValue(assetBundleName, out dependencies))
				return bundle;

			// Make sure all dependencies are loaded
			foreach (var dependency in dependencies)
			{
				if (m_DownloadingErrors.TryGetValue(dependency, out error))
					return null;

				// Wait all the dependent assetBundles being loaded.
				LoadedAssetBundle dependentBundle;
				m_LoadedAssetBundles.TryGetValue(dependency, out dependentBundle);
				if (dependentBundle == null)
					return null;
			}

			return bundle;
		}

		// Load AssetBundleManifest.
		public static AssetBundleLoadManifestOperation Initialize(string manifestAssetBundleName)
		{
			if (!IsValid())
				CreateInstance(true);

			LoadAssetBundle(manifestAssetBundleName, true);
			var operation = new AssetBundleLoadManifestOperation(manifestAssetBundleName, "AssetBundleManifest", typeof(AssetBundleManifest));
			m_InProgressOperations.Add(operation);
			return operation;
		}

		// Load AssetBundle and its dependencies.
		public static void LoadAssetBundle(string assetBundleName, bool isLoadingAssetBundleManifest = false)
		{
			if (!isLoadingAssetBundleManifest && m_AssetBundleManifest == null)
			{
				Debug.LogError("Please initialize AssetBundleManifest by calling AssetBundleManager.Initialize()");
				return;
			}

			// Check if the assetBundle has already been processed.
			bool isAlreadyProcessed = LoadAssetBundleInternal(assetBundleName, isLoadingAssetBundleManifest);

			// Load dependencies.
			if (!isAlreadyProcessed && !isLoadingAssetBundleManifest)
				LoadDependencies(assetBundleName);
		}

		// Remaps the asset bundle name to the best fitting asset bundle variant.
		public static string RemapVariantName(string assetBundleName)
		{
			string[] bundlesWithVariant = m_AssetBundleManifest.GetAllAssetBundlesWithVariant();
			string baseName = assetBundleName.Split('.')[0];

			// No variant is activated, so the first variant of the bundle is chosen.
			for (int i = 0; i < bundlesWithVariant.Length; i++)
			{
				if (bundlesWithVariant[i].Split('.')[0] == baseName)
				{
					Debug.LogWarning("Ambiguous asset bundle variant chosen because there was no matching active variant: " + bundlesWithVariant[i]);
					return bundlesWithVariant[i];
				}
			}
			return assetBundleName;
		}

		// Where we actuall call WWW to download the assetBundle.
		public static bool LoadAssetBundleInternal(string assetBundleName, bool isLoadingAssetBundleManifest = false)
		{
			// Already loaded.
			LoadedAssetBundle bundle = null;
			m_LoadedAssetBundles.TryGetValue(assetBundleName, out bundle);
			if (bundle != null)
			{
				bundle.m_ReferencedCount++;
				return true;
			}

			// Already downloading.
			if (m_DownloadingBundles.Contains(assetBundleName))
				return true;

			WWW download = null;
			string url = m_BaseDownloadingURL + assetBundleName;

			// For manifest assetbundle, always download it as we don't have hash for it.
			if (isLoadingAssetBundleManifest)
				download = new WWW(url);
			else
				download = WWW.LoadFromCacheOrDownload(url, m_AssetBundleManifest.GetAssetBundleHash(assetBundleName));

			m_InProgressOperations.Add(new AssetBundleDownloadFromWebOperation(assetBundleName, download));
			m_DownloadingBundles.Add(assetBundleName);

			return false;
		}

		// Where we get all the dependencies and load them all.
		public static void LoadDependencies(string assetBundleName)
		{
			if (m_AssetBundleManifest == null)
			{
				Debug.LogError("Please initialize AssetBundleManifest by calling AssetBundleManager.Initialize()");
				return;
			}

			// Get dependecies from the AssetBundleManifest object..
			string[] dependencies = m_AssetBundleManifest.GetAllDependencies(assetBundleName);
			if (dependencies.Length == 0)
				return;

			for (int i = 0; i < dependencies.Length; i++)
				dependencies[i] = RemapVariantName(dependencies[i]);

			// Record and load all dependencies.
			m_Dependencies.Add(assetBundleName, dependencies);
			for (int i = 0; i < dependencies.Length; i++)
				LoadAssetBundleInternal(dependencies[i], false);
		}

		// Unload assetbundle and its dependencies.
		public static void UnloadAssetBundle(string assetBundleName)
		{
			UnloadAssetBundleInternal(assetBundleName);
			UnloadDependencies(assetBundleName);
		}

		static void UnloadDependencies(string assetBundleName)
		{
			string[] dependencies = null;
			if (!m_Dependencies.TryGetValue(assetBundleName, out dependencies))
				return;

			// Loop dependencies.
			foreach (var dependency in dependencies)
				UnloadAssetBundleInternal(dependency);

			m_Dependencies.Remove(assetBundleName);
		}

		static void UnloadAssetBundleInternal(string assetBundleName)
		{
			string error;
			LoadedAssetBundle bundle = GetLoadedAssetBundle(assetBundleName, out error);
			if (bundle == null)
				return;

			if (--bundle.m_ReferencedCount == 0)
			{
				bundle.m_AssetBundle.Unload(false);
				m_LoadedAssetBundles.Remove(assetBundleName);
			}
		}

		void Update()
		{
			// Update all in progress operations
			for (int i = 0; i < m_InProgressOperations.Count;)
			{
				var operation = m_InProgressOperations[i];
				if (operation.Update())
				{
					i++;
				}
				else
				{
					m_InProgressOperations.RemoveAt(i);
					ProcessFinishedOperation(operation);
				}
			}
		}

		void ProcessFinishedOperation(AssetBundleLoadOperation operation)
		{
			AssetBundleDownloadOperation download = operation as AssetBundleDownloadOperation;
			if (download == null)
				return;

			if (string.IsNullOrEmpty(download.error))
				m_LoadedAssetBundles.Add(download.assetBundleName, download.assetBundle);
			else
				m_DownloadingErrors.Add(download.assetBundleName, string.Format("Failed downloading bundle {0} from {1}: {2}", download.assetBundleName, download.GetSourceURL(), download.error));

			m_DownloadingBundles.Remove(download.assetBundleName);
		}

		// Load asset from the given assetBundle.
		public static AssetBundleLoadAssetOperation LoadAssetAsync(string assetBundleName, string assetName, System.Type type)
		{
			assetBundleName = RemapVariantName(assetBundleName);
			LoadAssetBundle(assetBundleName);
			AssetBundleLoadAssetOperation operation = new AssetBundleLoadAssetOperationFull(assetBundleName, assetName, type);

			m_InProgressOperations.Add(operation);
			return operation;
		}
	}
}
