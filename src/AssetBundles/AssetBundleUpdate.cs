/*
 * Coordinates asset bundle updating and loading on top of AssetBundleManager. IEInit runs once per
 * process because its flags are static. It fetches a download base URL, refreshes the persisted
 * platform manifest when its MD5 differs from the remote version file, initializes the manager,
 * and reads a bundle-size table and the list of bundles shipped in streaming assets. Each
 * LoadAssets call runs IELoadAssets under a request key, which expands dependencies and finds
 * uncached bundles. Those bundles go to a streaming-copy queue or a confirmed network queue, then
 * get loaded while progress is polled. The object can be yielded on until State reaches Finsh.
 */
namespace AssetBundles {
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

	/// <summary>
	/// Because MoveNext returns true until IsDone, a coroutine that yields on an instance waits
	/// frame by frame until every request has ended and IECheckLoadAssetEnd has set the state to
	/// Finsh.
	/// </summary>
	public class AssetBundleUpdate : MonoBehaviour,IEnumerator {
	
		protected bool isInResetInit = false;
		
        /// <summary>
        /// Prefix for streaming-asset bundle copies, set by IEInit to the streaming assets path
        /// plus "/AssetBundles/"; IEDownloadStreamingAssetBundle appends bundle names to it.
        /// </summary>
        protected static string streamingAssetPath = string.Empty;
		/// <summary>
		/// Parsed from the second element of the remote version file and written into assetSizeDict
		/// under "assetbundleinfo" after that table is loaded.
		/// </summary>
		protected static int assetbundleinfoSize = 0;
        /// <summary>
        /// Cleared when the streaming "manifest" bundle cannot be read; while false, IELoadAssets
        /// sends every uncached bundle to the network queue.
        /// </summary>
        protected static bool useStreamingAssets = true;

        /// <summary>
        /// Bundle name to size, read as JSON from the assetbundleinfo text asset; used as progress
        /// weights. Lookups use the indexer, so a bundle missing from this table throws
        /// KeyNotFoundException wherever its size is read.
        /// </summary>
        protected static Dictionary<string, int> assetSizeDict = new Dictionary<string, int>();
        /// <summary>
        /// Bundles shipped under streaming assets, keyed by name; each entry's hash128 string is
        /// compared with the manifest hash before the copy is used.
        /// </summary>
        protected static Dictionary<string, StreamingAssetBundle> streamingAssets = new Dictionary<string, StreamingAssetBundle>();

		protected AssetBundleUpdateState m_State = AssetBundleUpdateState.None;

        /// <summary>
        /// True while one IELoadAssets call owns the progress-polling loop; other requests then
        /// wait on this flag instead of polling themselves.
        /// </summary>
        protected bool isInDownloadUpdate = false;
        /// <summary>
        /// Set by a waiting request so the owning polling loop makes at least one more pass and
        /// picks up the bundles that request added.
        /// </summary>
        protected bool hasInDownloadUpdateBreake = false;
		/// <summary>
		/// Guards IEDownloadStreamingAssetBundle so only one pass over the streaming queue runs at
		/// a time.
		/// </summary>
		protected bool isInStreamingDoloading = false;

        /// <summary>
        /// Network download confirmation. If it is already true when a request needs downloads, no
        /// prompt is shown and it stays true. If a prompt sets it, IELoadAssets resets it after use
        /// so the next request asks again.
        /// </summary>
        public bool downloadNetworkYes = false;
        public bool isInNetDoloading = false;

        /// <summary>
        /// Sum of assetSizeDict sizes for bundles newly queued for network download. It is reset to
        /// 0 by each request that finds uncached bundles, and it grows when streaming copies fail.
        /// </summary>
        public int newDownloadFromNetworkSize = 0;

        /// <summary>
        /// These three values are recomputed on every pass of IEDownloadNetworkAssetBundle from the
        /// waiting, active, failed and completed network bundles.
        /// </summary>
        public int currentNetDownloadSize = 0;
        public int totalNetDownloadSize = 0;
        public float netProgress = 0;

        /// <summary>
        /// Created through UpdateTestingUI.CreateUI when a request has no prompt coroutine
        /// registered; destroyed after a successful network download.
        /// </summary>
        public UpdateTestingUI testingUI = null;

        /// <summary>
        /// Streaming pipeline: names wait in m_StreamingDownloadWaiting, at most six are active in
        /// m_StreamingDownloadingWWWs, and they finish in the completed list or the error map.
        /// m_StreamingDownloadSize only records which names were already queued.
        /// </summary>
        protected List<string> m_StreamingDownloadWaiting = new List<string>();
        protected Dictionary<string, int> m_StreamingDownloadSize = new Dictionary<string, int>();
        protected Dictionary<string, WWW> m_StreamingDownloadingWWWs = new Dictionary<string, WWW>();
        protected List<string> m_StreamingClompletedDownloadWWWs = new List<string>();
        protected Dictionary<string, string> m_StreamingDownloadingErrors = new Dictionary<string, string>();
        /// <summary>
        /// Keys of requests that queued downloads which have not finished; the polling loop keeps
        /// waiting while this list is non-empty.
        /// </summary>
        protected List<string> newNetDownloadRequest = new List<string>();
        /// <summary>
        /// Network pipeline, mirroring the streaming one. m_NetDownloadingSize doubles as the set
        /// of names already queued and holds each bundle's estimated bytes received.
        /// </summary>
        protected List<string> m_NetDownloadWaiting = new List<string>();
        protected Dictionary<string, WWW> m_NetDownloadingWWWs = new Dictionary<string, WWW>();
        protected List<string> m_NetClompletedDownloadWWWs = new List<string>();
        protected Dictionary<string, string> m_NetDownloadingErrors = new Dictionary<string, string>();
        protected Dictionary<string, int> m_NetDownloadingSize = new Dictionary<string, int>();
		
		protected string m_error = string.Empty;

        /// <summary>
        /// Endpoint that returns the bundle download base URL; IEInit appends the channel id and
        /// application version as query parameters.
        /// </summary>
        private string downLoadUrl = "http://203.0.113.10/defend/cdn/GetUrlAll.php";
        protected string downloadUrl = string.Empty;
		
		/// <summary>
		/// Static, so it is shared by every instance; it is set true only at the very end of a
		/// successful IEInit.
		/// </summary>
		public static bool IsInitialize {
			get;
			protected set;
		}

		/// <summary>
		/// True from the start of IEInit; Awake checks it together with IsInitialize so that a
		/// second instance does not start another initialization.
		/// </summary>
		protected static bool IsInInitialize {
			get;
			set;
		}

        /// <summary>
        /// When true, the load and download coroutines skip waiting for IsInitialize.
        /// </summary>
        public bool ignoreInitialize {
            get;
            set;
        }
		
		public AssetBundleUpdateState State {
			get {
				return m_State;
			}
		}
		public string Error {
			get {
				return m_error;
			}
			protected set {
				m_error = value;
			}
		}
		
		/// <summary>
		/// Request key to its expanded, duplicate-free bundle list. Entries are removed by
		/// RemoveRequestDict, which also unloads the bundles, or by the cancel and error paths.
		/// IECheckLoadAssetEnd waits for this map to empty.
		/// </summary>
		protected Dictionary<string,string[]> requestDict = new Dictionary<string, string[]>();
		/// <summary>
		/// Bundles that IELoadAssets asked the manager to load, mapped to an estimated loaded size
		/// that the polling loop updates. It is replaced with an empty map when a request
		/// completes.
		/// </summary>
		public Dictionary<string, int> RequestDownloadAssetSizeDict = new Dictionary<string, int>();
		
		/// <summary>
		/// Total and current weights computed in each pass of the polling loop from assetSizeDict.
		/// </summary>
		public int cacheTotalDownloadSize {
			get;
			set;
		}
		public int cacheCurrentDownloadSize {
			get;
			set;
		}
		/// <summary>
		/// When the total weight is zero, progress counts as 1, so the polling loop then ends
		/// unless a download is active, a break was requested or network requests are pending.
		/// </summary>
		protected float cacheProgress {
			get {
				if(cacheTotalDownloadSize>0){
					return Mathf.Min(1, cacheCurrentDownloadSize/cacheTotalDownloadSize);
				}
				return 1;
			}
		}

        /// <summary>
        /// Exposes the failed network bundles and their messages, so a handler of
        /// OnDownloadNetWWWsError can inspect them before retrying with DownloadErrorNetWWWs.
        /// </summary>
        public Dictionary<string, string> NetDownloadingErrors
        {
            get
            {
                return m_NetDownloadingErrors;
            }
        }

        /// <summary>
        /// Handshake flag: the network loop clears it, raises OnDownloadNetWWWsError, and waits
        /// until a handler sets it true.
        /// </summary>
        public bool downloadNetErrorWWWs {
            get;
            set;
        }

        /// <summary>
        /// Per-request-key coroutine factories run before a network download; the coroutine is
        /// expected to set downloadNetworkYes, and the download is cancelled if that flag is still
        /// false when it ends.
        /// </summary>
        public Dictionary<string, System.Func<AssetBundleUpdate, IEnumerator>> OnNetRequestDownloadwork = new Dictionary<string, System.Func<AssetBundleUpdate, IEnumerator>>();

        /// <summary>
        /// Per-request-key callbacks receiving the request and the uncached bundle names; the
        /// returned array replaces both the request's bundle list and the request passed to later
        /// events.
        /// </summary>
        public Dictionary<string, System.Func<AssetBundleUpdate, string[], string[], string[]>> OnNetCompletedDownload = new Dictionary<string, System.Func<AssetBundleUpdate, string[], string[], string[]>>();

        /// <summary>
        /// All of these events are cleared by IECheckLoadAssetEnd once every request has ended, so
        /// subscribers must subscribe again for each batch of requests.
        /// </summary>
        public event System.Action<AssetBundleUpdate, string[], string> OnDownloadCompleted;
		public event System.Action<AssetBundleUpdate, string[], string> OnDownloadUpdate;
        public event System.Action<AssetBundleUpdate, string[], string> OnNetDownloadCancel;
        public event System.Action<AssetBundleUpdate, string[], string> OnAutoLoad;
        public event System.Action<AssetBundleUpdate, string> OnNetDownloadError;
        public event System.Action<AssetBundleUpdate> OnDownloadNetWWWsError;

		/// <summary>
		/// Creates the AssetBundleManager instance if none is valid yet. Initialization starts only
		/// when no instance has finished or started it, because the flags are static.
		/// </summary>
		void Awake () {
			if(!AssetBundleManager.IsValid()){
				AssetBundleManager.CreateInstance(true);
			}
			
			if(!IsInitialize && !IsInInitialize) {
				Init();
			}
		}

        void OnEnable()
        {
            // A flag still set at enable time means a polling loop was interrupted. The flag is
            // cleared, and each pending request is started again under its own key so one of them
            // becomes the new polling owner.
            if (isInDownloadUpdate)
            {
                isInDownloadUpdate = false;
                // The map is copied first because each restarted coroutine runs synchronously up
                // to its first yield and can write requestDict during the loop.
                foreach (var item in new List<KeyValuePair<string, string[]>>(requestDict))
                {
                    LoadAssets(item.Value, true, true, item.Key);
                }
            }
        }

        public static bool IsLoadLoadManager = false;

        /// <summary>
        /// Clears the static flags and the error, then runs the initialization sequence again.
        /// </summary>
        public void ResetInit()
        {
            IsInitialize = false;
            IsInInitialize = false;
            m_error = string.Empty;
            StopCoroutine(IEInit());
            Init();
        }

        public void Init()
        {
            StartCoroutine(IEInit());
        }
		
		/// <summary>
		/// Each network step sets m_State before waiting. On any failure Error records that state
		/// and the coroutine stops with IsInitialize still false, so waiting coroutines keep
		/// waiting unless ignoreInitialize is set or ResetInit runs.
		/// </summary>
		public IEnumerator IEInit(){
			IsInitialize = false;
			IsInInitialize = true;

            WWW req = null;

            string downLoadUrl1 = downLoadUrl + "?channelid=" + GameVO.isdk.getChannelID() + "&version=" + Application.version;

            Debug.Log("send to get download url:  " + downLoadUrl1);

            req = new WWW(downLoadUrl1);
            m_State = AssetBundleUpdateState.RequestDownloadURL;
            yield return req;
            if (!string.IsNullOrEmpty(req.error))
            {
                Error = string.Format("Error On State {0}, Net State {1}", m_State, req.error);
                yield break;
            }
            Debug.Log("get download url :" + req.text);
            // The response body is used unchanged as the manager's source bundle URL and kept in
            // downloadUrl.
            downloadUrl = req.text;
            AssetBundleManager.SetSourceAssetBundleURL(downloadUrl);
            req.Dispose();

			// version.txt is a JSON string array: element 0 is the expected MD5 of the platform
			// manifest file and element 1 the assetbundleinfo size, so a second element "2048"
			// gives assetbundleinfoSize 2048.
			req = new WWW(AssetBundleManager.BaseDownloadingURL + "version.txt");
			m_State = AssetBundleUpdateState.RequestBundleVersion;
			yield return req;
			if(!string.IsNullOrEmpty(req.error)){
				Error = string.Format("Error On State {0}, Net State {1}",m_State, req.error);
				yield break;
			}
			string[] md5 = null;
			try{
				md5 = LitJson.JsonMapper.ToObject<string[]>(req.text);
			}catch{
				Error = string.Format("Error On State {0}, Net State {1}",m_State, "Json Error");
				yield break;
			}
			// The platform manifest is persisted as a file named after the platform under
			// persistentDataPath.
			string assetBundleManifestPath = Application.persistentDataPath + "/" + Utility.GetPlatformName ();
			string _md5 = Utility.GetMD5(assetBundleManifestPath);
			assetbundleinfoSize = int.Parse (md5[1]);
            // A hash mismatch replaces the local manifest: the old file is deleted, the manifest
            // bundle is downloaded from the base URL and written to the same path, and the file is
            // hashed again.
            if (!object.Equals(md5[0],_md5))
            {
				if(System.IO.File.Exists(assetBundleManifestPath)){
					System.IO.File.Delete(assetBundleManifestPath);
					yield return null;
				}
                
                req.Dispose();
                req = new WWW(AssetBundleManager.BaseDownloadingURL + Utility.GetPlatformName());
                yield return req;
                if (req.bytes != null) {
					string _dir = System.IO.Path.GetDirectoryName(assetBundleManifestPath);
					if(!System.IO.Directory.Exists(_dir))
						System.IO.Directory.CreateDirectory(_dir);
					// The previous file was deleted above, so OpenOrCreate writes into an empty
					// file here.
					using(var fs = new System.IO.FileStream(assetBundleManifestPath,System.IO.FileMode.OpenOrCreate)){
						fs.Write(req.bytes,0,req.bytes.Length);
					}
	            }
				m_State = AssetBundleUpdateState.RequestDownloadBundleManifest;
				_md5 = Utility.GetMD5(assetBundleManifestPath);
				// The rewritten file must now match the remote hash, otherwise initialization
				// stops with the computed hash in the error text.
				if (! object.Equals (md5 [0],_md5)) {
					Error = string.Format("Error On State {0}, Net State MD5 Error:::{1}",m_State, _md5);
					yield break;
				}
                if (!string.IsNullOrEmpty(req.error))
                {
                    Error = string.Format("Error On State {0}, Net State {1}", m_State, req.error);
                    yield break;
                }
				req.Dispose();
            }
			
			AssetBundleManager.SetPersistentDataDirectory();

			// The manager loads the manifest from the persisted file, which is why the persistent
			// directory is selected first.
			AssetBundleLoadManifestOperation op = AssetBundleManager.Initialize (Utility.GetPlatformName ());
			m_State = AssetBundleUpdateState.RequestAssetBundleManagerInitialize;
			yield return StartCoroutine(op);
			if(!string.IsNullOrEmpty(op.DownloadingError)){
				Error = string.Format("Error On State {0}",m_State);
				yield break;
			}
			
			// Only the AssetBundleManifest object is needed from here on, so the manifest bundle
			// itself is released.
			AssetBundleManager.UnloadAssetBundle(Utility.GetPlatformName());

            AssetBundleManager.SetSourceAssetBundleURL(downloadUrl);
            yield return null;
			// The assetbundleinfo bundle holds a text asset of the same name whose JSON maps each
			// bundle name to its size.
			AssetBundleLoadAssetOperation assetOp = AssetBundleManager.LoadAssetAsync("assetbundleinfo","assetbundleinfo",typeof(TextAsset));
            m_State = AssetBundleUpdateState.LoadAssetBundleInfo;
			yield return StartCoroutine(assetOp);
			if(assetOp.GetAsset<TextAsset>() == null){
				Error = string.Format("Error On State {0}",m_State);
				yield break;
			}
            assetSizeDict = LitJson.JsonMapper.ToObject<Dictionary<string, int>>(assetOp.GetAsset<TextAsset>().text);
			// The remote version file's size replaces any table entry for assetbundleinfo itself.
			assetSizeDict["assetbundleinfo"] = assetbundleinfoSize;
            AssetBundleManager.UnloadAssetBundle("assetbundleinfo");

            useStreamingAssets = true;
            m_State = AssetBundleUpdateState.LoadStreamingAssetInfo;
            streamingAssetPath = AssetBundleManager.GetStreamingAssetsPath() + "/AssetBundles/";
            req.Dispose();
			// The streaming "manifest" bundle supplies the hash under which the "bundleinfo"
			// bundle is loaded through the cache; if it cannot be read, streaming copies are
			// disabled and initialization still succeeds.
			WWW www = new WWW(streamingAssetPath + "manifest");
			yield return www;
			if(!string.IsNullOrEmpty(www.error)){
				useStreamingAssets = false;
			}
			if(useStreamingAssets){
				AssetBundle _assetBundle = www.assetBundle;
				AssetBundleManifest manifest = _assetBundle.LoadAsset<AssetBundleManifest>("AssetBundleManifest");
				www.Dispose();
				www = WWW.LoadFromCacheOrDownload(streamingAssetPath + "bundleinfo",manifest.GetAssetBundleHash("bundleinfo"));
				// The manifest bundle is unloaded with its objects once the hash has been read
				// from it.
				_assetBundle.Unload(true);
				yield return www;
				if(!string.IsNullOrEmpty(www.error)){
					Error = string.Format("Error On State {0}",m_State);
					yield break;
				}
				TextAsset textAsset = www.assetBundle.LoadAsset<TextAsset>("StreamingAssetsBundleInfo");
				StreamingAssetBundleInfo streamAssetInfo = LitJson.JsonMapper.ToObject<StreamingAssetBundleInfo>(textAsset.text);
				for(int i = 0,max = streamAssetInfo.bundles.Count;i<max;i++){
                    // If a name appears twice in StreamingAssetsBundleInfo, the later entry
                    // replaces the earlier one.
                    streamingAssets[streamAssetInfo.bundles[i].name] = streamAssetInfo.bundles[i];
				}
				www.Dispose();
			}else{
			    www.Dispose();
			}
			
			IsInitialize = true;
			IsInInitialize = false;
		}
		
		/// <summary>
		/// Returns the names whose manifest hash is not cached for the base download URL plus the
		/// name, without repeats. For example ["a","b","a"] with only "b" cached gives ["a"].
		/// </summary>
		public string[] CheckAssetBundleVersion(string[] assetNames){
            List<string> newAssets = new List<string>();
			Dictionary<string,int> keys = new Dictionary<string,int>(); 
			for(int i = 0 , max = assetNames.Length;i<max;i++){
				int oldValue = 0;
				if(!keys.TryGetValue(assetNames[i],out oldValue)){
					if(!Caching.IsVersionCached(AssetBundleManager.BaseDownloadingURL + assetNames[i],AssetBundleManager.AssetBundleManifestObject.GetAssetBundleHash(assetNames[i]))){
						newAssets.Add(assetNames[i]);
						keys.Add(assetNames[i],0);
					}
				}
			}
			return newAssets.ToArray();
		}

        /// <summary>
        /// Each overload returns the key under which the request is tracked. Because the coroutine
        /// runs synchronously up to its first yield, per-key callbacks should be registered
        /// beforehand under a caller-chosen key.
        /// </summary>
        public string LoadAssets(string request, string key = "")
        {
            return LoadAssets(request, true, key);
        }

        public string LoadAssets(string request, bool checkCaching, string key = "")
        {
            return LoadAssets(new string[] { request }, checkCaching, true, key);
        }

        public string LoadAssets(string[] request, string key = "")
        {
            return LoadAssets(request, true, true, key);
        }
		
		public string LoadAssets(string[] request, bool checkCaching,bool loadDependencies, string key = "")
		{
            // An empty key is replaced by a new GUID string, so separate calls without keys never
            // share a requestDict entry.
            if (string.IsNullOrEmpty(key))
            {
                key = GetNewRequestGuid();
            }

			StartCoroutine(IELoadAssets(key,request,checkCaching, loadDependencies));
			return key;
		}

        /// <summary>
        /// Moves every failed network bundle back into the waiting queue and empties the error map.
        /// Their m_NetDownloadingSize entries are kept, so partial progress still counts while they
        /// are retried.
        /// </summary>
        public void DownloadErrorNetWWWs()
        {
            string[] errorNames = new string[m_NetDownloadingErrors.Count];
            m_NetDownloadingErrors.Keys.CopyTo(errorNames,0);
            m_NetDownloadingErrors = new Dictionary<string, string>();
            for (int i = 0; i < errorNames.Length; i++)
            {
                m_NetDownloadWaiting.Add(errorNames[i]);
            }
        }

        /// <summary>
        /// Copies queued streaming-asset bundles into Unity's cache by loading them through
        /// LoadFromCacheOrDownload with their manifest hash, at most six at a time, polling once
        /// per frame.
        /// </summary>
        public IEnumerator IEDownloadStreamingAssetBundle()
        {
            while (!IsInitialize && !ignoreInitialize)
            {
                yield return null;
            }
            // A second caller does not run its own pass; it waits for the running one, which
            // drains the same shared queue, and then returns.
            if (isInStreamingDoloading)
            {
                while (isInStreamingDoloading)
                {
                    yield return null;
                }
                yield break;
            }
            else
            {
                isInStreamingDoloading = true;
            }

            string url = null;

            m_State = AssetBundleUpdateState.StreamingDownload;
            while(m_StreamingDownloadWaiting.Count >0 || m_StreamingDownloadingWWWs.Count>0)
            {
                while(m_StreamingDownloadingWWWs.Count < 6 && m_StreamingDownloadWaiting.Count>0){
                    url = streamingAssetPath + m_StreamingDownloadWaiting[0];
                    WWW www = WWW.LoadFromCacheOrDownload(url, AssetBundleManager.AssetBundleManifestObject.GetAssetBundleHash(m_StreamingDownloadWaiting[0]));
                    m_StreamingDownloadingWWWs.Add(m_StreamingDownloadWaiting[0], www);
                    m_StreamingDownloadWaiting.RemoveAt(0);
                }
                List<string> downloadingWWWs = new List<string>();
                List<string> keysToRemove = new List<string>();
                foreach (var keyValue in m_StreamingDownloadingWWWs)
                {
                    WWW download = keyValue.Value;
                    // Finished and failed entries are first collected in keysToRemove, because the
                    // dictionary cannot be changed while it is being enumerated.
                    if (download.error != null)
                    {
                        m_StreamingDownloadingErrors.Add(keyValue.Key, string.Format("Failed downloading bundle {0} from {1}: {2}", keyValue.Key, download.url, download.error));
                        keysToRemove.Add(keyValue.Key);
                        Debug.LogError(m_StreamingDownloadingErrors[keyValue.Key]);
                    }
                    else if (download.isDone)
                    {
                        AssetBundle bundle = download.assetBundle;
			            // Only the cached copy is wanted, so the loaded bundle is released at once
			            // while the objects already taken from it stay valid.
			            bundle.Unload(false);
                        m_StreamingClompletedDownloadWWWs.Add(keyValue.Key);
                        keysToRemove.Add(keyValue.Key);
                    }
                    else
                    {
                        downloadingWWWs.Add(keyValue.Key);
                    }
                }
                foreach (string key in keysToRemove)
                {
                    WWW download = m_StreamingDownloadingWWWs[key];
                    m_StreamingDownloadingWWWs.Remove(key);
                    download.Dispose();
                }
                
                yield return null;
            }
            // A bundle whose streaming copy failed is queued for network download unless it is
            // already there, and its size is added to newDownloadFromNetworkSize.
            if (m_StreamingDownloadingErrors.Count > 0)
            {
                foreach (string errorBundle in m_StreamingDownloadingErrors.Keys)
                {
                    if (!m_NetDownloadingSize.ContainsKey(errorBundle))
                    {
                        m_NetDownloadingSize.Add(errorBundle,0);
                        newDownloadFromNetworkSize += assetSizeDict[errorBundle];
                        m_NetDownloadWaiting.Add(errorBundle);
                    }
                }
            }
            // The lists are replaced at the end, which is why IELoadAssets waits for this
            // coroutine before it queues more names.
            m_StreamingDownloadWaiting = new List<string>();
            m_StreamingClompletedDownloadWWWs = new List<string>();
            m_StreamingDownloadingWWWs = new Dictionary<string, WWW>();
            m_StreamingDownloadingErrors = new Dictionary<string, string>();
            isInStreamingDoloading = false;
        }

        /// <summary>
        /// Downloads queued bundles from the base URL into the cache, at most six at a time. The
        /// loop runs while any bundle is waiting, active or failed, so it ends only after every
        /// failure has been retried successfully.
        /// </summary>
        public IEnumerator IEDownloadNetworkAssetBundle()
        {
            while (!IsInitialize && !ignoreInitialize)
            {
                yield return null;
            }
            if (isInNetDoloading)
            {
                while (isInNetDoloading)
                {
                    yield return null;
                }
                yield break;
            }
            else
            {
                isInNetDoloading = true;
            }

            string url = null;

            m_State = AssetBundleUpdateState.NetWorkDownload;
            while (m_NetDownloadWaiting.Count > 0 || m_NetDownloadingWWWs.Count > 0 || m_NetDownloadingErrors.Count>0)
            {
                currentNetDownloadSize = 0;
                totalNetDownloadSize = 0;

                while (m_NetDownloadingWWWs.Count < 6 && m_NetDownloadWaiting.Count > 0)
                {
                    url = AssetBundleManager.BaseDownloadingURL + m_NetDownloadWaiting[0];
                    WWW www = WWW.LoadFromCacheOrDownload(url, AssetBundleManager.AssetBundleManifestObject.GetAssetBundleHash(m_NetDownloadWaiting[0]));
                    m_NetDownloadingWWWs.Add(m_NetDownloadWaiting[0], www);
                    m_NetDownloadWaiting.RemoveAt(0);
                }
                List<string> downloadingWWWs = new List<string>();
                List<string> keysToRemove = new List<string>();
                foreach (var keyValue in m_NetDownloadingWWWs)
                {
                    WWW download = keyValue.Value;

                    if (download.error != null)
                    {
                        m_NetDownloadingErrors.Add(keyValue.Key, string.Format("Failed downloading bundle {0} from {1}: {2}", keyValue.Key, download.url, download.error));
                        keysToRemove.Add(keyValue.Key);
                        Debug.LogError(m_NetDownloadingErrors[keyValue.Key]);
                        continue;
                    }

                    
                    // Estimated bytes received, truncated: progress 0.37 on a 1000-byte bundle
                    // stores 370. Failed entries skip this through the continue above and keep
                    // their last estimate.
                    m_NetDownloadingSize[keyValue.Key] = (int)(download.progress * assetSizeDict[keyValue.Key]);

                    if (download.isDone)
                    {
                        AssetBundle bundle = download.assetBundle;
                        bundle.Unload(false);
                        m_NetClompletedDownloadWWWs.Add(keyValue.Key);
                        keysToRemove.Add(keyValue.Key);
                    }
                    else
                    {
                        downloadingWWWs.Add(keyValue.Key);
                    }
                }
                foreach (string key in keysToRemove)
                {
                    WWW download = m_NetDownloadingWWWs[key];
                    m_NetDownloadingWWWs.Remove(key);
                    download.Dispose();
                }

                // Calculate Size
                for (int i = 0; i < m_NetDownloadWaiting.Count; i++)
                {
                    totalNetDownloadSize += assetSizeDict[m_NetDownloadWaiting[i]];
                }
                for (int i = 0; i < downloadingWWWs.Count; i++)
                {
                    currentNetDownloadSize += m_NetDownloadingSize[downloadingWWWs[i]];
                    totalNetDownloadSize += assetSizeDict[downloadingWWWs[i]];
                }
                foreach (string key in m_NetDownloadingErrors.Keys)
                {
                    currentNetDownloadSize += m_NetDownloadingSize[key];
                    totalNetDownloadSize += assetSizeDict[key];
                }
                for (int i = 0; i < m_NetClompletedDownloadWWWs.Count; i++)
                {
                    currentNetDownloadSize += m_NetDownloadingSize[m_NetClompletedDownloadWWWs[i]];
                    totalNetDownloadSize += assetSizeDict[m_NetClompletedDownloadWWWs[i]];
                }
                netProgress = (float)currentNetDownloadSize / (float)totalNetDownloadSize;
                yield return null;

                // Only failures remain. With a handler, the loop waits for downloadNetErrorWWWs.
                // If the handler merely sets the flag, the failures stay and the event is raised
                // again on a later pass; calling DownloadErrorNetWWWs first requeues them. Without
                // a handler they are requeued automatically.
                if (m_NetDownloadingErrors.Count > 0 && m_NetDownloadWaiting.Count == 0 && m_NetDownloadingWWWs.Count == 0)
                {
                    if (OnDownloadNetWWWsError != null)
                    {
                        downloadNetErrorWWWs = false;
                        OnDownloadNetWWWsError(this);
                        while (!downloadNetErrorWWWs)
                        {
                            yield return null;
                        }
                        downloadNetErrorWWWs = false;
                    }else{
                        DownloadErrorNetWWWs();
                    }
                }
            }

            // The error handler is cleared after each run, so it must be attached again for the
            // next network download.
            OnDownloadNetWWWsError = null;
            m_NetDownloadWaiting = new List<string>();
            m_NetClompletedDownloadWWWs = new List<string>();
            m_NetDownloadingWWWs = new Dictionary<string, WWW>();
            m_NetDownloadingSize = new Dictionary<string, int>();
            isInNetDoloading = false;
        }

        /// <summary>
        /// Waits until no request is tracked, then drops every callback and marks the state Finsh,
        /// which also ends any coroutine yielding on this object.
        /// </summary>
        private IEnumerator IECheckLoadAssetEnd()
        {
            while (requestDict.Count >0)
            {
                yield return null;
            }
			OnAutoLoad = null;
			OnDownloadCompleted = null;
			OnNetRequestDownloadwork = new Dictionary<string, System.Func<AssetBundleUpdate, IEnumerator>>();
			OnDownloadNetWWWsError = null;
			OnDownloadUpdate = null;
			OnNetCompletedDownload = new Dictionary<string, System.Func<AssetBundleUpdate, string[], string[], string[]>>();
			OnNetDownloadCancel = null;
			OnNetDownloadError = null;
            m_State = AssetBundleUpdateState.Finsh;
        }
		
		/// <summary>
		/// Runs one request: expands its bundles, makes sure uncached ones reach the cache from
		/// streaming copies or the network, starts loading, and then either owns the shared
		/// progress-polling loop or waits for its owner before firing the completion events.
		/// </summary>
		private IEnumerator IELoadAssets(string key ,string[] request,bool checkCaching, bool loadDependencies)
		{
            // The state moves to StartLoad only when idle, so a request arriving during another
            // one does not reset the running state.
            if (m_State == AssetBundleUpdateState.Finsh || m_State == AssetBundleUpdateState.None)
            {
                m_State = AssetBundleUpdateState.StartLoad;
            }
			
			while(!IsInitialize && !ignoreInitialize){
				yield return null;
			}

            string error = string.Empty;

            if (request != null && request.Length > 0) {
                if (loadDependencies)
                {
                    // With dependency loading, every dependency is appended after its parent and
                    // repeats are dropped; otherwise only repeats within the request are removed.
                    requestDict[key] = CheckAssetDependencies(request);
                }
                else
                {
                    requestDict[key] = RemoveSameRequest(request);
                }
                StopCoroutine(IECheckLoadAssetEnd());
                // The end watcher is (re)started so callbacks are cleared and the state becomes
                // Finsh once every request has left requestDict.
                StartCoroutine(IECheckLoadAssetEnd());

                if (checkCaching)
                {
                    string[] networkDownload = CheckAssetBundleVersion(requestDict[key]);
                    if (networkDownload.Length > 0)
                    {
                        // The streaming coroutine replaces its queues when it ends, so names added
                        // during a running pass would be lost; this waits for that pass first.
                        while (isInStreamingDoloading)
                        {
                            yield return null;
                        }
                        newDownloadFromNetworkSize = 0;
                        for (int i = 0; i < networkDownload.Length; i++)
                        {
                            bool _useStreamingAsset = false;
                            // A streaming copy is used only when its recorded hash equals the
                            // manifest hash; otherwise, or when streaming is disabled, the bundle
                            // goes to the network queue.
                            if (useStreamingAssets && streamingAssets.ContainsKey(networkDownload[i]))
                            {
                                Hash128 has128 = Hash128.Parse(streamingAssets[networkDownload[i]].hash128);
                                if (has128.Equals(AssetBundleManager.AssetBundleManifestObject.GetAssetBundleHash(networkDownload[i])))
                                {
                                    _useStreamingAsset = true;
                                    if (!m_StreamingDownloadSize.ContainsKey(networkDownload[i]))
                                    {
                                        m_StreamingDownloadSize.Add(networkDownload[i], 0);
                                        m_StreamingDownloadWaiting.Add(networkDownload[i]);
                                    }
                                }
                            }
                            // The m_NetDownloadingSize check keeps a bundle that is already queued
                            // by a concurrent request from being queued twice.
                            if (!_useStreamingAsset && !m_NetDownloadingSize.ContainsKey(networkDownload[i]))
                            {
                                m_NetDownloadingSize.Add(networkDownload[i], 0);
                                newDownloadFromNetworkSize += assetSizeDict[networkDownload[i]];
                                m_NetDownloadWaiting.Add(networkDownload[i]);
                            }
                        }
                        // Recording the key makes the polling loop wait until this request's
                        // downloads are resolved.
                        newNetDownloadRequest.Add(key);
                        if (m_StreamingDownloadWaiting.Count > 0)
                        {
                            // Streaming runs first because its failures are moved into the network
                            // queue checked next.
                            yield return StartCoroutine(IEDownloadStreamingAssetBundle());
                        }
                        if (m_NetDownloadWaiting.Count > 0)
                        {
                            bool _lastDNetYes = downloadNetworkYes;
                            if (!downloadNetworkYes)
                            {

                                // With no prompt coroutine registered for this key, the testing
                                // UI's WaitClick is registered and used as the prompt.
                                if (OnNetRequestDownloadwork == null || !OnNetRequestDownloadwork.ContainsKey(key) || OnNetRequestDownloadwork[key]==null)
                                {
                                    if (testingUI == null)
                                    {
                                        testingUI = UpdateTestingUI.CreateUI();
                                    }
                                    OnNetRequestDownloadwork[key] = testingUI.WaitClick;
                                    yield return StartCoroutine(OnNetRequestDownloadwork[key](this));
                                }
                                else
                                {
                                    yield return StartCoroutine(OnNetRequestDownloadwork[key](this));
                                }
                            }

                            if (downloadNetworkYes)
                            {
                                if (!_lastDNetYes)
                                {
                                    // Only a confirmation given by the prompt is consumed here; a
                                    // flag that was already true stays set for later requests.
                                    downloadNetworkYes = false;
                                }
                                yield return StartCoroutine(IEDownloadNetworkAssetBundle());
                                newNetDownloadRequest.Remove(key);
                                if (m_NetDownloadingErrors.Count > 0)
                                {
                                    Error = string.Format("Error State {0}, Bundle Count{1}", m_State, m_NetDownloadingErrors.Count);
                                    if (OnNetDownloadError != null)
                                    {
                                        OnNetDownloadError(this, key);
                                        OnNetDownloadError = null;
                                    }
                                    requestDict.Remove(key);
                                    Debug.LogError("Download net Asset Error Break");
                                    yield break;
                                }
                                if (testingUI != null)
                                {
                                    GameObject.Destroy(testingUI.gameObject);
                                    testingUI = null;
                                }

                                // The callback's result becomes the bundle list loaded below and
                                // the request passed to the completion events.
                                if (OnNetCompletedDownload.ContainsKey(key))
                                    requestDict[key] = request = OnNetCompletedDownload[key](this, request, networkDownload);
                            }
                            else
                            {
                                // Declined download: the request is forgotten and
                                // OnNetDownloadCancel fires; nothing was loaded for it yet, so
                                // there is nothing to unload.
                                requestDict.Remove(key);
                                newNetDownloadRequest.Remove(key);
                                if (OnNetDownloadCancel != null)
                                {
                                    OnNetDownloadCancel(this, request, key);
                                }
                                yield break;
                            }
                        }
                        else
                        {
                            // All uncached bundles came from streaming copies, so no prompt is
                            // needed.
                            newNetDownloadRequest.Remove(key);
                            if (OnNetCompletedDownload.ContainsKey(key))
                                requestDict[key] = request = OnNetCompletedDownload[key](this, request, networkDownload);
                        }
                    }else{
                        if (OnNetCompletedDownload.ContainsKey(key))
                            requestDict[key] = request = OnNetCompletedDownload[key](this, request, networkDownload);
                    }
                }

                // Only names with a valid hash in the manifest are loaded; any other name is
                // skipped silently.
                m_State = AssetBundleUpdateState.DownloadCaching;
                int outSize = 0;
                LoadedAssetBundle bundle = null;
                for (int i = 0; i < requestDict[key].Length; i++)
                {
		            if(AssetBundleManager.AssetBundleManifestObject.GetAssetBundleHash(requestDict[key][i]).isValid)
		            {
                        if (AssetBundleManager.GetLoadedAssetBundle(requestDict[key][i],out error) == null)
                        {

                            // A stale manager error for this bundle is removed so the load below
                            // can try again.
                            if (!string.IsNullOrEmpty(error))
                            {
                                AssetBundleManager.DownloadingErrors.Remove(requestDict[key][i]);
                            }

                            // A bundle the manager reports back as false gets its dependencies
                            // loaded as well, and either way it is tracked in
                            // RequestDownloadAssetSizeDict with an estimate of 0 while it is still
                            // downloading.
                            if (!AssetBundleManager.LoadAssetBundleInternal(requestDict[key][i]))
                            {
                                AssetBundleManager.LoadDependencies(requestDict[key][i]);
                                if (!RequestDownloadAssetSizeDict.TryGetValue(requestDict[key][i], out outSize))
                                {
                                    RequestDownloadAssetSizeDict[requestDict[key][i]] = 0;
                                }
                            }
                            else
                            {
                                if (AssetBundleManager.DownloadingBundles.Contains(requestDict[key][i]))
                                {
                                    if (!RequestDownloadAssetSizeDict.TryGetValue(requestDict[key][i], out outSize))
                                    {
                                        RequestDownloadAssetSizeDict[requestDict[key][i]] = 0;
                                    }
                                }
                            }
                        }
                        else
                        {
                            // An already loaded bundle gets its reference count raised for this
                            // request, matching the single UnloadAssetBundle call made per name in
                            // RemoveRequestDict.
                            AssetBundleManager.LoadedAssetBundles.TryGetValue(requestDict[key][i], out bundle);
                            if (bundle != null)
                            {
                                bundle.m_ReferencedCount++;
                            }
                            else
                            {
                                Debug.LogErrorFormat("Bundle::: {0}  Is Null", requestDict[key][i]);
                            }
                        }
		            }
	            }
            }
            else
            {
                // An empty request is still registered with an empty list, so it finishes through
                // the same completion path.
                requestDict[key] = new string[0];
                StopCoroutine(IECheckLoadAssetEnd());
                StartCoroutine(IECheckLoadAssetEnd());
            }

            
			
			// Another request owns the polling loop: the break flag forces it to poll again with
			// this request's bundles, and OnDownloadUpdate is forwarded each frame until it
			// finishes. If the owner ended with an error, this request is unloaded and dropped.
			if(isInDownloadUpdate){
                hasInDownloadUpdateBreake = true;
				while(isInDownloadUpdate)
				{
					if (OnDownloadUpdate != null) OnDownloadUpdate(this, request,key);
					yield return null;
					
				}
				if(!string.IsNullOrEmpty(Error)){
                    RemoveRequestDict(key);
					yield break;
				}
			}else{
				isInDownloadUpdate = true;
                if (RequestDownloadAssetSizeDict.Count > 0)
                {
                    bool _hasWWWDownloading = false;
                    bool _hasWWWError = false;
                    string[] _request = new string[RequestDownloadAssetSizeDict.Count];
                    do
                    {
                        // While any request still has streaming or network downloads pending, the
                        // owner just waits a frame.
                        if(newNetDownloadRequest.Count>0){
                            yield return null;
                        }
                        else
                        {
                        hasInDownloadUpdateBreake = false;

                        cacheTotalDownloadSize = 0;
                        cacheCurrentDownloadSize = 0;
                        _request = new string[RequestDownloadAssetSizeDict.Count];
                        RequestDownloadAssetSizeDict.Keys.CopyTo(_request, 0);
                        _hasWWWDownloading = false;
                        // Download operations still in progress are indexed by bundle name for the
                        // per-bundle checks below.
                        Dictionary<string, AssetBundleDownloadOperation> downloadOpsDict = new Dictionary<string, AssetBundleDownloadOperation>();
                        for (int i = 0; i < AssetBundleManager.InProgressOperations.Count; i++)
                        {
                            AssetBundleDownloadOperation downloadOp = AssetBundleManager.InProgressOperations[i] as AssetBundleDownloadOperation;
                            if (downloadOp != null)
                            {
                                downloadOpsDict[downloadOp.assetBundleName] = downloadOp;
                            }
                        }
                        for (int i = 0; i < _request.Length; i++)
                        {
                            // Loaded bundles count their full size; bundles in no category add
                            // only to the total.
                            int size = assetSizeDict[_request[i]];
                            if (AssetBundleManager.LoadedAssetBundles.ContainsKey(_request[i]))
                            {
                                cacheCurrentDownloadSize += size;
                            }
                            else if (downloadOpsDict.ContainsKey(_request[i]))
                            {
                                _hasWWWDownloading = true;

                                if (string.IsNullOrEmpty(downloadOpsDict[_request[i]].error))
                                {
                                    float _size = -10f;
                                    AssetBundleDownloadFromWebOperation downloadOp = downloadOpsDict[_request[i]] as AssetBundleDownloadFromWebOperation;
                                    if (downloadOp != null)
                                    {
                                        if (string.IsNullOrEmpty(downloadOp.www.error))
                                        {
                                            _size = downloadOp.www.progress * size;
                                        }
                                        else
                                        {
                                            _size = -1;
                                        }
                                    }
                                    // With no error on the web download, the estimate becomes 99.9
                                    // percent of the size, so 1000 gives 999 and an unfinished
                                    // bundle never counts as complete. An operation that is not a
                                    // web download leaves _size at -10 and the estimate unchanged.
                                    if(_size >= 0){
                                        int __size = (int)(0.999f * size);
                                        RequestDownloadAssetSizeDict[_request[i]] = __size;
                                        cacheCurrentDownloadSize += __size;
                                    }
                                }
                                else
                                {
                                    // An operation that reports an error contributes its last
                                    // stored estimate.
                                    cacheCurrentDownloadSize += RequestDownloadAssetSizeDict[_request[i]];
                                }
                            }
                            else if (AssetBundleManager.DownloadingErrors.ContainsKey(_request[i]))
                            {

                                // A manager error on any tracked bundle fails the whole request
                                // after this frame's update event.
                                _hasWWWError = true;
                                cacheCurrentDownloadSize += RequestDownloadAssetSizeDict[_request[i]];
                            }
                            cacheTotalDownloadSize += assetSizeDict[_request[i]];
                        }
                        if (OnDownloadUpdate != null)
                        {
                            OnDownloadUpdate(this, request, key);
                        }

                        yield return null;
                        if (_hasWWWError)
                        {
                            Error = string.Format("Error On State {0}", m_State);
                            isInDownloadUpdate = false;
                            RemoveRequestDict(key);
                            yield break;
                        }
                        }
                    } while (!Mathf.Approximately(cacheProgress, 1) || _hasWWWDownloading || hasInDownloadUpdateBreake || newNetDownloadRequest.Count>0);
              
                }
				isInDownloadUpdate = false;
			}
			// OnAutoLoad receives the expanded bundle list, while OnDownloadCompleted receives the
			// request as given or as replaced by OnNetCompletedDownload.
			if(OnAutoLoad != null)
			{
                OnAutoLoad(this, requestDict[key], key);
			}
			if(OnDownloadCompleted != null)
			{
				OnDownloadCompleted(this, request, key);
			}
            // The tracking map is shared by all requests and is replaced once a request completes.
            if (RequestDownloadAssetSizeDict.Count > 0)
            {
                RequestDownloadAssetSizeDict = new Dictionary<string, int>();
            }
            RemoveRequestDict(key);
		}

        /// <summary>
        /// The key must be present, since requestDict[key] is read before removal; the last removal
        /// marks the state Finsh.
        /// </summary>
        private void RemoveRequestDict(string key) 
        {
            for (int i = 0; i < requestDict[key].Length; i++)
            {
                AssetBundleManager.UnloadAssetBundle(requestDict[key][i]);
            }

            requestDict.Remove(key);
            if (requestDict.Count == 0)
            {
                m_State = AssetBundleUpdateState.Finsh;
            }
        }

		/// <summary>
		/// Depth-first expansion with repeats dropped. If GetAllDependencies("ui") returns
		/// ["font","atlas"], the input ["ui"] gives ["ui","font","atlas"], and recursing into font
		/// and atlas adds nothing already seen.
		/// </summary>
		public string[] CheckAssetDependencies(string[] assets){
			List<string> newAssets = new List<string>();
			Dictionary<string, int> keys = new Dictionary<string, int>(); 
			CheckAssetDependencies(assets,newAssets,keys,0);
			return newAssets.ToArray();
		}
		
		
		/// <summary>
		/// keysOutValue serves only as the out target of TryGetValue; the keys map is what prevents
		/// revisiting names and endless recursion on cycles.
		/// </summary>
		protected void CheckAssetDependencies(string[] assets,List<string> newAssets ,Dictionary<string, int> keys,int keysOutValue){
			for(int i = 0 , max = assets.Length;i<max;i++){
				if(!keys.TryGetValue(assets[i],out keysOutValue)){
					newAssets.Add(assets[i]);
					keys.Add(assets[i],0);
					string[] dependencies = AssetBundleManager.AssetBundleManifestObject.GetAllDependencies(assets[i]);
					CheckAssetDependencies(dependencies,newAssets,keys,keysOutValue);
				}
			}
		}

        public string GetNewRequestGuid()
        {
            return System.Guid.NewGuid().ToString();
        }

        /// <summary>
        /// Returns an empty array for an unknown key rather than null.
        /// </summary>
        public string[] GetRequest(string key)
        {
            
            if (requestDict.ContainsKey(key))
            {
                return requestDict[key];
            }
            return new string[0];
        }

        /// <summary>
        /// Null gives an empty array; an array without repeats is returned as the same instance,
        /// while ["a","b","a"] gives a new array of two names.
        /// </summary>
        public string[] RemoveSameRequest(string[] request)
        {
            if (request == null)
            {
                return new string[0];
            }
            if (request.Length > 1)
            {
                Dictionary<string, int> interimDict = new Dictionary<string, int>();
                for (int i = 0; i < request.Length; i++)
                {
                    if (!interimDict.ContainsKey(request[i]))
                    {
                        interimDict.Add(request[i],0);
                    }
                }
                if (interimDict.Count != request.Length)
                {
                    request = new string[interimDict.Count];
                    interimDict.Keys.CopyTo(request,0);
                }
            }
            return request;
        }

        /// <summary>
        /// Current is always null, so Unity resumes a yielding coroutine on the next frame until
        /// MoveNext returns false.
        /// </summary>
        public object Current
        {
            get { return null; }
        }

        public bool MoveNext()
        {
            return !IsDone();
        }

        public void Reset()
        {
        
        }
        public bool IsDone()
        {
            return m_State == AssetBundleUpdateState.Finsh;
        }

        /// <summary>
        /// Active network downloads are disposed when the object is destroyed.
        /// </summary>
        public void OnDestroy()
        {
            OnAutoLoad = null;
			OnDownloadCompleted = null;
			OnNetRequestDownloadwork = null;
			OnDownloadNetWWWsError = null;
			OnDownloadUpdate = null;
			OnNetCompletedDownload = null;
			OnNetDownloadCancel = null;
			OnNetDownloadError = null;
            foreach (var item in m_NetDownloadingWWWs)
            {
                Debug.Log("Dispose WWW :::" + item.Value.url);
                item.Value.Dispose();
            }
        }

        /// <summary>
        /// Adding the component through the GameObject constructor runs Awake at once, which starts
        /// initialization when no other instance has started it.
        /// </summary>
        public static AssetBundleUpdate CreateUpdate(bool dontDestroyOnLoad = false)
        {
            GameObject go = new GameObject("AssetBundleUpdate", typeof(AssetBundleUpdate));

            AssetBundleUpdate abu = go.GetComponent<AssetBundleUpdate>();
            if (dontDestroyOnLoad)
            {
                DontDestroyOnLoad(abu.gameObject);
            }
            return abu;
        }

        /// <summary>
        /// Matches the OnNetCompletedDownload signature; it ignores its inputs and returns the
        /// dependency-expanded list of two fixed bundle names, which then replaces the request's
        /// bundles.
        /// </summary>
        public static string[] LoadFirstAssets(AssetBundleUpdate abu, string[] request, string[] netDownload)
        {
            return abu.CheckAssetDependencies(new string[] { "loadmanager/resources", "db" });
        }
    }

}
