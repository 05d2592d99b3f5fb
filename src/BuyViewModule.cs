using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// A buy screen: its products are buy buttons (S_OnClickBuyButton in the prefab). Closing it tells
/// the views waiting on it (OnCloseBuyView) and gives the main menu its tab group back. One
/// instance each serves the coin, diamond and stamina screens.
/// </summary>
public class BuyViewModule : EventObserver , Module , ViewModule
{
    private GameObject m_gameObject;
    private string m_name;
    private string m_prefab;

    public BuyViewModule(string name, string prefab)
    {
        m_name = name;
        m_prefab = prefab;
    }

    public string GetName()
    {
        return m_name;
    }

    public void HandleEvent(EventObject eventObject)
    {
    }

    public GameObject OnCreate()
    {
        m_gameObject = GameObject.Instantiate(ResourcesManager.Load<GameObject>(CommonDefine.ResourcesPath_UI + m_prefab));
        Dictionary<string, GameObject> viewPool = ViewTools.collectAllGameObjects(m_gameObject);
        ViewTools.subscribeButtonEvent(viewPool["CloseBtn"], new EventDelegate(OnClosePanel));
        return m_gameObject;
    }

    void OnClosePanel()
    {
        Singleton<ViewModuleManager>.GetSingleton().CloseView(m_name);
        EventDispatcher.Instance.InvokeTrigger(EventNameList.OnCloseBuyView, null);
        Singleton<ViewModuleManager>.GetSingleton().GetViewModule<GameNewStartViewModule>(ViewNames.GAME_START_VIEW).SetGroupActive(true);
    }

    public void OnOpen()
    {
    }

    public void OnClose()
    {
    }

    public void SubscribeEvents(EventSystem eventSystem)
    {
    }
}
