/*
 * Coming-soon warning panel whose only behaviour is its close button. OnCreate instantiates the
 * prefab, clears the button's click handlers and adds one that closes this view through the view
 * manager. Every other member is empty.
 */
using UnityEngine;
using System.Collections.Generic;

public class WarningComingSoonViewModule : EventObserver , Module , ViewModule , ILanguage
{
    private GameObject m_gameObject;
    public WarningComingSoonViewModule()
    {

    }

    public string GetName()
    {
        return ViewNames.WarningComingSoonView;
    }
    public void HandleEvent(EventObject eventObject)
    {
    }

    public void OnClose()
    {
    }

    public GameObject OnCreate()
    {
        m_gameObject = GameObject.Instantiate(ResourcesManager.Load<GameObject>("Prefab/UI/WaringCommingSoonUI"));
        Dictionary<string, GameObject> viewPool = ViewTools.collectAllGameObjects(m_gameObject);
        UIButton closeBtn = viewPool["CloseBtn"].GetComponent<UIButton>();
        // Clearing first leaves this handler as the only one, dropping any handlers set in the
        // prefab.
        closeBtn.onClick.Clear();
        closeBtn.onClick.Add(new EventDelegate(OnClosePanel));
        return m_gameObject;
    }
    void OnClosePanel()
    {
        // CloseView hides the root and calls OnClose only if the view is currently open.
        Singleton<ViewModuleManager>.GetSingleton().CloseView(ViewNames.WarningComingSoonView);
    }
    public void OnLanguageChange()
    {
    }

    public void OnOpen()
    {
    }

    public void SubscribeEvents(EventSystem eventSystem)
    {
    }
}
