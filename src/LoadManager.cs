/*
 * Loads scenes, Resources assets and AssetBundle assets through one persistent singleton
 * MonoBehaviour. Scene loads queue Unity async operations. DoLoadLevelUpdate, polled from Update
 * and FixedUpdate, averages their progress and then runs the stored completion action. Resource
 * requests wait in LoadResourcesRequestDict until DoResourcesUpdate caches each finished asset by
 * path and runs its callback and any batch callback. Unloading first collects cached objects into
 * removeSuccessList with GetRemoveSuccestList, and RemoveSuccessResources then drops them from the
 * cache. Bundle access uses static maps from bundle name to load operation and from operation to
 * the group names holding it. Helpers share scratch fields such as tempArrayObj and tempI, whose
 * values matter only within one call.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;
using System.Linq;
using AssetBundles;

/// <summary>
/// 资源载入管理器
/// </summary>
public partial class LoadManager : MonoBehaviour
{
    /// <summary>
    /// Cached singleton, set by Awake or by the Instance getter; every static entry point below
    /// reaches the manager through it.
    /// </summary>
    private static LoadManager instance;
    //UI
    private LoadProgressUI loadSceneUI;     //UI
    /// <summary>
    /// Progress UI for resource loads and for LoadLevelAsyncN scene loads; Awake creates it hidden
    /// from the LoadResources prefab.
    /// </summary>
    private LoadProgressUI loadResourcesUI; //UI
    /// <summary>
    /// Single listener set by SetProgress; DoLoadLevelUpdate calls it with the averaged scene-load
    /// progress on every poll while operations are queued.
    /// </summary>
    private System.Action<float> ProgressAction;
    //加载场景
    private System.Action loadLevelAction;  //加载完成场景
    /// <summary>
    /// Every scene operation started by the LoadLevel methods, polled together; the list is cleared
    /// only once all of them report isDone.
    /// </summary>
    private List<AsyncOperation> loadLevelAsyncOperation = new List<AsyncOperation>();
    //临时
    private int tempI;
    private string tempStr = string.Empty;
    private int tempIndex;
    private bool tempBool;
    private UnityEngine.Object tempObj;
    private UnityEngine.Object[] tempArrayObj;
    private UnityEngine.Object[] tempArrayObj2;
    private string[] tempArrayStr;
    private List<string> tempListStr;
    private List<UnityEngine.Object> tempListObj;
    /// <summary>
    /// Path of the object GetRemoveSuccestList is currently examining, read from
    /// successReqObjectDict.
    /// </summary>
    private string _getRSLPath = string.Empty;
    //----------
    //等待加载的资源队列  在外部名称，需要加载的真实名称，加载请求
    private Dictionary<string, List<MResourceRequest>> LoadResourcesRequestDict = new Dictionary<string, List<MResourceRequest>>();
    /// <summary>
    /// Set whenever a Resources load is started and cleared by DoResourcesUpdate once
    /// LoadResourcesRequestDict is empty, so polling stops when nothing is pending.
    /// </summary>
    private bool doResourcesUpdate;
    /// <summary>
    /// Set by every scene load; DoLoadLevelUpdate also requires at least one queued operation
    /// before it does any work.
    /// </summary>
    private bool doLoadLevelUpdate;
    //指定加载后删除列表
    private List<UnityEngine.Object> removeSuccessList = new List<UnityEngine.Object>();
    //成功加载的Object  首先是建一个当前加载对象，根据path区分，再根据Type找到符合条件的Object.  需要满足Size不为空
    private Dictionary<string, UnityEngine.Object[]> successResourcesRequestDict = new Dictionary<string, UnityEngine.Object[]>();
    //加载的对象与路径
    private Dictionary<UnityEngine.Object, string> successReqObjectDict = new Dictionary<UnityEngine.Object, string>();
    /// <summary>
    /// Count of in-flight async loads per path and type. While an entry exists for an object's path
    /// and runtime type, GetRemoveSuccestList leaves that object in the cache.
    /// </summary>
    private List<LoadReflection> loadReflections = new List<LoadReflection>();
    //得到对象的引用
    private Dictionary<UnityEngine.Object, string[]> successReqObjectReflections = new Dictionary<UnityEngine.Object, string[]>();

    /// <summary>
    /// Batch callbacks keyed by the GUID tag of a multi-path load; DoResourcesUpdate runs and
    /// removes one when the last pending request carrying that tag is delivered.
    /// </summary>
    private Dictionary<string, Action> groupCompletedAction = new Dictionary<string, Action>();

    //延时删除
    private float doDelayUnloadUnusedAssetsTtime;

    //运行属性
    /// <summary>
    /// 获得单例
    /// </summary>
    public static LoadManager Instance
    {
        get
        {
            // object.Equals compares references here, so the lookup runs only while no instance
            // has been assigned; reading this property is what creates the manager on first use.
            if (object.Equals(instance, null))
            {
                // Reuses a LoadManager already placed in a scene before building a new one.
                instance = GameObject.FindObjectOfType<LoadManager>();
                if (object.Equals(instance, null))
                {
                    GameObject Tinstance = new GameObject("LoadManager");
                    Tinstance.name = "LoadManager";
                    // AddComponent runs Awake immediately, which also assigns instance and builds
                    // both progress UIs.
                    instance = Tinstance.AddComponent<LoadManager>();
                }
            }
            return instance;
        }
    }

    /// <summary>
    /// 场景加载UI(只读)
    /// </summary>
    public LoadProgressUI LoadSceneUI
    {
        get
        {
            return loadSceneUI;
        }
    }
    /// <summary>
    /// 资源加载UI(只读)
    /// </summary>
    public LoadProgressUI LoadResourcesUI
    {
        get
        {
            return loadResourcesUI;
        }
    }
    //方法

    void Awake()
    {
        // A second LoadManager destroys its own GameObject and leaves the existing singleton in
        // place; the surviving one persists across scene loads.
        if (instance && instance != this)
        {
            GameObject.Destroy(gameObject);
            return;
        }
        DontDestroyOnLoad(gameObject);
        instance = this;
        string loadManagerBundleKey = string.Empty;
        GameObject loadManagerObj = null;
        // Both UI prefabs come from the already loaded loadmanager/resources bundle, so
        // AssetBundleUpdate must have loaded it before anything first touches Instance.
        if (AssetBundleUpdate.IsLoadLoadManager)
        {
            // Loads the LoadScene prefab; the LoadProgressUI on its instance becomes the
            // scene-loading UI.
            loadManagerObj = AssetBundleManager.GetLoadedAssetBundle("loadmanager/resources", out loadManagerBundleKey).m_AssetBundle.
                LoadAsset<GameObject>("LoadScene");
        }
        else
        {
            Debug.LogError("AssetBundleUpdate.IsLoadLoadManager Must Load First");
        }
        GameObject go = Instantiate(loadManagerObj) as GameObject;
        loadSceneUI = go.GetComponent<LoadProgressUI>();
        // Hidden until a load calls StartProgress on it.
        loadSceneUI.gameObject.SetActive(false);
        // Kept across scene loads so it survives the very scene change whose progress it displays.
        DontDestroyOnLoad(loadSceneUI);

        if (AssetBundleUpdate.IsLoadLoadManager)
        {
            // The second prefab, LoadResources, supplies the UI used for resource loads and for
            // LoadLevelAsyncN.
            loadManagerObj = AssetBundleManager.GetLoadedAssetBundle("loadmanager/resources", out loadManagerBundleKey).m_AssetBundle.
                LoadAsset<GameObject>("LoadResources");
        }
        else
        {
            Debuger.LogError("AssetBundleUpdate.IsLoadLoadManager Must Load First");
        }
        go = Instantiate(loadManagerObj) as GameObject;
        loadResourcesUI = go.GetComponent<LoadProgressUI>();
        loadResourcesUI.gameObject.SetActive(false);
        DontDestroyOnLoad(loadResourcesUI);
    }

    /// <summary>
    /// 初始化
    /// </summary>
    public void Init()
    {
    }

    /// <summary>
    /// 开始加载
    /// </summary>
    /// <param name="indext"></param>
    /// <param name="action"></param>
    public static AsyncOperation LoadLevelAsync(int indext)
    {
        // Defaults: no completion action, scene UI shown.
        return LoadLevelAsync(indext, null, true);
    }
    /// <summary>
    /// 开始加载
    /// </summary>
    /// <param name="indext"></param>
    /// <param name="action"></param>
    public static AsyncOperation LoadLevelAsync(int indext, Action action)
    {
        return LoadLevelAsync(indext, action, true);
    }
    /// <summary>
    /// 开始加载
    /// </summary>
    /// <param name="indext"></param>
    /// <param name="action"></param>
    public static AsyncOperation LoadLevelAsync(int indext, Action action, bool isShowUI)
    {
        // Reading Instance finds or creates the manager. Init has an empty body, so this call only
        // forces that creation; the other static entry points repeat the same pattern.
        if (object.Equals(instance, null))
        {
            Instance.Init();
        }
        return Instance.M_LoadLevelAsync(indext, action, isShowUI);
    }
    /// <summary>
    /// 得到加载进度
    /// </summary>
    /// <param name="indext"></param>
    /// <param name="action"></param>
    private AsyncOperation M_LoadLevelAsync(int indext, Action action, bool isShowUI)
    {
        // Enables the polling in DoLoadLevelUpdate that reports progress and runs the completion
        // action.
        doLoadLevelUpdate = true;
        // Single-mode load by build index, which replaces the currently open scenes when it
        // activates.
        AsyncOperation ao = Application.LoadLevelAsync(indext);
        // Queued alongside any scene operations still pending, and the completion action waits for
        // all of them.
        loadLevelAsyncOperation.Add(ao);
        if (isShowUI)
        {
            // A Level-type handle with weight 1 lets the scene UI read progress directly from the
            // operation.
            LoadingProgressInfo loadHandle = loadSceneUI.AddHandle(LoadingProgressInfo.ProgressType.Level, null, null, 1f);
            loadHandle.levelAsync = ao;
            loadSceneUI.StartProgress();
        }
        // Only one completion action is kept, so a later scene load replaces this one before it
        // runs.
        loadLevelAction = action;
        // The last element is the operation added just above.
        return loadLevelAsyncOperation[loadLevelAsyncOperation.Count - 1];
    }
    /// <summary>
    /// 开始加载
    /// </summary>
    /// <param name="indext"></param>
    /// <param name="action"></param>
    public static AsyncOperation LoadLevelAsync(string levelName)
    {
        return LoadLevelAsync(levelName, null, true);
    }
    /// <summary>
    /// 开始加载
    /// </summary>
    /// <param name="indext"></param>
    /// <param name="action"></param>
    public static AsyncOperation LoadLevelAsync(string levelName, Action action)
    {
        return LoadLevelAsync(levelName, action, true);
    }
    /// <summary>
    /// 开始加载
    /// </summary>
    /// <param name="indext"></param>
    /// <param name="action"></param>
    public static AsyncOperation LoadLevelAsync(string levelName, Action action, bool isShowUI)
    {
        if (object.Equals(instance, null))
        {
            Instance.Init();
        }
        return Instance.M_LoadLevelAsync(levelName, action, isShowUI);
    }
    /// <summary>
    /// 得到加载进度
    /// </summary>
    /// <param name="indext"></param>
    /// <param name="action"></param>
    private AsyncOperation M_LoadLevelAsync(string levelName, Action action, bool isShowUI)
    {
        // Same steps as the index overload, with the scene chosen by name.
        doLoadLevelUpdate = true;
        AsyncOperation ao = Application.LoadLevelAsync(levelName);
        loadLevelAsyncOperation.Add(ao);
        if (isShowUI)
        {
            LoadingProgressInfo loadHandle = loadSceneUI.AddHandle(LoadingProgressInfo.ProgressType.Level, null, null, 1f);
            loadHandle.levelAsync = ao;
            loadSceneUI.StartProgress();
        }
        loadLevelAction = action;
        return loadLevelAsyncOperation[loadLevelAsyncOperation.Count - 1];
    }
    /// <summary>
    /// 开始加载
    /// </summary>
    /// <param name="levelName"></param>
    /// <param name="action"></param>
    public static AsyncOperation LoadLevelAsyncN(string levelName, Action action)
    {
        return LoadLevelAsyncN(levelName, action, true);
    }
    /// <summary>
    /// 开始加载
    /// </summary>
    /// <param name="levelName"></param>
    /// <param name="action"></param>
    public static AsyncOperation LoadLevelAsyncN(string levelName, Action action, bool isShowUI)
    {
        // There is no explicit null check here, but reading Instance creates the manager anyway.
        return Instance.M_LoadLevelAsyncN(levelName, action, isShowUI);
    }
    /// <summary>
    /// 得到加载进度
    /// </summary>
    /// <param name="indext"></param>
    /// <param name="action"></param>
    private AsyncOperation M_LoadLevelAsyncN(string levelName, Action action, bool isShowUI)
    {
        doLoadLevelUpdate = true;
        AsyncOperation ao = Application.LoadLevelAsync(levelName);
        loadLevelAsyncOperation.Add(ao);
        if (isShowUI)
        {
            // Differs from M_LoadLevelAsync only in reporting to the resources UI instead of the
            // scene UI.
            LoadingProgressInfo loadHandle = loadResourcesUI.AddHandle(LoadingProgressInfo.ProgressType.Level, null, null, 1f);
            loadHandle.levelAsync = ao;
            loadResourcesUI.StartProgress();
        }
        loadLevelAction = action;
        return loadLevelAsyncOperation[loadLevelAsyncOperation.Count - 1];
    }
    /// <summary>
    /// 开始加载
    /// </summary>
    /// <param name="indext"></param>
    /// <param name="action"></param>
    public static AsyncOperation LoadLevelAdditiveAsync(int indext, Action action)
    {
        // Additive loads show the scene UI by default.
        return LoadLevelAdditiveAsync(indext, action, true);
    }
    /// <summary>
    /// 开始加载
    /// </summary>
    /// <param name="indext"></param>
    /// <param name="action"></param>
    public static AsyncOperation LoadLevelAdditiveAsync(int indext, Action action, bool isShowUI)
    {
        if (object.Equals(instance, null))
        {
            Instance.Init();
        }
        return Instance.M_LoadLevelAdditiveAsync(indext, action, isShowUI);
    }
    /// <summary>
    /// 得到加载进度
    /// </summary>
    /// <param name="indext"></param>
    /// <param name="action"></param>
    private AsyncOperation M_LoadLevelAdditiveAsync(int indext, Action action, bool isShowUI)
    {
        doLoadLevelUpdate = true;
        // Additive load: the scene is added to those already open instead of replacing them.
        AsyncOperation ao = Application.LoadLevelAdditiveAsync(indext);
        loadLevelAsyncOperation.Add(ao);
        if (isShowUI)
        {
            LoadingProgressInfo loadHandle = loadSceneUI.AddHandle(LoadingProgressInfo.ProgressType.Level, null, null, 1f);
            loadHandle.levelAsync = ao;
            loadSceneUI.StartProgress();
        }
        loadLevelAction = action;
        return loadLevelAsyncOperation[loadLevelAsyncOperation.Count - 1];
    }
    /// <summary>
    /// 开始加载
    /// </summary>
    /// <param name="indext"></param>
    /// <param name="action"></param>
    public static AsyncOperation LoadLevelAdditiveAsync(string levelName, Action action)
    {
        return LoadLevelAdditiveAsync(levelName, action, true);
    }
    /// <summary>
    /// 开始加载
    /// </summary>
    /// <param name="indext"></param>
    /// <param name="action"></param>
    public static AsyncOperation LoadLevelAdditiveAsync(string levelName, Action action, bool isShowUI)
    {
        if (object.Equals(instance, null))
        {
            Instance.Init();
        }
        return Instance.M_LoadLevelAdditiveAsync(levelName, action, isShowUI);
    }
    /// <summary>
    /// 得到加载进度
    /// </summary>
    /// <param name="indext"></param>
    /// <param name="action"></param>
    private AsyncOperation M_LoadLevelAdditiveAsync(string levelName, Action action, bool isShowUI)
    {
        doLoadLevelUpdate = true;
        // Additive load by name; otherwise identical to the index overload.
        AsyncOperation ao = Application.LoadLevelAdditiveAsync(levelName);
        loadLevelAsyncOperation.Add(ao);
        if (isShowUI)
        {
            LoadingProgressInfo loadHandle = loadSceneUI.AddHandle(LoadingProgressInfo.ProgressType.Level, null, null, 1f);
            loadHandle.levelAsync = ao;
            loadSceneUI.StartProgress();
        }
        loadLevelAction = action;
        return loadLevelAsyncOperation[loadLevelAsyncOperation.Count - 1];
    }
    /// <summary>
    /// 开始加载
    /// </summary>
    /// <param name="indexts">需要加载的Scene</param>
    /// <param name="action"></param>
    public static void LoadLevelAdditiveAsync(int[] indexts, Action action)
    {
        // Shows the scene UI for every scene in the array by default.
        LoadLevelAdditiveAsync(indexts, action, true);
    }
    /// <summary>
    /// 开始加载
    /// </summary>
    /// <param name="indexts">需要加载的Scene</param>
    /// <param name="action"></param>
    public static void LoadLevelAdditiveAsync(int[] indexts, Action action, bool isShowUI)
    {
        if (object.Equals(instance, null))
        {
            Instance.Init();
        }
        Instance.M_LoadLevelAdditiveAsync(indexts, action, isShowUI);
    }
    /// <summary>
    /// 得到加载进度
    /// </summary>
    /// <param name="indext"></param>
    /// <param name="action"></param>
    private void M_LoadLevelAdditiveAsync(int[] indexts, Action action, bool isShowUI)
    {
        doLoadLevelUpdate = true;
        // Each scene gets its own operation and, when the UI is shown, its own progress handle, so
        // the UI tracks all of them.
        for (int i = 0; i < indexts.Length; i++)
        {
            AsyncOperation ao = Application.LoadLevelAdditiveAsync(indexts[i]);
            loadLevelAsyncOperation.Add(ao);
            if (isShowUI)
            {
                LoadingProgressInfo loadHandle = loadSceneUI.AddHandle(LoadingProgressInfo.ProgressType.Level, null, null, 1f);
                loadHandle.levelAsync = ao;
            }
        }
        if (isShowUI)
        {
            // StartProgress runs once, after every handle has been added.
            loadSceneUI.StartProgress();
        }
        // The single action runs after every queued operation finishes. With an empty array
        // nothing is queued, so the action runs only if some other scene operation is already
        // pending.
        loadLevelAction = action;
    }
    /// <summary>
    /// 开始加载
    /// </summary>
    /// <param name="indexts">需要加载的Scene</param>
    /// <param name="action"></param>
    public static void LoadLevelAdditiveAsync(string[] levelNames, Action action)
    {
        LoadLevelAdditiveAsync(levelNames, action, true);
    }
    /// <summary>
    /// 开始加载
    /// </summary>
    /// <param name="indexts">需要加载的Scene</param>
    /// <param name="action"></param>
    public static void LoadLevelAdditiveAsync(string[] levelNames, Action action, bool isShowUI)
    {
        if (object.Equals(instance, null))
        {
            Instance.Init();
        }
        Instance.M_LoadLevelAdditiveAsync(levelNames, action, isShowUI);
    }
    /// <summary>
    /// 得到加载进度
    /// </summary>
    /// <param name="indext"></param>
    /// <param name="action"></param>
    private void M_LoadLevelAdditiveAsync(string[] levelNames, Action action, bool isShowUI)
    {
        doLoadLevelUpdate = true;
        // Same as the index-array overload, with scenes chosen by name.
        for (int i = 0; i < levelNames.Length; i++)
        {
            AsyncOperation ao = Application.LoadLevelAdditiveAsync(levelNames[i]);
            loadLevelAsyncOperation.Add(ao);
            if (isShowUI)
            {
                LoadingProgressInfo loadHandle = loadSceneUI.AddHandle(LoadingProgressInfo.ProgressType.Level, null, null, 1f);
                loadHandle.levelAsync = ao;
            }
        }
        if (isShowUI)
        {
            loadSceneUI.StartProgress();
        }
        loadLevelAction = action;
    }

    /// <summary>
    /// 获得资源,加载过后会缓存，如果不需要了，需要自己删除该缓存。
    /// </summary>
    /// <param name="path"></param>
    public static T LoadResources<T>(string path) where T : UnityEngine.Object
    {
        // An empty key means no owner is recorded for the cached object.
        return LoadResources<T>(string.Empty, path);
    }
    /// <summary>
    /// 获得资源,加载过后会缓存，如果不需要了，需要自己删除该缓存。bundleName只是用来记录.key是保留一个你自己要记录的一个字符串,超过两个则每个都记录
    /// </summary>
    /// <param name="path"></param>
    public static T LoadResources<T>(string key, string path) where T : UnityEngine.Object
    {
        if (object.Equals(instance, null))
        {
            Instance.Init();
        }
        // Cache hit first: returns the first object cached under the path whose runtime type is
        // exactly T.
        T resource = instance.M_GetResources<T>(path);
        if (resource)
        {
            return resource;
        }
        else
        {
            // Synchronous load on a miss. A found asset is cached under the path and key; a
            // missing one returns null and caches nothing.
            resource = Resources.Load<T>(path);
            if (resource)
            {
                instance.AddSuccessResource<T>(key, path, resource);
            }
            return resource;
        }
    }

    /// <summary>
    /// 异步加载资源,加载过后会缓存，如果不需要了，需要自己删除该缓存。
    /// 得到对象oject用变量获取
    /// </summary>
    /// <param name="path"></param>
    /// <param name="action"></param>
    public static ResourceRequest LoadResourcesAsync<T>(string path, Action<UnityEngine.Object> action) where T : UnityEngine.Object
    {
        // Shows the resources UI by default.
        return LoadResourcesAsync<T>(path, action, true);
    }
    /// <summary>
    /// 异步加载资源,加载过后会缓存，如果不需要了，需要自己删除该缓存。
    /// 得到对象oject用变量获取
    /// </summary>
    /// <param name="path"></param>
    /// <param name="action"></param>
    public static ResourceRequest LoadResourcesAsync<T>(string path, Action<UnityEngine.Object> action, bool showUI) where T : UnityEngine.Object
    {
        if (object.Equals(instance, null))
        {
            Instance.Init();
        }
        // Single-path overloads without a key record no owner.
        return Instance.M_LoadResourcesAsync<T>(string.Empty, path, action, showUI);
    }
    /// <summary>
    /// 异步加载资源,加载过后会缓存，如果不需要了，需要自己删除该缓存。
    /// 得到对象oject用变量获取
    /// </summary>
    /// <param name="key">is AssetBundle name or other tip</param>
    /// <param name="path"></param>
    /// <param name="action"></param>
    public static ResourceRequest LoadResourcesAsync<T>(string key, string path, Action<UnityEngine.Object> action, bool showUI) where T : UnityEngine.Object
    {
        if (object.Equals(instance, null))
        {
            Instance.Init();
        }
        return instance.M_LoadResourcesAsync<T>(key, path, action, showUI);
    }
    /// <summary>
    /// 异步加载资源,加载过后会缓存，如果不需要了，需要自己删除该缓存。
    /// </summary>
    /// <param name="_path">路径</param>
    /// <param name="_action">完成后的动作</param>
    private ResourceRequest M_LoadResourcesAsync<T>(string key, string _path, Action<UnityEngine.Object> _action, bool isShowUI) where T : UnityEngine.Object
    {
        ResourceRequest rr = null;
        // A null request means an object of type T is already cached under the path, so no load is
        // started.
        rr = AddNewLoadResourcesRequest<T>(key, _path, _action, isShowUI, string.Empty);
        if (rr != null)
        {
            // Enables polling; DoResourcesUpdate delivers the asset to _action once the request is
            // done.
            doResourcesUpdate = true;
            if (isShowUI)
            {
                loadResourcesUI.StartProgress(0.5f);
            }
            // Counts the in-flight load so an unload pass does not drop an object of this path and
            // type while the load is still running.
            AddLoadReflection<T>(_path);
        }
        else
        {
            // Already cached: the callback runs synchronously, before this method returns null,
            // and a non-empty key is recorded as an owner.
            if (_action != null)
            {
                _action(M_GetResources<T>(_path, key));
            }
        }
        return rr;
    }
    /// <summary>
    /// 加载多个资源
    /// </summary>
    /// <param name="paths"></param>
    public static ResourceRequest[] LoadResourcesAsync<T>(string[] paths) where T : UnityEngine.Object
    {
        // No per-asset callback and no batch callback; the UI is shown.
        return LoadResourcesAsync<T>(paths, null, null, true);
    }
    /// <summary>
    /// 加载多个资源
    /// </summary>
    /// <param name="_paths"></param>
    /// <param name="_action"></param>
    public static ResourceRequest[] LoadResourcesAsync<T>(string[] _paths, Action allCompletedAction) where T : UnityEngine.Object
    {
        return LoadResourcesAsync<T>(_paths, null, allCompletedAction, true);
    }
    /// <summary>
    /// 加载多个资源
    /// </summary>
    /// <param name="_paths"></param>
    /// <param name="_action"></param>
    public static ResourceRequest[] LoadResourcesAsync<T>(string[] _paths, Action<UnityEngine.Object> action, Action allCompletedAction) where T : UnityEngine.Object
    {
        return LoadResourcesAsync<T>(_paths, action, allCompletedAction, true);
    }
    /// <summary>
    /// 加载多个资源
    /// </summary>
    /// <param name="_paths"></param>
    /// <param name="_action"></param>
    public static ResourceRequest[] LoadResourcesAsync<T>(string[] _paths, Action<UnityEngine.Object> action, Action allCompletedAction, bool isShowUI) where T : UnityEngine.Object
    {
        if (object.Equals(instance, null))
        {
            Instance.Init();
        }
        // Without a key, no owner is recorded for the loaded objects.
        return instance.M_LoadResourcesAsync<T>(string.Empty, _paths, action, allCompletedAction, isShowUI);
    }
    /// <summary>
    /// 加载多个资源
    /// </summary>
    /// <param name="_paths"></param>
    /// <param name="_action"></param>
    public static ResourceRequest[] LoadResourcesAsync<T>(string key, string[] _paths, Action<UnityEngine.Object> action, Action allCompletedAction, bool isShowUI) where T : UnityEngine.Object
    {
        if (object.Equals(instance, null))
        {
            Instance.Init();
        }
        return instance.M_LoadResourcesAsync<T>(key, _paths, action, allCompletedAction, isShowUI);
    }
    /// <summary>
    /// 加载多个资源
    /// </summary>
    /// <param name="_paths"></param>
    /// <param name="_action"></param>
    private ResourceRequest[] M_LoadResourcesAsync<T>(string key, string[] _paths, Action<UnityEngine.Object> action, Action allCompletedAction, bool isShowUI) where T : UnityEngine.Object
    {
        // Tags every request of this batch so DoResourcesUpdate can tell when all of them have
        // been delivered.
        string multiTag = System.Guid.NewGuid().ToString();
        List<ResourceRequest> list_rr = new List<ResourceRequest>();
        // Number of paths that still need loading, reduced below for each path already cached.
        int tempMaxCount = _paths.Length;
        int i = 0;
        List<string> list_temp_str = new List<string>();
        for (i = 0; i < _paths.Length; i++)
        {
            string _path = _paths[i];
            ResourceRequest rr = AddNewLoadResourcesRequest<T>(key, _path, action, isShowUI, multiTag);
            if (rr != null)
            {
                doResourcesUpdate = true;
                list_rr.Add(rr);
                AddLoadReflection<T>(_path);
            }
            else
            {
                // Cached paths are collected here and delivered after the loop.
                tempMaxCount--;
                list_temp_str.Add(_paths[i]);
            }
        }
        // Paths already cached receive their callback synchronously here, through LoadResources,
        // which finds them in the cache.
        if (null != action)
        {
            for (i = 0; i < list_temp_str.Count; i++)
            {
                action(LoadResources<T>(key, list_temp_str[i]));
            }
            action = null;
        }

        // Example: three paths with two already cached leave tempMaxCount at 1, so
        // allCompletedAction is stored under the tag and runs when the third load is delivered.
        // With every path cached, or an empty array, it runs right here.
        if (tempMaxCount <= 0)
        {
            if (null != allCompletedAction)
            {
                allCompletedAction();
            }
        }
        else
        {
            if (null != allCompletedAction)
            {
                groupCompletedAction[multiTag] = allCompletedAction;
            }
        }

        if (isShowUI)
        {
            loadResourcesUI.StartProgress(0.5f);
        }

        // Holds only the requests that were started or shared; cached paths have no entry, so the
        // array can be shorter than _paths.
        return list_rr.ToArray();
    }
    /// <summary>
    /// 加载记录
    /// </summary>
    /// <param name="_path"></param>
    private void AddLoadReflection<T>(string _path) where T : UnityEngine.Object
    {
        // Matches on both path and requested type, so loads of one path as two types are counted
        // separately.
        LoadReflection loadRefl = loadReflections.Find(x => x.path == _path && x.type == typeof(T));
        if (loadRefl != null)
        {
            // Each additional in-flight load of the same pair raises the count;
            // RemoveLoadReflection lowers it on completion.
            loadRefl.reflTimes++;
        }
        else
        {
            loadReflections.Add(new LoadReflection()
            {
                path = _path,
                type = typeof(T),
                reflTimes = 1
            });
        }
    }
    /// <summary>
    /// 减少加载记录
    /// </summary>
    /// <param name="_path"></param>
    private void RemoveLoadReflection<T>(string _path, T _type) where T : Type
    {
        int index = -1;
        // Looks up the pair by the request's stored type; an unknown pair is ignored.
        index = loadReflections.FindIndex(x => x.path == _path && x.type == _type);
        if (index >= 0)
        {
            LoadReflection t = loadReflections[index];
            t.reflTimes--;
            // The entry disappears at zero, which lets GetRemoveSuccestList release the object
            // again.
            if (t.reflTimes <= 0)
            {
                loadReflections.Remove(t);
            }
        }
    }


    /// <summary>
    /// 添加一个新的加载请求
    /// </summary>
    private ResourceRequest AddNewLoadResourcesRequest<T>(string _key, string _path, Action<UnityEngine.Object> _action, bool isShowUI, string _multiTag) where T : UnityEngine.Object
    {
        // Returns null when an object of exact type T is already cached under the path; callers
        // treat null as already loaded.
        if (IsResourcesExit<T>(_path))
        {
            return null;
        }
        // Only the first request for a path and type starts Resources.LoadAsync. Later requests for
        // the same path and type share that ResourceRequest and are appended to the same list, so
        // each gets its own callback.
        if (!LoadResourcesRequestDict.ContainsKey(_path))
        {
            // First request for this path: the list is created and holds the request that started
            // the load.
            LoadResourcesRequestDict[_path] = new List<MResourceRequest>();
            // Typed async load whose request later callers for the same path and type share.
            ResourceRequest rr = Resources.LoadAsync<T>(_path);
            rr.allowSceneActivation = true;

            LoadResourcesRequestDict[_path].Add(new MResourceRequest()
            {
                path = _path,
                request = rr,
                type = typeof(T),
                action = _action,
                group = _multiTag,
                key = _key
            }); 
            
            // Only this branch adds a UI handle. Requests added in the else branch add none,
            // including those that start a load for another type.
            if (isShowUI)
            {
                LoadingProgressInfo l = loadResourcesUI.AddHandle(LoadingProgressInfo.ProgressType.Resources, null, null, 1f);
                l.resourcesRequest = rr;
            }
            return rr;
        }
        else
        {
            // Appended entries keep their own path, key, group and callback, so each caller is
            // delivered separately.
            MResourceRequest mr = new MResourceRequest();
            mr.path = _path;
            mr.action = _action;
            mr.group = _multiTag;
            mr.key = _key;
            // Starts undelivered even when the shared request is already done, so
            // DoResourcesUpdate delivers it on its next pass.
            mr.doFinsh = false;
            // A request already started for this path with the same type is shared. Another type
            // starts its own load.
            int sameTypeIndex = LoadResourcesRequestDict[_path].FindIndex(x => x.type == typeof(T));
            mr.request = sameTypeIndex >= 0 ? LoadResourcesRequestDict[_path][sameTypeIndex].request : Resources.LoadAsync<T>(_path);
            mr.type = typeof(T);
            LoadResourcesRequestDict[_path].Add(mr);
            // Returns either the shared request or the newly started one.
            return mr.request;
        }
    }
    /// <summary>
    /// 添加一个成功加载的资源
    /// </summary>
    /// <param name="_path"></param>
    /// <param name="_reso"></param>
    private void AddSuccessResource<T>(string key, string _path, T obj) where T : UnityEngine.Object
    {
        // A null asset, such as the result of a failed load, is neither cached nor keyed.
        if (object.Equals(obj, null))
        {
            return;
        }
        // The key is recorded before the cache check, so it is kept even when the object was
        // already cached.
        CheckSuccessReqObjectReflections(key, obj);
        // A path can hold several objects, for example one for each type loaded from it.
        if (successResourcesRequestDict.TryGetValue(_path, out tempArrayObj))
        {
            bool sr = false;
            // Element 0 is tested first and the loop starts at 1; together they check every
            // element for the same object.
            if (!object.Equals(tempArrayObj[0], obj))
            {
                for (tempI = 1; tempI < tempArrayObj.Length; tempI++)
                {
                    //相同无操作
                    if (tempArrayObj[tempI] == obj)
                    {
                        sr = true;
                        break;
                    }
                }
                //判断加载的资源是否重复
                if (!sr)
                {
                    // Array.Resize allocates a new array, so the grown array has to be stored back
                    // into the dictionary.
                    Array.Resize<UnityEngine.Object>(ref tempArrayObj, tempArrayObj.Length + 1);
                    tempArrayObj[tempArrayObj.Length - 1] = obj;
                    successResourcesRequestDict[_path] = tempArrayObj;
                    // Each object maps back to one path; Dictionary.Add throws ArgumentException
                    // if the object is already a key there.
                    successReqObjectDict.Add(obj, _path);
                }
            }
            // Clears the shared scratch array after use.
            tempArrayObj = null;
        }
        else
        {
            // First object cached for this path.
            tempArrayObj = new UnityEngine.Object[] { obj };
            successResourcesRequestDict.Add(_path, tempArrayObj);
            successReqObjectDict.Add(obj, _path);
        }
    }
    //得到要移除的对象
    void GetRemoveSuccestList(string[] key, bool safeRemove)
    {
        // The inner call only appends to removeSuccessList, so successReqObjectDict stays
        // unchanged while it is enumerated here; the actual removal happens later in
        // RemoveSuccessResources.
        foreach (UnityEngine.Object obj in successReqObjectDict.Keys)
        {
            GetRemoveSuccestList(key, obj, safeRemove);
        }
    }
    //得到要移除的对象
    /// <summary>
    /// 
    /// </summary>
    /// <param name="_keys">如果该标记表示不安全,安全需要设置返回的keys的字符串</param>
    /// <param name="_path"></param>
    /// <param name="_t"></param>
    /// <param name="safeRemove"></param>
    void GetRemoveSuccestList<T>(string[] keys, T _obj, bool safeRemove) where T : UnityEngine.Object
    {
        // Decides whether one cached object may be dropped and, if so, queues it. The object must
        // be a key of successReqObjectDict, since the indexer throws KeyNotFoundException for any
        // other object.
        _getRSLPath = successReqObjectDict[_obj];
        tempIndex = -1;
        // Looks for an in-flight load of the same path and the object's runtime type.
        for (tempI = 0; tempI < loadReflections.Count; tempI++)
        {
            if (loadReflections[tempI].path == _getRSLPath && loadReflections[tempI].type == _obj.GetType())
            {
                tempIndex = tempI;
                break;
            }
        }
        // Candidates have no in-flight load and are still listed in their path's array.
        if (tempIndex < 0 && IsResourcesExit(_getRSLPath, _obj))
        {
            // Without the safe flag the owner check is skipped, and the object is queued whatever
            // keys own it.
            if (safeRemove)
            {
                // An object with no recorded owners is queued even with the safe flag.
                if (successReqObjectReflections.TryGetValue(_obj, out tempArrayStr))
                {
                    // The first key that meets a non-empty owner list decides the outcome; later
                    // keys are not examined.
                    for (tempI = 0; tempI < keys.Length; tempI++)
                    {
                        if (!object.Equals(keys[tempI], string.Empty))
                        {
                            // Sole owner: a matching key releases the object and a different key
                            // keeps it. Example: owners ["ui"] released with "ui" are queued, but
                            // released with "battle" stay cached.
                            if (tempArrayStr.Length == 1)
                            {
                                if (object.Equals(tempArrayStr[0], keys[tempI]))
                                {
                                    tempArrayStr = null;
                                    break;
                                }
                                else
                                {
                                    tempArrayStr = null;
                                    return;
                                }
                            }
                            else if (tempArrayStr.Length > 1)
                            {
                                // Several owners: the given key is removed and the object stays
                                // cached. Example: ["ui","battle"] released with "ui" becomes
                                // ["battle"], and a later release with "battle" then queues the
                                // object.
                                tempListStr = new List<string>(tempArrayStr);
                                tempListStr.Remove(keys[tempI]);
                                successReqObjectReflections[_obj] = tempListStr.ToArray();
                                tempListStr = null;
                                tempArrayStr = null;
                                return;
                            }
                            else
                            {
                                tempArrayStr = null;
                            }
                        }
                        else
                        {
                            // An empty key cannot release an object that has any owner, so the
                            // keyless Safe unloads keep every keyed object.
                            if (tempArrayStr.Length > 0)
                            {
                                tempArrayStr = null;
                                return;
                            }
                            else
                            {
                                tempArrayStr = null;
                            }
                        }
                    }
                }
            }
            // Owner records are dropped together with the object once it is queued.
            if (successReqObjectReflections.Count > 0)
            {
                successReqObjectReflections.Remove(_obj);
            }                
            // Only queued here; RemoveSuccessResources performs the removal.
            removeSuccessList.Add(_obj);
        }
    }
    /// <summary>
    /// 移除成功加载的资源
    /// </summary>
    void RemoveSuccessResources(bool resourcesUnload = true)
    {
        // Drains the queue from the front, removing each object from both cache maps.
        while (removeSuccessList.Count > 0)
        {
            if (successReqObjectDict.TryGetValue(removeSuccessList[0], out tempStr))
            {
                successReqObjectDict.Remove(removeSuccessList[0]);
                if (successResourcesRequestDict.TryGetValue(tempStr, out tempArrayObj))
                {
                    // Acts only when the object is still listed in its path's array.
                    if (Array.IndexOf(tempArrayObj, removeSuccessList[0]) >= 0)
                    {
                        // The object is the only entry left, so the whole path entry is dropped.
                        if (tempArrayObj.Length <= 1)
                        {
                            successResourcesRequestDict.Remove(tempStr);
                        }
                        else
                        {
                            for (tempI = 0; tempI < tempArrayObj.Length; tempI++)
                            {
                                if (object.Equals(tempArrayObj[tempI], removeSuccessList[0]))
                                {
                                    // Rebuilds the array without the object; for example, [A,B,C]
                                    // minus B gives [A,C]. This copy loop reuses tempI, so the
                                    // break below is what ends the outer search.
                                    tempIndex = 0;
                                    tempArrayObj2 = new UnityEngine.Object[tempArrayObj.Length - 1];
                                    for (tempI = 0; tempI < tempArrayObj.Length; tempI++)
                                    {
                                        if (!object.Equals(removeSuccessList[0], tempArrayObj[tempI]))
                                        {
                                            tempArrayObj2[tempIndex] = tempArrayObj[tempI];
                                            tempIndex++;
                                        }
                                    }
                                    successResourcesRequestDict[tempStr] = tempArrayObj2;
                                    tempArrayObj2 = null;
                                    break;
                                }
                            }
                        }
                    }
                    tempArrayObj = null;
                }
            }
            removeSuccessList.RemoveAt(0);
        }
        // Once the cache references are dropped, Unity can unload assets that nothing else
        // references; passing false skips this sweep.
        if (resourcesUnload)
        {
            Resources.UnloadUnusedAssets();
        }
    }
    /// <summary>
    /// 检测指定资源是否成功加载
    /// </summary>
    public static bool IsExit<T>(string path) where T : UnityEngine.Object
    {
        if (object.Equals(instance, null))
        {
            Instance.Init();
        }
        // True only when an object whose runtime type is exactly T is cached under the path;
        // requests still in flight do not count.
        return instance.IsResourcesExit<T>(path);
    }
    /// <summary>
    /// 指定的对象已加载
    /// </summary>
    private bool IsResourcesExit(string _path)
    {
        // True for a cached object of any type at the path.
        return successResourcesRequestDict.ContainsKey(_path);
    }
    /// <summary>
    /// 指定的对象类型已加载
    /// </summary>
    private bool IsResourcesExit<T>(string _path, T obj) where T : UnityEngine.Object
    {
        // Identity check: whether this exact object is listed under the path.
        if (successResourcesRequestDict.TryGetValue(_path, out tempArrayObj))
        {
            if (tempArrayObj.Length == 0)
            {
                return false;
            }
            if (object.Equals(tempArrayObj[0], obj))
            {
                tempArrayObj = null;
                return true;
            }
            for (tempI = 1; tempI < tempArrayObj.Length; tempI++)
            {
                if (object.Equals(tempArrayObj[tempI], obj))
                {
                    tempArrayObj = null;
                    return true;
                }
            }
        }
        tempArrayObj = null;
        return false;
    }
    /// <summary>
    /// Exact type match through GetType, so a cached Texture2D does not satisfy T =
    /// UnityEngine.Object; a subclass of T counts as absent, and AddNewLoadResourcesRequest would
    /// start a new load.
    /// </summary>
    private bool IsResourcesExit<T>(string _path) where T : UnityEngine.Object
    {
        if (successResourcesRequestDict.TryGetValue(_path, out tempArrayObj))
        {
            if (tempArrayObj.Length == 0)
            {
                return false;
            }
            if (object.Equals(((object)tempArrayObj[0]).GetType(), typeof(T)))
            {
                tempArrayObj = null;
                return true;
            }
            for (tempI = 1; tempI < tempArrayObj.Length; tempI++)
            {
                if (object.Equals(((object)tempArrayObj[tempI]).GetType(), typeof(T)))
                {
                    tempArrayObj = null;
                    return true;
                }
            }
        }
        tempArrayObj = null;
        return false;
    }
    /// <summary>
    /// Sets the progress.
    /// </summary>
    /// <param name="progress">Progress.</param>
    public static void SetProgress(Action<float> progress)
    {
        if (object.Equals(instance, null))
        {
            Instance.Init();
        }
        // Replaces any earlier listener; one progress callback serves all scene loads.
        instance.M_SetProgress(progress);
    }
    /// <summary>
    /// Sets the progress.
    /// </summary>
    /// <param name="progress">Progress.</param>
    void M_SetProgress(Action<float> progress)
    {
        ProgressAction = progress;
    }
    /// <summary>
    /// 异步加载的物体
    /// </summary>
    /// <param name="path"></param>
    /// <typeparam name="T"></typeparam>
    public static T GetResources<T>(string path) where T : UnityEngine.Object
    {
        if (object.Equals(instance, null))
        {
            Instance.Init();
        }
        // Reads the cache only and never starts a load, so it returns null while an async load of
        // the path is still in flight or after the object was unloaded.
        return instance.M_GetResources<T>(path, string.Empty);
    }
    /// <summary>
    /// 异步加载的物体
    /// </summary>
    /// <param name="path"></param>
    /// <typeparam name="T"></typeparam>
    public static T GetResources<T>(string path, string key) where T : UnityEngine.Object
    {
        if (object.Equals(instance, null))
        {
            Instance.Init();
        }
        return instance.M_GetResources<T>(path, key);
    }
    /// <summary>
    /// Cache lookup that records no owner.
    /// </summary>
    T M_GetResources<T>(string path) where T : UnityEngine.Object
    {
        return M_GetResources<T>(path, string.Empty);
    }
    T M_GetResources<T>(string path, string key) where T : UnityEngine.Object
    {
        // Returns the first cached object under the path whose runtime type is exactly T, or null.
        if (successResourcesRequestDict.TryGetValue(path, out tempArrayObj))
        {
            if (tempArrayObj.Length == 0)
            {
                return null;
            }
            if (object.Equals(tempArrayObj[0].GetType(), typeof(T)))
            {
                T target = tempArrayObj[0] as T;
                // A non-empty key is recorded as an owner of the returned object, and the Safe
                // unloads then respect it.
                if (!string.Equals(key, string.Empty))
                {
                    CheckSuccessReqObjectReflections(key, target);
                }
                tempArrayObj = null;
                return target;
            }
            for (tempI = 1; tempI < tempArrayObj.Length; tempI++)
            {
                if (object.Equals(tempArrayObj[tempI].GetType(), typeof(T)))
                {
                    T target = tempArrayObj[tempI] as T;
                    if (!string.Equals(key, string.Empty))
                    {
                        CheckSuccessReqObjectReflections(key, target);
                    }
                    tempArrayObj = null;
                    return target;
                }
            }
            tempArrayObj = null;
        }
        return null;
    }
    void CheckSuccessReqObjectReflections(string key, UnityEngine.Object obj)
    {
        // Adds key to the object's owner list once; empty keys and null objects are ignored.
        // Example: owners ["ui"] plus "ui" stay ["ui"], plus "battle" become ["ui","battle"].
        if (!object.Equals(key, string.Empty) && !object.Equals(obj, null))
        {
            if (!successReqObjectReflections.TryGetValue(obj, out tempArrayStr))
            {
                successReqObjectReflections[obj] = new string[] { key };
            }
            else
            {
                tempBool = false;
                for (tempI = 0; tempI < tempArrayStr.Length; tempI++)
                {
                    if (object.Equals(tempArrayStr[tempI],key))
                    {
                        tempBool = true;
                        break;
                    }
                }
                if (!tempBool)
                {
                    // Array.Resize creates a new array, so it is stored back into the dictionary.
                    Array.Resize<string>(ref tempArrayStr, tempArrayStr.Length + 1);
                    tempArrayStr[tempArrayStr.Length - 1] = key;
                    successReqObjectReflections[obj] = tempArrayStr;
                }
            }
            tempArrayStr = null;
        }
    }
    /// <summary>
    /// 卸载已经加载到资源
    /// </summary>
    public static void UnloadAsset(UnityEngine.Object _obj, bool resourcesUnload = true)
    {
        if (object.Equals(instance, null))
        {
            Instance.Init();
        }
        // Without the safe flag: ignores owners and queues the object unless a load of its path
        // and type is in flight.
        instance.M_UnloadAsset(_obj, string.Empty, false, resourcesUnload);
    }
    /// <summary>
    /// 安全的卸载对象
    /// </summary>
    /// <param name="path"></param>
    public static void UnLoadAssetSafe(UnityEngine.Object _obj, bool resourcesUnload = true)
    {
        if (object.Equals(instance, null))
        {
            Instance.Init();
        }
        // Safe flag with an empty key: an object with any recorded owner stays cached.
        instance.M_UnloadAsset(_obj, string.Empty, true, resourcesUnload);
    }
    /// <summary>
    /// 安全的卸载对象
    /// </summary>
    /// <param name="path"></param>
    public static void UnLoadAssetSafe(UnityEngine.Object _obj, string key, bool resourcesUnload = true)
    {
        if (object.Equals(instance, null))
        {
            Instance.Init();
        }
        // Safe flag with a key: if that key is the object's only owner the object is unloaded;
        // with several owners the key is removed and the object kept.
        instance.M_UnloadAsset(_obj, key, true, resourcesUnload);
    }
    void M_UnloadAsset(UnityEngine.Object _obj, string key, bool safe, bool reaourcesUnload)
    {
        // Collect first, then remove, the same order the bulk unloads use.
        GetRemoveSuccestList(new string[] { key }, _obj, safe);
        RemoveSuccessResources(reaourcesUnload);
    }
    /// <summary>
    /// 卸载该资源
    /// </summary>
    public static void UnloadUnusedAssets(bool resourcesUnload = true)
    {
        if (object.Equals(instance, null))
        {
            Instance.Init();
        }
        // Bulk pass without the safe flag: each cached object without an in-flight load of its
        // path and type is dropped, whatever its owners.
        instance.M_UnloadUnusedAssets(false, resourcesUnload);
    }

    /// <summary>
    /// 
    /// </summary>
    /// <param name="paths"></param>
    public static void UnloadUnusedAssetsSafe(bool resourcesUnload = true)
    {
        if (object.Equals(instance, null))
        {
            Instance.Init();
        }
        // Bulk pass with the safe flag and no key: keeps every object that has a recorded owner.
        instance.M_UnloadUnusedAssets(true, resourcesUnload);
    }
    /// <summary>
    /// 
    /// </summary>
    /// <param name="paths"></param>
    public static void UnloadUnusedAssetsSafe(string[] key, bool resourcesUnload = true)
    {
        if (object.Equals(instance, null))
        {
            Instance.Init();
        }
        // Bulk pass that releases the given keys, decided per object by the first key that meets
        // its owner list.
        instance.M_UnloadUnusedAssets(key, true, resourcesUnload);
    }
    void M_UnloadUnusedAssets(bool safe, bool resourcesUnload)
    {
        // A single empty key stands for no owner.
        M_UnloadUnusedAssets(new string[] { string.Empty}, safe, resourcesUnload);
    }
    void M_UnloadUnusedAssets(string[] key, bool safe, bool resourcesUnload)
    {
        GetRemoveSuccestList(key, safe);
        RemoveSuccessResources(resourcesUnload);
    }

    /// <summary>
    /// Both Update and FixedUpdate poll, so loads are checked every frame and on every physics
    /// step; doFinsh and the clearing of loadLevelAction keep a result from being delivered twice.
    /// </summary>
    void Update()
    {
        DoResourcesUpdate();
        DoLoadLevelUpdate();
    }
    void FixedUpdate()
    {
        DoResourcesUpdate();
        DoLoadLevelUpdate();
    }
    void DoResourcesUpdate()
    {
        if (doResourcesUpdate)
        {
            // An empty dictionary switches polling off; otherwise every pending request is
            // examined on each pass.
            if (LoadResourcesRequestDict.Count > 0)
            {
                bool isFinsh = true;
                // Snapshot of the request lists, so callbacks that start loads for new paths
                // cannot change the collection being iterated. Appends to an existing list are
                // still seen, because mm.Count is read on each step.
                List<MResourceRequest>[] list_Handings = new List<MResourceRequest>[LoadResourcesRequestDict.Count];
                LoadResourcesRequestDict.Values.CopyTo(list_Handings, 0);
                // Per-pass count of entries that still carry each group tag. Delivered entries
                // have their tag cleared, so a batch's count equals its undelivered requests;
                // untagged entries collect under the empty tag.
                Dictionary<string, GroupReflectionStruct> tempMulti = new Dictionary<string, GroupReflectionStruct>();
                GroupReflectionStruct multi;
                string tempMultiTag = string.Empty;
                for (int i = 0; i < list_Handings.Length; i++)
                {
                    List<MResourceRequest> mm = list_Handings[i];
                    for (int j = 0; j < mm.Count; j++)
                    {
                        MResourceRequest mr = mm[j];
                        tempMultiTag = list_Handings[i][j].group;
                        // The first entry with a tag creates its counter, and each further entry
                        // increments it.
                        if (!tempMulti.TryGetValue(tempMultiTag, out multi))
                        {
                            multi = new GroupReflectionStruct();
                            multi.tip = tempMultiTag;
                            multi.action = list_Handings[i][j].action;
                            multi.reflection++;
                            tempMulti[tempMultiTag] = multi;
                        }
                        else
                        {
                            multi.reflection++;
                            tempMulti[tempMultiTag] = multi;
                        }
                    }
                }

                for (int i = 0; i < list_Handings.Length; i++)
                {
                    List<MResourceRequest> mm = list_Handings[i];
                    for (int j = 0; j < mm.Count; j++)
                    {
                        MResourceRequest mr = mm[j];
                        //判断成功加载的资源补加入系统
                        if (!mr.request.isDone)
                        {
                            isFinsh = false;
                        }
                        else if (!mr.doFinsh)
                        {
                            // Marked before any callback runs, so the entry is delivered only once
                            // even though two loops poll.
                            mr.doFinsh = true;
                            // Cached before the callbacks run, so they can already fetch the
                            // object with GetResources; AddSuccessResource skips a null asset.
                            AddSuccessResource(mr.key, mr.path, mr.request.asset);
                            // The load is no longer in flight, so the object becomes eligible for
                            // unloading.
                            RemoveLoadReflection(mr.path, mr.type);
                            if (null != mr.action || mr.group != string.Empty)
                            {
                                if (mr.group != string.Empty)
                                {
                                    if (tempMulti.TryGetValue(mr.group, out multi))
                                    {
                                        multi.reflection--;
                                        // GroupReflectionStruct is a value type, so the changed
                                        // copy must be written back into tempMulti.
                                        tempMulti[mr.group] = multi;
                                        tempMultiTag = mr.group;
                                        // Clearing the tag removes this entry from later counts of
                                        // the batch.
                                        mr.group = string.Empty;
                                        if (null != mr.action)
                                        {
                                            mr.action(mr.request.asset);
                                        }
                                        mr.action = null;
                                        // Example: a batch with three requests pending is counted
                                        // as 3; two finish in this pass, leaving 1, and when the
                                        // last finishes in a later pass it is counted as 1 and
                                        // reaches 0 here.
                                        if (multi.reflection <= 0)
                                        {
                                            Action tempAction = null;
                                            // Only batches that had uncached paths and an
                                            // allCompletedAction have an entry; it runs once and
                                            // is then removed.
                                            if(groupCompletedAction.TryGetValue(tempMultiTag, out tempAction))
                                            {
                                                tempAction();
                                                groupCompletedAction[tempMultiTag] = null;
                                                groupCompletedAction.Remove(tempMultiTag);
                                                tempAction = null;
                                            }
                                        }
                                    }
                                }
                                else
                                {
                                    // Ungrouped entries reach here only with a non-null action, as
                                    // the enclosing condition requires.
                                    mr.action(mr.request.asset);
                                    mr.action = null;
                                }
                            }
                        }
                    }
                }
                // Cleared only when every request is done and no new path was added during this
                // pass; otherwise the next pass checks again.
                if (isFinsh && list_Handings.Length == LoadResourcesRequestDict.Count)
                {
                    LoadResourcesRequestDict.Clear();
                }
            }
            else
            {
                doResourcesUpdate = false;
            }
        }
    }
    void DoLoadLevelUpdate()
    {
        // Runs only while scene loads are enabled and at least one is queued.
        if (doLoadLevelUpdate && loadLevelAsyncOperation.Count > 0)
        {
			bool isFinsh = true;
            float tempPro = 0;
			float temProCount = 0;
            for (int i = 0; i < loadLevelAsyncOperation.Count; i++)
            {
				AsyncOperation ao = loadLevelAsyncOperation[i];
				temProCount++;
                tempPro += ao.progress;
                if (ao.isDone == false)
                {
                    isFinsh = false;
                }
            }
            // Plain average over the queued operations; for example, progress values 0.9 and 0.5
            // report 0.7. The divisor is at least 1 because the list is not empty.
            float tempProcess = tempPro / temProCount;
            if (null != ProgressAction)
            {
                ProgressAction(tempProcess);
            }
            if (isFinsh)
            {
                // Cleared before the callback, so any loads the callback starts form a fresh set.
                loadLevelAsyncOperation.Clear();
                if (null != loadLevelAction)
                {
                    // The action is taken and nulled before it runs, so an action that a scene
                    // load inside the callback assigns is not wiped afterwards.
                    Action doneLevelAction = loadLevelAction;
                    loadLevelAction = null;
                    doneLevelAction();
                }
            }
        }
    }

    /// <summary>
    /// 几秒后执行一次清理
    /// </summary>
    public static void ResourcesUnloadUnusedAssets(float time)
    {
        if (object.Equals(instance, null))
        {
            Instance.Init();
        }
        // Each call starts a coroutine, but overlapping calls merge into one countdown.
        instance.StartCoroutine(instance.delayUnloadUnusedAssets(time));
    }
    IEnumerator delayUnloadUnusedAssets(float time)
    {
        // When a countdown is already running, its remaining time is reset and this coroutine
        // ends, so repeated calls push the unload back. Example: calling with 2, then with 1 half
        // a second later, unloads about 1.5 seconds after the first call.
        if (doDelayUnloadUnusedAssetsTtime > 0)
        {
            doDelayUnloadUnusedAssetsTtime = time;
            yield break;
        }
        doDelayUnloadUnusedAssetsTtime = time;
        // Counts down by frame time; a time of zero or less unloads right away on the first call.
        while (doDelayUnloadUnusedAssetsTtime > 0)
        {
            doDelayUnloadUnusedAssetsTtime -= Time.deltaTime;
            yield return null;
        }
        Resources.UnloadUnusedAssets();
    }


    /// <summary>
    /// 下载之前,需要先初始化AssetBundle 
    /// </summary>
    public static AssetBundleUpdate LoadAssetBundle(string assetBundleName, string group, Func<AssetBundleUpdate, IEnumerator> OnDownloadNet, Action<AssetBundleUpdate, string[]> onUpdate, Action<AssetBundleUpdate, string[]> onCompleted)
    {
        // Wraps the single name in an array.
        return LoadAssetBundle(new string[] { assetBundleName }, group, OnDownloadNet, onUpdate, onCompleted);
    }
    /// <summary>
    /// 下载之前,需要先初始化AssetBundle 
    /// </summary>
    public static AssetBundleUpdate LoadAssetBundle(string[] assetBundleNames, string group, Func<AssetBundleUpdate, IEnumerator> OnDownloadNet, Action<AssetBundleUpdate, string[]> onUpdate, Action<AssetBundleUpdate, string[]> onCompleted)
    {
		// Each call creates its own GameObject with an AssetBundleUpdate component to drive the
		// download.
		GameObject tempLoadManager = new GameObject("AssetBundleUpdate", typeof(AssetBundleUpdate));
        AssetBundleUpdate abu = tempLoadManager.GetComponent<AssetBundleUpdate>();
        // Unique request key; every handler below ignores events that carry a different key.
        string _key = abu.GetNewRequestGuid();
        // Completion is forwarded to onCompleted only for this call's key.
        abu.OnDownloadCompleted += (arg1, arg2, argKey) => {
            if (argKey == _key)
            {
                if (null != onCompleted)
                {
                    onCompleted(arg1, arg2);
                }
            }
        };
        abu.OnDownloadUpdate += (arg1, arg2, argKey) =>
        {
            if (argKey == _key)
            {
                if (null != onUpdate)
                {
                    onUpdate(arg1, arg2);
                }
            }
        };
        // A custom download coroutine factory is registered only when one is given.
        if (null != OnDownloadNet)
        {
            abu.OnNetRequestDownloadwork[_key] = OnDownloadNet;
        }
        // When bundles are ready to load, each one is started or reused through
        // LoadAssetBundleAsync, stepped once immediately, and tagged with the group when that is
        // non-empty, so the group unloads can release it.
        abu.OnAutoLoad += (t1, t2, grgKey) =>
        {
            if (grgKey == _key)
            {
                for (int i = 0; i < t2.Length; i++)
                {
                    AssetBundleLoadAssetOperationLoadManager ablaoLM = LoadAssetBundleAsync(t2[i]);
                    ablaoLM.Update();
                    TryAddBundleGroup(ablaoLM, group);
                }
            }
        };
        // The handlers are attached before LoadAssets starts, so events raised during that call
        // already reach them.
        abu.LoadAssets(assetBundleNames, true, true, _key);
		return abu;
    }


    /// <summary>
    /// 获得asset资源,组自动设置为string.empty不用组管理。
    /// </summary>
    public static UnityEngine.Object GetBundleAsset(string assetBundle, string asset)
    {
        return GetBundleAsset(assetBundle, asset, string.Empty);
    }
    /// <summary>
    /// 获得asset资源,可以通过组名来管理卸载
    /// </summary>
    public static UnityEngine.Object GetBundleAsset(string assetBundle, string asset, string group)
    {
        // Reads only bundles already registered in AssetOperationLoad; an unknown or unfinished
        // bundle gives null, and no load is started.
        if (AssetOperationLoad.TryGetValue(assetBundle, out tempAOpLM))
        {
            if (tempAOpLM.IsDone())
            {
                UnityEngine.Object obj = tempAOpLM.GetAsset(asset);
                // The group is recorded only when an asset was actually fetched.
                TryAddBundleGroup(tempAOpLM, group);
                // Clears the static scratch reference.
                tempAOpLM = null;
                return obj;
            }
            else
            {
                tempAOpLM = null;
                return null;
            }
        }
        else
        {
            return null;
        }
    }
    /// <summary>
    /// 获得asset资源,组自动设置为string.empty不用组管理。
    /// </summary>
    public static T GetBundleAsset<T>(string assetBundle, string asset) where T : UnityEngine.Object
    {
        return GetBundleAsset<T>(assetBundle, asset, string.Empty);
    }
    /// <summary>
    /// 获得asset资源,可以通过组名来管理卸载
    /// </summary>
    public static T GetBundleAsset<T>(string assetBundle, string asset, string group) where T : UnityEngine.Object
    {
        // Same lookup as the untyped overload, fetching the asset as T.
        if (AssetOperationLoad.TryGetValue(assetBundle, out tempAOpLM))
        {
            if (tempAOpLM.IsDone())
            {
                T obj = tempAOpLM.GetAsset<T>(asset);
                TryAddBundleGroup(tempAOpLM,group);
                tempAOpLM = null;
                return obj;
            }
            else
            {
                tempAOpLM = null;
                return null;
            }
        }
        else
        {
            return null;
        }
    }
    /// <summary>
    /// 获得AllAsset资源,组自动设置为string.empty不用组管理。
    /// </summary>
    public static UnityEngine.Object[] GetBundleAllAsset(string assetBundle)
    {
        return GetBundleAllAsset(assetBundle, string.Empty);
    }
    /// <summary>
    /// 获得AllAsset资源,可以通过组名来管理卸载
    /// </summary>
    public static UnityEngine.Object[] GetBundleAllAsset(string assetBundle, string group)
    {
        // Same lookup, returning every asset in the bundle.
        if (AssetOperationLoad.TryGetValue(assetBundle, out tempAOpLM))
        {
            if (tempAOpLM.IsDone())
            {
                UnityEngine.Object[] obj = tempAOpLM.GetAllAssets();
                TryAddBundleGroup(tempAOpLM, group);
                tempAOpLM = null;
                return obj;
            }
            else
            {
                tempAOpLM = null;
                return null;
            }
        }
        else
        {
            return null;
        }
    }
    /// <summary>
    /// 获得AllAsset资源,组自动设置为string.empty不用组管理。
    /// </summary>
    public static T[] GetBundleAllAsset<T>(string assetBundle) where T : UnityEngine.Object
    {
        return GetBundleAllAsset<T>(assetBundle, string.Empty);
    }
    /// <summary>
    /// 获得AllAsset资源,可以通过组名来管理卸载
    /// </summary>
    public static T[] GetBundleAllAsset<T>(string assetBundle, string group) where T : UnityEngine.Object
    {
        // Same lookup, returning every asset of type T in the bundle.
        if (AssetOperationLoad.TryGetValue(assetBundle, out tempAOpLM))
        {
            if (tempAOpLM.IsDone())
            {
                T[] obj = tempAOpLM.GetAllAssets<T>();
                TryAddBundleGroup(tempAOpLM, group);
                tempAOpLM = null;
                return obj;
            }
            else
            {
                tempAOpLM = null;
                return null;
            }
        }
        else
        {
            return null;
        }
    }

    /// <summary>
    /// 得到一个asset的回调对象,组自动设置为string.empty不用组管理。
    /// </summary>
    public static AssetBundleLoadAssetOperationLoadManager GetBundleAsset(string assetBundle, string asset, Action<UnityEngine.Object> onCompleted)
    {
        return GetBundleAsset(assetBundle, asset, string.Empty, onCompleted);
    }
    /// <summary>
    /// 得到一个asset的回调对象,可以通过组名来管理卸载
    /// </summary>
    public static AssetBundleLoadAssetOperationLoadManager GetBundleAsset(string assetBundle, string asset, string group, Action<UnityEngine.Object> onCompleted)
    {
        if (AssetOperationLoad.TryGetValue(assetBundle, out tempAOpLM))
        {
            var lao = tempAOpLM;
            // When the bundle is already done, the callback runs synchronously before this method
            // returns. Otherwise it is added to the operation's onCompleted alongside any earlier
            // callback set there.
            if (tempAOpLM.IsDone())
            {
                TryAddBundleGroup(tempAOpLM,group);
                onCompleted(tempAOpLM.GetAsset(asset));
                tempAOpLM = null;
                lao = tempAOpLM;
                return lao;
            }
            else
            {
                // The callback is added with +=, so several callers waiting on one bundle are each
                // notified.
                lao.onCompleted += (_op) => {
                    onCompleted( _op.GetAsset(asset));
                };
                tempAOpLM = null;
                return lao;
            }
        }
        else
        {
            // Bundle not registered yet: starts its load, attaches the callback and records the
            // group before stepping the operation once.
            AssetBundleLoadAssetOperationLoadManager tempAOpLMAll = LoadAssetBundleAsync(assetBundle);
            tempAOpLMAll.onCompleted += (_op) => {
                onCompleted( _op.GetAsset(asset));
            };
            TryAddBundleGroup(tempAOpLMAll, group);
            tempAOpLMAll.Update();
            return tempAOpLMAll;
        }
    }
    /// <summary>
    /// 获得AllAsset的回调对象,组自动设置为string.empty不用组管理。
    /// </summary>
    public static AssetBundleLoadAssetOperationLoadManager GetBundleAllAsset(string assetBundle, Action<UnityEngine.Object[]> onCompleted)
    {
        return GetBundleAllAsset(assetBundle, string.Empty , onCompleted);
    }

    /// <summary>
    /// 获得AllAsset的回调对象,可以通过组名来管理卸载
    /// </summary>
    public static AssetBundleLoadAssetOperationLoadManager GetBundleAllAsset(string assetBundle, string group, Action<UnityEngine.Object[]> onCompleted)
    {
        // Same flow as the single-asset callback overload, delivering every asset in the bundle.
        if (AssetOperationLoad.TryGetValue(assetBundle, out tempAOpLM))
        {
            var lao = tempAOpLM;
            if (tempAOpLM.IsDone())
            {
                TryAddBundleGroup(tempAOpLM, group);
                onCompleted(tempAOpLM.GetAllAssets());
                tempAOpLM = null;
                lao = tempAOpLM;
                return lao;
            }
            else
            {
                lao.onCompleted += (_op) => {
                    onCompleted( _op.GetAllAssets());
                };
                tempAOpLM = null;
                return lao;
            }
        }
        else
        {
            AssetBundleLoadAssetOperationLoadManager tempAOpLMAll = LoadAssetBundleAsync(assetBundle);
            tempAOpLMAll.onCompleted += (_op) => {
                onCompleted( _op.GetAllAssets());
            };
            TryAddBundleGroup(tempAOpLMAll, group);
            tempAOpLMAll.Update();
            return tempAOpLMAll;
        }
    }

    /// <summary>
    /// 获得asset的异步资源,组自动设置为string.empty不用组管理。
    /// </summary>
    public static AssetBundleRequest GetBundleAssetAsync(string assetBundle, string asset)
    {
        return GetBundleAssetAsync(assetBundle, asset, string.Empty);
    }

    /// <summary>
    /// 获得asset的异步资源,可以通过组名来管理卸载
    /// </summary>
    public static AssetBundleRequest GetBundleAssetAsync(string assetBundle, string asset, string group)
    {
        // Only a finished, registered bundle yields a request; the caller still has to wait on the
        // returned AssetBundleRequest.
        if (AssetOperationLoad.TryGetValue(assetBundle, out tempAOpLM))
        {
            if (tempAOpLM.IsDone())
            {
                AssetBundleRequest obj = tempAOpLM.GetAssetAsync(asset);
                TryAddBundleGroup(tempAOpLM, group);
                tempAOpLM = null;
                return obj;
            }
            else
            {
                tempAOpLM = null;
                return null;
            }
        }
        else
        {
            return null;
        }
    }
    /// <summary>
    /// 获得asset的异步资源,组自动设置为string.empty不用组管理。
    /// </summary>
    public static AssetBundleRequest GetBundleAssetAsync<T>(string assetBundle, string asset) where T : UnityEngine.Object
    {
        return GetBundleAssetAsync<T>(assetBundle, asset, string.Empty);
    }
    /// <summary>
    /// 获得asset的异步资源,可以通过组名来管理卸载
    /// </summary>
    public static AssetBundleRequest GetBundleAssetAsync<T>(string assetBundle, string asset, string group) where T : UnityEngine.Object
    {
        if (AssetOperationLoad.TryGetValue(assetBundle, out tempAOpLM))
        {
            if (tempAOpLM.IsDone())
            {
                AssetBundleRequest obj = tempAOpLM.GetAssetAsync<T>(asset);
                TryAddBundleGroup(tempAOpLM, group);
                tempAOpLM = null;
                return obj;
            }
            else
            {
                tempAOpLM = null;
                return null;
            }
        }
        else
        {
            return null;
        }
    }
    /// <summary>
    /// 获得AllAsset的异步资源,组自动设置为string.empty不用组管理。
    /// </summary>
    public static AssetBundleRequest GetBundleAllAssetAsync(string assetBundle)
    {
        return GetBundleAllAssetAsync(assetBundle, string.Empty);
    }
    /// <summary>
    /// 获得AllAsset的异步资源,可以通过组名来管理卸载
    /// </summary>
    public static AssetBundleRequest GetBundleAllAssetAsync(string assetBundle, string group)
    {
        if (AssetOperationLoad.TryGetValue(assetBundle, out tempAOpLM))
        {
            if (tempAOpLM.IsDone())
            {
                AssetBundleRequest obj = tempAOpLM.GetAllAssetsAsync();
                TryAddBundleGroup(tempAOpLM, group);
                tempAOpLM = null;
                return obj;
            }
            else
            {
                tempAOpLM = null;
                return null;
            }
        }
        else
        {
            return null;
        }
    }
    /// <summary>
    /// 获得AllAsset的异步资源,组自动设置为string.empty不用组管理。
    /// </summary>
    public static AssetBundleRequest GetBundleAllAssetAsync<T>(string assetBundle) where T : UnityEngine.Object
    {
        return GetBundleAllAssetAsync<T>(assetBundle, string.Empty);
    }
    /// <summary>
    /// 获得AllAsset的异步资源,可以通过组名来管理卸载
    /// </summary>
    public static AssetBundleRequest GetBundleAllAssetAsync<T>(string assetBundle, string group) where T : UnityEngine.Object
    {
        if (AssetOperationLoad.TryGetValue(assetBundle, out tempAOpLM))
        {
            if (tempAOpLM.IsDone())
            {
                AssetBundleRequest obj = tempAOpLM.GetAllAssetsAsync<T>();
                TryAddBundleGroup(tempAOpLM, group);
                tempAOpLM = null;
                return obj;
            }
            else
            {
                tempAOpLM = null;
                return null;
            }
        }
        else
        {
            return null;
        }
    }

    /// <summary>
    /// 得到一个asset的异步回调对象,组自动设置为string.empty不用组管理。
    /// </summary>
    public static AssetBundleLoadAssetOperationLoadManager GetBundleAssetAsync(string assetBundle, string asset, Action<AssetBundleRequest> onCompleted)
    {
        return GetBundleAssetAsync(assetBundle, asset, string.Empty, onCompleted);
    }
    /// <summary>
    /// 得到一个asset的异步回调对象,可以通过组名来管理卸载
    /// </summary>
    public static AssetBundleLoadAssetOperationLoadManager GetBundleAssetAsync(string assetBundle, string asset, string group, Action<AssetBundleRequest> onCompleted)
    {
        if (AssetOperationLoad.TryGetValue(assetBundle, out tempAOpLM))
        {
            var lao = tempAOpLM;
            if (tempAOpLM.IsDone())
            {
                TryAddBundleGroup(tempAOpLM, group);
                onCompleted(tempAOpLM.GetAssetAsync(asset));
                tempAOpLM = null;
                lao = tempAOpLM;
                return lao;
            }
            else
            {
                // Assigned with =, so this replaces any callback already set on the operation,
                // unlike the += used by the synchronous callback overloads.
                lao.onCompleted = (_op) =>
                {
                    onCompleted( _op.GetAssetAsync(asset));
                };
                tempAOpLM = null;
                return lao;
            }
        }
        else
        {
            AssetBundleLoadAssetOperationLoadManager tempAOpLMAll = LoadAssetBundleAsync(assetBundle);
            tempAOpLMAll.onCompleted = (_op) =>
            {
                onCompleted( _op.GetAssetAsync(asset));
            };
            TryAddBundleGroup(tempAOpLMAll, group);
            tempAOpLMAll.Update();
            return tempAOpLMAll;
        }
    }
    /// <summary>
    /// 得到一个AllAsset的异步回调对象,组自动设置为string.empty不用组管理。
    /// </summary>
    public static AssetBundleLoadAssetOperationLoadManager GetBundleAllAssetAsync(string assetBundle, Action<AssetBundleRequest> onCompleted)
    {
        return GetBundleAllAssetAsync(assetBundle, string.Empty, onCompleted);
    }
    /// <summary>
    /// 得到一个AllAsset的异步回调对象,可以通过组名来管理卸载
    /// </summary>
    public static AssetBundleLoadAssetOperationLoadManager GetBundleAllAssetAsync(string assetBundle, string group, Action<AssetBundleRequest> onCompleted)
    {
        if (AssetOperationLoad.TryGetValue(assetBundle, out tempAOpLM))
        {
            var lao = tempAOpLM;
            if (tempAOpLM.IsDone())
            {
                TryAddBundleGroup(tempAOpLM, group);
                onCompleted(tempAOpLM.GetAllAssetsAsync());
                tempAOpLM = null;
                lao = tempAOpLM;
                return lao;
            }
            else
            {
                // Also an assignment, replacing any earlier callback on the operation.
                lao.onCompleted = (_op) =>
                {
                    onCompleted( _op.GetAllAssetsAsync());
                };
                tempAOpLM = null;
                return lao;
            }
        }
        else
        {
            AssetBundleLoadAssetOperationLoadManager tempAOpLMAll = LoadAssetBundleAsync(assetBundle);
            tempAOpLMAll.onCompleted = (_op) =>
            {
                onCompleted( _op.GetAllAssetsAsync());
            };
            TryAddBundleGroup(tempAOpLMAll, group);
            tempAOpLMAll.Update();
            return tempAOpLMAll;
        }
    }


    /// <summary>
    /// 通过自定义包加载下关卡
    /// </summary>
    /// <param name="levelName"></param>
    public static void LoadBundleLevel(string assetBundleName, string levelName)
    {
        // Checks only that the bundle is registered; the scene is then loaded synchronously by
        // name, replacing the open scenes.
        if (AssetOperationLoad.TryGetValue(assetBundleName, out tempAOpLM))
        {
            UnityEngine.Application.LoadLevel(levelName);
            tempAOpLM = null;
        }
        else
        {
            Debug.LogError("There is no load scene with name \"" + levelName + "\" in " + assetBundleName);
        }
    }
    /// <summary>
    /// 通过自定义包进行异步加载
    /// </summary>
    /// <param name="levelName"></param>
    /// <param name="action"></param>
    public static AsyncOperation LoadBundleLevelAdditiveAsync(string assetBundleName, string levelName)
    {
        // Starts an additive async load of the scene once its bundle is registered, and returns
        // null when it is not.
        if (AssetOperationLoad.TryGetValue(assetBundleName, out tempAOpLM))
        {
            tempAOpLM = null;
            return UnityEngine.Application.LoadLevelAdditiveAsync(levelName);
        }
        else
        {
            Debug.LogError("There is no load scene with name \"" + levelName + "\" in " + assetBundleName);
            return null;
        }
    }

    /// <summary>
    /// 通过自定义包卸载该对象了AssetBundle中所有被加载的对象,组自动设置为string.empty不用组管理。
    /// </summary>
    public static void UnloadAssetBundle(string assetBundleName, bool resourcesUnload = true)
    {
        UnloadAssetBundle(assetBundleName, string.Empty, resourcesUnload);
    }
    /// <summary>
    /// 通过自定义包卸载该对象了AssetBundle中所有被加载的对象,可以通过组名来管理卸载
    /// </summary>
    public static void UnloadAssetBundle(string assetBundleName, string group, bool resourcesUnload = true)
    {
        // Groups act as reference counts on a bundle. Example: a bundle tagged ["a","b"] stays
        // loaded after "a" is released, and is unloaded and dropped from both maps after "b" is
        // released.
        List<string> list = null;
        AssetBundleLoadAssetOperationLoadManager cache = null;
        if (AssetOperationLoad.TryGetValue(assetBundleName, out cache))
        {
            if (groupAssetOperationLoad.TryGetValue(cache, out list))
            {
                // A group that does not hold the bundle changes nothing; because empty groups are
                // never recorded, string.Empty leaves a grouped bundle loaded.
                if (list.Contains(group))
                {
                    list.Remove(group);
                    // Other groups still hold the bundle, so it stays loaded and the return also
                    // skips the Resources sweep below.
                    if (list.Count > 0)
                    {
                        return;
                    }
                    AssetBundleManager.UnloadAssetBundle(assetBundleName);
                    groupAssetOperationLoad.Remove(cache);
                    AssetOperationLoad.Remove(assetBundleName);
                }
            }
            else
            {
                // A bundle that no group ever claimed is unloaded at once.
                AssetBundleManager.UnloadAssetBundle(assetBundleName);
                AssetOperationLoad.Remove(assetBundleName);
            }
        }
        // Reached when the bundle was unloaded, unknown, or not held by the given group.
        if (resourcesUnload)
        {
            Resources.UnloadUnusedAssets();
        }
    }

    /// <summary>
    /// 通过多个组来进行卸载
    /// </summary>
    /// <param name="groups"></param>
    /// <param name="unloadAllLoadedObjects">是否卸载AssetBundleUpdate自动加载AssetBundle/</param>
    public static void UnloadAssetBundle(string[] groups, bool unloadAllLoadedObjects = false)
    {
        // Matches are collected first because the unloads below remove entries from
        // groupAssetOperationLoad, which must not change while it is being enumerated.
        List<AssetBundleLoadAssetOperationLoadManager> keys = new List<AssetBundleLoadAssetOperationLoadManager>();
        //查询包含改组名的AssetBundle
        foreach (KeyValuePair<AssetBundleLoadAssetOperationLoadManager, List<string>> pair in groupAssetOperationLoad)
        {
            for (int i = 0; i < groups.Length; i++)
            {
                if (pair.Value.Contains(groups[i]))
                {
                    keys.Add(pair.Key);
                }
            }
        }
        if (keys.Count > 0)
        {
            for (int i = 0; i < keys.Count; i++)
            {
                // Operations still loading are left alone.
                if (keys[i].IsDone())
                {
                    // Unloads the bundle outright, even if other groups still hold it.
                    if (unloadAllLoadedObjects)
                    {
                        AssetBundleManager.UnloadAssetBundle(keys[i].assetBundleName);
                        groupAssetOperationLoad.Remove(keys[i]);
                        AssetOperationLoad.Remove(keys[i].assetBundleName);
                    }
                    else
                    {
                        // Otherwise each given group is released in turn, so a bundle also held by
                        // a group not listed here stays loaded.
                        for (int j = 0; j < groups.Length; j++)
                        {
                            UnloadAssetBundle(keys[i].assetBundleName, groups[j], false);
                        }
                    }
                }
            }
        }
        // One unused-asset sweep after all releases, since the per-bundle calls pass false.
        Resources.UnloadUnusedAssets();
    }

    /// <summary>
    /// 卸载所有AssetBundle
    /// </summary>
    /// <param name="unloadAllLoadedObjects">是否卸载AssetBundleUpdate自动加载AssetBundle/</param>
    public static void UnloadAllAssetBundle(bool unloadAllLoadedObjects = false)
    {
        // Names are copied first because the loops below remove entries from AssetOperationLoad.
        string[] temp = new string[AssetOperationLoad.Count];
        AssetOperationLoad.Keys.CopyTo(temp, 0);

        // Unloads every finished bundle regardless of groups.
        if (unloadAllLoadedObjects)
        {
            for (int i = 0; i < temp.Length; i++)
            {
                if (AssetOperationLoad[temp[i]].IsDone())
                {
                    AssetBundleManager.UnloadAssetBundle(temp[i]);
                    groupAssetOperationLoad.Remove(AssetOperationLoad[temp[i]]);
                    AssetOperationLoad.Remove(temp[i]);
                }
            }
        }
        else
        {
            for (int i = 0; i < temp.Length; i++)
            {
                if (AssetOperationLoad[temp[i]].IsDone())
                {
                    // Without the flag, only finished bundles that no group holds are unloaded,
                    // because an empty group never matches a recorded one.
                    UnloadAssetBundle(temp[i], string.Empty, false);
                }
            }
        }
        Resources.UnloadUnusedAssets();
    }








    /// <summary>
    /// 卸载AssetBundle操作
    /// </summary>
    static Dictionary<AssetBundleLoadAssetOperationLoadManager, List<string>> groupAssetOperationLoad = new Dictionary<AssetBundleLoadAssetOperationLoadManager, List<string>>();
    /// <summary>
    /// One load operation per bundle, keyed by the variant-remapped name; groupAssetOperationLoad
    /// maps each operation to the groups that hold it.
    /// </summary>
    static Dictionary<string, AssetBundleLoadAssetOperationLoadManager> AssetOperationLoad = new Dictionary<string, AssetBundleLoadAssetOperationLoadManager>();
    /// <summary>
    /// Static scratch reference used by the bundle getters and cleared before they return.
    /// </summary>
    static private AssetBundleLoadAssetOperationLoadManager tempAOpLM = null;
    /// <summary>
    /// Scratch state for TryAddBundleGroup.
    /// </summary>
    static List<string> tempBGStrs = null;
    static int tempBGI = 0;
    /// <summary>
    /// 设置组名
    /// </summary>
    static private void TryAddBundleGroup(AssetBundleLoadAssetOperationLoadManager op, string group)
    {
        // Empty or null groups and null operations are ignored, so no group list ever holds an
        // empty name.
        if (!string.IsNullOrEmpty(group) && !object.Equals(op, null))
        {
            if (groupAssetOperationLoad.TryGetValue(op, out tempBGStrs))
            {
                for (tempBGI = 0; tempBGI < tempBGStrs.Count; tempBGI++)
                {
                    if (object.Equals(tempBGStrs[tempBGI], group))
                    {
                        // A value of -1 marks the group as already present, so it is added at most
                        // once. Example: ["a"] plus "a" stays ["a"], and plus "b" becomes
                        // ["a","b"].
                        tempBGI = -1;
                        break;
                    }
                }
                if (tempBGI >= 0)
                {
                    tempBGStrs.Add(group);
                }
                tempBGStrs = null;
            }
            else
            {
                // First group recorded for this operation.
                tempBGStrs = new List<string>();
                tempBGStrs.Add(group);
                groupAssetOperationLoad[op] = tempBGStrs;
                tempBGStrs = null;
            }
        }
    }
    /// <summary>
    /// 下载AssetBundle方法
    /// </summary>
    public static AssetBundleLoadAssetOperationLoadManager LoadAssetBundleAsync(string assetBundleName)
    {
        // Returns the registered operation for the bundle, or starts the load and registers a new
        // one, so repeated calls with the same name share a single operation.
        AssetBundleLoadAssetOperationLoadManager operation = null;
        //判断缓存列表中是否有该对象，如果没有加入新建一个对象
        assetBundleName = AssetBundleManager.RemapVariantName(assetBundleName);
        if (!AssetOperationLoad.TryGetValue(assetBundleName, out operation))
        {
            // The lookup above and the stored entry both use the remapped variant name.
            AssetBundleManager.LoadAssetBundle(assetBundleName);
            operation = new AssetBundleLoadAssetOperationLoadManager(assetBundleName);
            AssetBundleManager.InProgressOperations.Add(operation);
            AssetOperationLoad.Add(assetBundleName, operation);
        }
        return operation;
    }

}
