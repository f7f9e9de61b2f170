/*
 * These operations can be yielded from a coroutine. MoveNext keeps the enumerator going while
 * IsDone is false, and Current is always null. Progress comes only from Update, which
 * AssetBundleManager calls on its in-progress list and which returns false when the operation may
 * be dropped. A download operation turns its finished WWW into a LoadedAssetBundle or an error
 * exactly once. The full asset operation waits until GetLoadedAssetBundle hands back the bundle,
 * then starts an async asset load. The manifest operation stores the loaded manifest in
 * AssetBundleManager.AssetBundleManifestObject.
 */
using UnityEngine;
using System.Collections;

namespace AssetBundles
{
	public abstract class AssetBundleLoadOperation : IEnumerator
	{
		public object Current
		{
			get { return null; }
		}

		/// <summary>
		/// MoveNext only checks IsDone. It never calls Update, so a yielded operation finishes only
		/// if Update is being driven elsewhere.
		/// </summary>
		public bool MoveNext()
		{
			return !IsDone();
		}

		public void Reset()
		{
		}

		abstract public bool Update();

		abstract public bool IsDone();
	}

	public abstract class AssetBundleDownloadOperation : AssetBundleLoadOperation
	{
		bool done;

		public string assetBundleName { get; private set; }
		public LoadedAssetBundle assetBundle { get; protected set; }
		public string error { get; protected set; }

		protected abstract bool downloadIsDone { get; }
		protected abstract void FinishDownload();

		public override bool Update()
		{
			// The done flag makes FinishDownload run once, on the first Update after the WWW
			// reports it is done. After that, Update returns false.
			if (!done && downloadIsDone)
			{
				FinishDownload();
				done = true;
			}

			return !done;
		}

		public override bool IsDone()
		{
			return done;
		}

		public abstract string GetSourceURL();

		public AssetBundleDownloadOperation(string assetBundleName)
		{
			this.assetBundleName = assetBundleName;
		}
	}

	public class AssetBundleDownloadFromWebOperation : AssetBundleDownloadOperation
	{
		public WWW www;
		string m_Url;

		public AssetBundleDownloadFromWebOperation(string assetBundleName, WWW www)
			: base(assetBundleName)
		{
			if (www == null)
				throw new System.ArgumentNullException("www");
			m_Url = www.url;
			this.www = www;
		}

		/// <summary>
		/// A null www counts as finished, because FinishDownload clears www after it reads a bundle
		/// from it.
		/// </summary>
		protected override bool downloadIsDone { get { return (www == null) || www.isDone; } }

		protected override void FinishDownload()
		{
			error = www.error;
			if (!string.IsNullOrEmpty(error))
				return;

			AssetBundle bundle = www.assetBundle;
			// A download that succeeds but yields no bundle is still recorded as an error under
			// this bundle's name.
			if (bundle == null)
				error = string.Format("{0} is not a valid asset bundle.", assetBundleName);
			else
				assetBundle = new LoadedAssetBundle(bundle);

			www.Dispose();
			www = null;
		}

		public override string GetSourceURL()
		{
			return m_Url;
		}
	}

	public abstract class AssetBundleLoadAssetOperation : AssetBundleLoadOperation
	{
		public abstract T GetAsset<T>() where T : UnityEngine.Object;
	}

	public class AssetBundleLoadAssetOperationFull : AssetBundleLoadAssetOperation
	{
		protected string m_AssetBundleName;
		protected string m_AssetName;
		protected string m_DownloadingError;
		protected System.Type m_Type;
		protected AssetBundleRequest m_Request = null;

		public AssetBundleLoadAssetOperationFull(string bundleName, string assetName, System.Type type)
		{
			m_AssetBundleName = bundleName;
			m_AssetName = assetName;
			m_Type = type;
		}

		public override T GetAsset<T>()
		{
			if (m_Request != null && m_Request.isDone)
				return m_Request.asset as T;
			else
				return null;
		}

		// Returns true if more Update calls are required.
		public override bool Update()
		{
			// Once the asset request exists, Update stops asking to be polled. IsDone then follows
			// the request's own isDone.
			if (m_Request != null)
				return false;

			LoadedAssetBundle bundle = AssetBundleManager.GetLoadedAssetBundle(m_AssetBundleName, out m_DownloadingError);
			if (bundle != null)
			{
				m_Request = bundle.m_AssetBundle.LoadAssetAsync(m_AssetName, m_Type);
				return false;
			}
			else
			{
				return true;
			}
		}

		public override bool IsDone()
		{
			// Return if meeting downloading error.
			// m_DownloadingError might come from the dependency downloading.
			if (m_Request == null && !string.IsNullOrEmpty(m_DownloadingError))
			{
				Debug.LogError(m_DownloadingError);
				return true;
			}

			return m_Request != null && m_Request.isDone;
		}
	}

	public class AssetBundleLoadManifestOperation : AssetBundleLoadAssetOperationFull
	{
		public string DownloadingError
		{
			get { return m_DownloadingError; }
		}

		public AssetBundleLoadManifestOperation(string bundleName, string assetName, System.Type type)
			: base(bundleName, assetName, type)
		{
		}

		public override bool Update()
		{
			// The base call starts the asset request once the manifest bundle is loaded. This
			// override keeps polling until that request has finished and the manifest has been
			// published.
			base.Update();

			if (m_Request != null && m_Request.isDone)
			{
				AssetBundleManager.AssetBundleManifestObject = GetAsset<AssetBundleManifest>();
				return false;
			}
			else
				return true;
		}
	}
}
