using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The settings tab of the main menu: its items slide in when the tab is chosen. Language opens
/// the language picker (which comes back here), Score the rate-us prompt, Music switches the
/// music on and off.
/// </summary>
public class SettingScriptModule : EventObserver , Module , ViewModule
{
    private GameObject m_gameObject;
    private Transform settingItems;

    public string GetName()
    {
        return ViewNames.Setting_ScriptModule;
    }

    public void HandleEvent(EventObject eventObject)
    {
    }

    public GameObject OnCreate()
    {
        m_gameObject = GameObject.Instantiate(ResourcesManager.Load<GameObject>(CommonDefine.ResourcesPath_UI + "SettingScriptUI"));
        Dictionary<string, GameObject> viewPool = ViewTools.collectAllGameObjects(m_gameObject);
        settingItems = viewPool["SettingItems"].transform;
        ViewTools.subscribeButtonEvent(viewPool["btn_Language"], new EventDelegate(OnLanguage));
        ViewTools.subscribeButtonEvent(viewPool["btn_Score"], new EventDelegate(OnScore));
        UIToggle musicToggle = viewPool["tog_Music"].GetComponent<UIToggle>();
        musicToggle.onChange.Add(new EventDelegate(() => MusicController.setVolumeValue(musicToggle.value ? 1f : 0f)));
        return m_gameObject;
    }

    void OnLanguage()
    {
        Singleton<ViewModuleManager>.GetSingleton().CloseView(ViewNames.Setting_ScriptModule);
        Singleton<ViewModuleManager>.GetSingleton().OpenView(ViewNames.Select_LanguageView);
    }

    void OnScore()
    {
        Singleton<ViewModuleManager>.GetSingleton().OpenView(ViewNames.TOSCORE);
    }

    public void PlayTweenPosSettingItem()
    {
        settingItems.TweenPosPlay(true);
    }

    public GameObject GetSettingViewGameObject()
    {
        return m_gameObject;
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
