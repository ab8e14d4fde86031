/*
 * Boots and drives the client as the root LogicNode. Awake publishes the static instance, sets app
 * options, survives scene loads, builds every logic singleton so their message handlers exist,
 * starts a 0.01 s timer tick and sets up Bugly crash reporting. Start picks how resources load. In
 * Resources mode the UI starts at once. Otherwise a version check decides whether UpdateMgr runs
 * before AssetBundleMgr preloads, and UIManager.init is called only after that preload. Unity's
 * Update, FixedUpdate and LateUpdate are forwarded to the LogicNode root methods. Heartbeats begin
 * only after RequestInfo is called.
 */
using UnityEngine;
using System.Collections;
using System.Diagnostics;
using R2.Util;

public class GameManager : LogicNode, IEventListener
{
    public bool m_isShowGuide = false;

    public ResourceLoadType resourceLoadType;
    public bool m_isShowDialog = true;

    public LanguageType languageType;

    public string localVersion = "0.0.0.0";
    public string remoteVersion = "0.0.0.0";

    public bool ConnectNet = true;

    /// <summary>
    /// Set in Awake and cleared in OnApplicationQuit. IsValid reports whether it is currently set.
    /// </summary>
    private static GameManager m_instance = null;
    public static GameManager Instance { get { return m_instance; } }
    public static bool IsValid { get { return m_instance != null; } }

    public int GetListenerPriority(uint eventKey)
    {
        return 0;
    }

    public bool IsInitialized { get; private set; }

    private void Awake()
    {
        m_instance = this;

        Application.runInBackground = true;//run in background when pause
        Application.targetFrameRate = 30;//frame rate

        // -1 is Unity's SleepTimeout.NeverSleep, which keeps the screen from dimming.
        Screen.sleepTimeout = -1;
        DontDestroyOnLoad(this.gameObject);

        IsInitialized = false;
        // StartCoroutine runs _Initialize up to its first yield straight away, so IsInitialized is
        // already true when this call returns.
        StartCoroutine(_Initialize());

        LoggerHelper.Debug("game start");
        // Touching each singleton runs its constructor, which is where handlers such as
        // ActivityLogic's are registered.
        InitLogic();

        InvokeRepeating("UpdateTimer", 0f, 0.01f);

        InitAppBugly();
    }

    void HeartBeat()
    {
        Singleton<GameLogic>.Instance.ReqHeart();
    }

    void UpdateTimer()
    {
        TimerManager.Instance.update();
    }

    // Use this for initialization
    private void Start()
    {
        UnityEngine.Debug.Log(LanguageType.LanguageType_en.ToString());
        if (resourceLoadType == ResourceLoadType.Resources)
        {
            this.gameObject.AddComponent<ResourceAssetMgr>();

            UIManager.Instance.init();
        }
        else
        {
            Singleton<VersionMgr>.Instance.InitVersion(localVersion, remoteVersion);
            if (Singleton<VersionMgr>.Instance.HasNewVersion)
            {
                UpdateMgr update = this.gameObject.AddComponent<UpdateMgr>();
                // In this branch AssetBundleMgr is added only once the update reports loaded, so
                // UI init waits for the update to finish.
                update.loaded = () =>
                {
                    AssetBundleMgr assetResource = this.gameObject.AddComponent<AssetBundleMgr>();
                    assetResource.PreloadCallback = UIManager.Instance.init;
                };
            }
            else
            {
                AssetBundleMgr assetResource = this.gameObject.AddComponent<AssetBundleMgr>();
                assetResource.PreloadCallback = UIManager.Instance.init;
            }
        }
    }

    private void OnDestroy()
    {
    }

    public override void OnFixedUpdate()
    {
        base.OnFixedUpdate();
    }
    
    private void Update()
    {
        OnUpdateRoot();
    }

    private void FixedUpdate()
    {
        // The logic frame runs before the fixed-update pass in each physics step.
        OnLogicFrameRoot();
        OnFixedUpdateRoot();
    }

    private void LateUpdate()
    {
        OnLateUpdateRoot();
    }

    public override void OnApplicationQuit()
    {
        // Base.
        base.OnApplicationQuit();

        // Destroy self.
        m_instance = null;
    }

    /// <summary>
    /// The switch has no cases, so every event falls through and returns false.
    /// </summary>
    public bool HandleEvent(uint key, object param1, object param2)
    {
        switch (key)
        {
            // Handle event.
        }
        return false;
    }

    #region application events DONT USE IT
    void OnApplicationPause(bool pauseStatus)
    {
    }
    #endregion

    // Prepare global resources.
    #region Initialize/Suspend/Resume
    private IEnumerator _Initialize()
    {
        // Set prepareness flag.
        IsInitialized = true;

        yield return 0;
    }

    public void InitAppBugly()
    {
        BuglyAgent.ConfigDebugMode(false);
        BuglyAgent.InitWithAppId("YOUR_BUGLY_APP_ID");
        BuglyAgent.EnableExceptionHandler();
    }

    /// <summary>
    /// Each singleton is constructed in this order on first access. Init on ActivityLogic and
    /// Chatlogic has an empty body.
    /// </summary>
    public void InitLogic()
    {
        Singleton<PlayerLogic>.Instance.Init();
        Singleton<PackLogic>.Instance.Init();
        Singleton<EquipLogic>.Instance.Init();
        Singleton<MercLogic>.Instance.Init();
        Singleton<SettingLogic>.Instance.Init();
        Singleton<Chatlogic>.Instance.Init();
        Singleton<MailLogic>.Instance.Init();
        Singleton<MessageLogic>.Instance.Init();
        Singleton<GameLogic>.Instance.Init();
        Singleton<ActivityLogic>.Instance.Init();
    }

    public void RequestInfo()
    {
        // The first heartbeat is sent 60 s after this call and then every 60 s, through HeartBeat
        // to GameLogic.ReqHeart.
        InvokeRepeating("HeartBeat", 60f, 60f);
    }

    #endregion

}
