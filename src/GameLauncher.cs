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
    public bool isNewCamerMode;
    public bool isTestTrigger;
    public bool isTestUI;
    public bool showOperateDot;
    public Camera UI2DCamera;
    public Material tempMat;
    public ChangeColorList colorList;

    private int m_battleCount;

    void Awake()
    {
        _gameLancher = this;
        CreateUIRoot();
        new GameObject("PoolManager").AddComponent<PoolManager>();
        CoroutineManager.Init();
        colorList = new ChangeColorList();
        RegisterViewModules();
        ADUtils.Instance.onVideoEnd -= OnVideoEnd;
        ADUtils.Instance.onVideoEnd += OnVideoEnd;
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
