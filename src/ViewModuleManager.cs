using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// View keys used by the view manager; each value must match the name a module returns from
/// GetName, or opening and closing by that key will not find it.
/// </summary>
public class ViewNames
{
	// 加载界面
	public static string LOADING_VIEW = "LoadingViewModule";
	// 报告界面
	public static string REPORT_VIEW = "ReportViewModule";
	//游戏界面
	public static string PLAY_VIEW = "PlayViewModule";
	//游戏开始界面
	public static string GAME_START_VIEW = "GameNewStartViewModule";
	//跳转商店界面
	public static string TOSCORE = "ToScoreViewModule";
	//退出游戏界面
	public static string EXIT_VIEW = "ExitViewModule";
	//设置界面
	public static string SETTING = "SettingViewModule";
	//分享界面
	public static string SHARE = "ShareViewModule";
	//测试界面
	public static string TEST_VIEW = "TestViewModule";
	//游戏进行界面
	public static string GAMEPLAYING_VIEW = "GamePlayingViewModule";
	//选关界面
	public static string SELECT_VIEW = "SelectLevelViewModule";
	//死亡界面
	public static string DEATH_VIEW = "DeathViewModule";
	//关卡通过界面
	public static string PASS_VIEW = "PassLevelViewModule";
	//新手引导界面
	public static string GUIDE_VIEW = "GuideViewModule";
	//训练界面
	public static string TRAINING_VIEW = "TrainingViewModule";
	//警告框界面
	public static string WARNING_VIEW = "WarningViewModule";
	//皮肤界面
	public static string Skin_VIEW = "SkinViewModule";
    //设置通知脚本(即防沉迷脚本)
    public static string Setting_ScriptModule = "SettingScriptModule";
	//原地复活
	public static string Resurrection_View = "ResurrectionViewUI";
	//切换语言界面
	public static string Select_LanguageView = "SelectLanguageViewModule";
	//购买金币界面
	public static string BuyCoinView = "BuyCoinViewModule";
	//购买钻石界面
	public static string BuyDiamondView = "BuyDiamondViewModule";
	//即将推出
	public static string ComingSoonView = "ComingSoonViewModule";
	//没有体力界面
	public static string BuyPowerView = "BuyPowerViewModule";
	//即将推出警告框
	public static string WarningComingSoonView = "WarningComingSoonViewModule";
	//商店界面
	public static string shoppingView = "ShoppingViewModule";
	//动画界面
	public static string animationView = "AnimationViewModule";
}
/// <summary>
/// 窗口池,主要用来进行资源数据的存储
/// </summary>
public class ViewPool : MonoBehaviour 
{
    //报告界面
    public GameObject m_reportViewModule;
	//正在游戏界面
    public GameObject m_playViewModule;
	//游戏界面
	public GameObject m_gameStartViewModule;
	//跳转商店界面
	public GameObject m_toScoreViewModule;
	//角色解锁界面
	public GameObject m_roleLockViewModule;
	//退出界面
	public GameObject m_exitViewModule;
	//设置界面
	public GameObject m_settingViewModule;
	//分享界面
	public GameObject m_shareViewModule;
}

/// <summary>
/// Holds one instance of every view module, by the name it gives (GetName), and opens and closes
/// them by that name. A module subscribes its events when it is registered; its root is built on
/// the first open, under the UI root.
/// </summary>
public class ViewModuleManager
{
	// The UI root that GameLauncher creates; views are parented under it.
	public Transform m_uiRoot;

	private Dictionary<string, ViewModule> m_modules = new Dictionary<string, ViewModule>();
	private Dictionary<string, GameObject> m_roots = new Dictionary<string, GameObject>();
	private HashSet<string> m_opened = new HashSet<string>();

	// A module registered again under a name (a new start) takes the place of the one before.
	public void RegisterViewModule(ViewModule module)
	{
		string name = module.GetName();
		m_modules[name] = module;
		m_roots.Remove(name);
		m_opened.Remove(name);
		module.SubscribeEvents(Singleton<EventSystem>.GetSingleton());
	}

	// Builds the view on its first open, shows it and calls OnOpen before returning; a view opened
	// again runs OnOpen again. Names with no registered module are left alone.
	public void OpenView(string name)
	{
		ViewModule module;
		if (!m_modules.TryGetValue(name, out module))
		{
			return;
		}
		GameObject root;
		if (!m_roots.TryGetValue(name, out root))
		{
			root = module.OnCreate();
			if (m_uiRoot != null)
			{
				root.transform.SetParent(m_uiRoot, false);
			}
			m_roots.Add(name, root);
		}
		root.SetActive(true);
		m_opened.Add(name);
		module.OnOpen();
	}

	// Hides the view and calls OnClose; a view that is not open is left alone.
	public void CloseView(string name)
	{
		if (!m_opened.Remove(name))
		{
			return;
		}
		m_roots[name].SetActive(false);
		m_modules[name].OnClose();
	}

	public bool IsOpened(string name)
	{
		return m_opened.Contains(name);
	}

	public T GetViewModule<T>(string name)
	{
		ViewModule module;
		m_modules.TryGetValue(name, out module);
		return (T)module;
	}
}
