using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The game's start: the scene's one object. It holds the switches the scripts read and creates
/// what the first scene held.
/// </summary>
public class GameLauncher : MonoBehaviour
{
    public static GameLauncher _gameLancher;
    public static bool isInitAnimation;
    // The levels by name (level<id>, gold1, gold2), read from Resources/TileMap by GameLoading.
    public static Dictionary<string, TileMapScripTable> dicTempLoadGridLevel = new Dictionary<string, TileMapScripTable>();

    public bool isDebug;
    public bool isAutoMove;
    public bool isNewCamerMode = true;
    public bool isTestTrigger;
    public bool isTestUI;
    public bool showOperateDot;
    public Camera UI2DCamera;
    public Material tempMat;
    public ChangeColorList colorList;

    private int m_battleCount;
    private FatigueController fatigueController;

    void Awake()
    {
        _gameLancher = this;
        CreateUIRoot();
        new GameObject("PoolManager").AddComponent<PoolManager>();
        CoroutineManager.Init();
        colorList = new ChangeColorList();
        // What the first scene held: the two audio sources and the store's listeners.
        new GameObject("MusicSource").AddComponent<AudioSource>();
        new GameObject("AudioSource").AddComponent<AudioSource>();
        new GameObject("StoreKitManager").AddComponent<StoreKitManager>();
        new GameObject("Payment").AddComponent<Payment>();
        RegisterViewModules();
        new ViewsMessageController().SubscribeEvents();
        ADUtils.Instance.onVideoEnd -= OnVideoEnd;
        ADUtils.Instance.onVideoEnd += OnVideoEnd;
        EventDispatcher.Instance.AddListenerTrigger(EventNameList.ChangeSkyShadeProperty, ChangeSky);
    }

    // The scene's sky: a theme change or a sky trigger gives it its material and that material's
    // colour.
    static void ChangeSky(object data)
    {
        TriggerChangeSkyShaderData sky = (TriggerChangeSkyShaderData)data;
        RenderSettings.skybox = Resources.Load<Material>(sky._MaterialPath);
        RenderSettings.skybox.color = sky.skyMaterialColorList[0];
    }

    // The boot: the warning view shows the loading (its OnCreate starts GameLoading). Stamina
    // regains a point every 300 s, counted each second.
    void Start()
    {
        Singleton<ViewModuleManager>.GetSingleton().OpenView(ViewNames.WARNING_VIEW);
        // The debug screen (isTestUI): it starts and resets runs and follows their progress.
        if (isTestUI)
        {
            Singleton<ViewModuleManager>.GetSingleton().OpenView(ViewNames.TEST_VIEW);
        }
        fatigueController = new FatigueController();
        InvokeRepeating("UpdateFatigue", 1f, 1f);
    }

    void UpdateFatigue()
    {
        fatigueController.UpdateFatigue();
    }

    // The quit time lets the stamina regain what passed while the game was away.
    void OnApplicationPause(bool pause)
    {
        if (pause)
        {
            SaveQuitTime();
        }
    }

    void OnApplicationQuit()
    {
        SaveQuitTime();
    }

    void SaveQuitTime()
    {
        PlayerPrefs.SetString(CommonDefine.QuitTime, DateTimeTool.GetBeijingTime().ToString("yyyy-MM-dd HH:mm:ss"));
        PlayerPrefs.SetInt(CommonDefine.Prefs_FatigueCoolDown, fatigueController.fatigueCoolDown);
    }

    // The ad SDK reports the end of a video; the views hear it as OnViewVideo.
    static void OnVideoEnd(bool watched)
    {
        EventDispatcher.Instance.InvokeTrigger(EventNameList.OnViewVideo, (int)(watched ? VideoCallBack.Close : VideoCallBack.Fail));
    }

    // One instance of every view module, subscribed to its events.
    void RegisterViewModules()
    {
        ViewModuleManager views = Singleton<ViewModuleManager>.GetSingleton();
        views.RegisterViewModule(new LoadingViewModule());
        views.RegisterViewModule(new PlayViewModule());
        views.RegisterViewModule(new GuideViewModule());
        views.RegisterViewModule(new TrainingViewModule());
        views.RegisterViewModule(new SelectLanguageViewModule());
        views.RegisterViewModule(new WarningComingSoonViewModule());
        views.RegisterViewModule(new PassLevelViewModule());
        views.RegisterViewModule(new ToScoreViewModule());
        views.RegisterViewModule(new AnimationViewModule());
        views.RegisterViewModule(new SettingScriptModule());
        views.RegisterViewModule(new SelectLevelViewModule());
        views.RegisterViewModule(new WarningViewModule());
        views.RegisterViewModule(new GameNewStartViewModule());
        views.RegisterViewModule(new SkinViewModule());
        views.RegisterViewModule(new GamePlayingViewModule());
        views.RegisterViewModule(new ResurrectionViewModule());
        views.RegisterViewModule(new DeathViewModule());
        views.RegisterViewModule(new ShoppingViewModule());
        views.RegisterViewModule(new ReportViewModule());
        views.RegisterViewModule(new TestViewModule());
        views.RegisterViewModule(new SettingViewModule());
        views.RegisterViewModule(new BuyViewModule(ViewNames.BuyCoinView, "BuyCoinViewUI"));
        views.RegisterViewModule(new BuyViewModule(ViewNames.BuyDiamondView, "BuyDiamondViewUI"));
        views.RegisterViewModule(new BuyViewModule(ViewNames.BuyPowerView, "BuyPowerViewUI"));
    }

    // The UI root with its camera; the views are parented under it.
    void CreateUIRoot()
    {
        GameObject uiRoot = new GameObject("UI Root");
        GameObject cameraObj = new GameObject("Camera");
        cameraObj.transform.SetParent(uiRoot.transform, false);
        UI2DCamera = cameraObj.AddComponent<Camera>();
        cameraObj.AddComponent<UICamera>();
        Singleton<ViewModuleManager>.GetSingleton().m_uiRoot = uiRoot.transform;
    }

    /// <summary>
    /// Reads the levels, one a frame, announcing the share done (a boxed float 0..1) through
    /// OnLoading.
    /// </summary>
    public void GameLoading()
    {
        StartCoroutine(YieldGameLoading());
    }

    IEnumerator YieldGameLoading()
    {
        TextAsset[] levels = Resources.LoadAll<TextAsset>(CommonDefine.Resources_LevelData);
        for (int i = 0; i < levels.Length; i++)
        {
            dicTempLoadGridLevel[levels[i].name] = JsonUtility.FromJson<TileMapScripTable>(levels[i].text);
            EventDispatcher.Instance.InvokeTrigger(EventNameList.OnLoading, (float)(i + 1) / levels.Length);
            yield return null;
        }
        // The main menu is prepared under the splash (its first open only marks it ready); the
        // splash's end opens it for real.
        Singleton<ViewModuleManager>.GetSingleton().OpenView(ViewNames.GAME_START_VIEW);
        Singleton<ViewModuleManager>.GetSingleton().GetViewModule<WarningViewModule>(ViewNames.WARNING_VIEW).PlayTweenSplash();
    }

    public void setBattleCount()
    {
        m_battleCount++;
    }

    public int getBattleCount()
    {
        return m_battleCount;
    }
}
