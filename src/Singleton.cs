/*
 * Persistent root object that holds the Function2UI helper, the DBHandle and a GlobalEvent
 * dispatcher. Instance creates it from the "God" prefab in Resources when none exists. Awake keeps
 * the first copy alive across scenes and destroys later ones. InitDB opens the database from the
 * "db" asset bundle, so that bundle has to be loaded first.
 */
using UnityEngine;
using SimpleSQL;
using System.Runtime.CompilerServices;
using LitJson;

using AssetBundles;

using Server;

public class Singleton : MonoBehaviour {

    private GameObject Tip;

    public Function2UI func = new Function2UI();
    private static Singleton _instance;
    public static Singleton Instance {
        get {
            // This uses Unity's overloaded bool test, so a destroyed instance also counts as
            // missing; the prefab has to carry a Singleton component.
            if (!_instance) {
                GameObject p = Resources.Load<GameObject>("God");
                _instance = GameObject.Instantiate(p).GetComponent<Singleton>();
            }
            return _instance;
        }
    }
    private DBHandle _db = new DBHandle();
    public DBHandle DBH {

        get { return _db; }

    }
    private GlobalEvent globalEvent;

    public Transform canvas;
    public bool changeWorkingName;
    public string workingName;
    public bool overwriteIfExists;
    public bool debugTrace;
    public SimpleSQLManager sqlManager;

    void Awake() {
        if (_instance != null && _instance != this) {
            Destroy(this.gameObject);
        } else {
            _instance = this;
            DontDestroyOnLoad(this.gameObject);
        }

        // The database is opened here only if the bundle manager is already loaded; otherwise
        // InitDB has to be called later.
        if (AssetBundleUpdate.IsLoadLoadManager && !isInitDB) {
            InitDB();
        }
    }

    bool isInitDB = false;
    /// <summary>
    /// isInitDB turns repeat calls into no-ops. The "_db" TextAsset becomes the SimpleSQL database
    /// file, and the inspector settings are copied in before the manager is activated.
    /// </summary>
    public void InitDB() {
        if (isInitDB) {
            return;
        }

        string gName;
        // If no "db" bundle is loaded, lAsup is null and the next line throws.
        LoadedAssetBundle lAsup = AssetBundleManager.GetLoadedAssetBundle("db", out gName);
        TextAsset ta = lAsup.m_AssetBundle.LoadAsset<TextAsset>("_db");

        sqlManager.changeWorkingName = changeWorkingName;
        sqlManager.workingName = workingName;
        sqlManager.overwriteIfExists = overwriteIfExists;
        sqlManager.debugTrace = debugTrace;
        sqlManager.databaseFile = ta;

        sqlManager.gameObject.SetActive(true);

        _db.Init(sqlManager);
        isInitDB = true;
    }

    void SetTargetFrameRate() {
        Application.targetFrameRate = 40;
    }

    void init_net() {
        SocketServer.Init();
    }

    void init_globalEvent() {
        globalEvent = new GlobalEvent();
    }

    /// <summary>
    /// globalEvent is set only by init_globalEvent; until it runs, these three methods throw
    /// NullReferenceException.
    /// </summary>
    public void AddEvent(GameEventType type, System.Action<JsonData> action) {
        globalEvent.AddEvent(type, action);
    }

    public void RemoveEvent(GameEventType type, System.Action<JsonData> action) {
        globalEvent.RemoveEvent(type, action);
    }

    public void SendEvent(GameEventType type, JsonData data) {
        globalEvent.SendEvent(type, data);
    }

    void OnApplicationQuit() {
        DBH.Remove();
    }
}
