/*
 * Builds a language picker from a prefab with Chinese, English and Japanese entries, each carrying
 * both a UIToggle and a UIButton. Turning a toggle on sets the game language through
 * LanguageManager, and clicking an entry closes this view and opens the settings view. OnCreate
 * must run before OnOpen, because OnOpen writes to the toggle fields that OnCreate fills.
 */
using UnityEngine;

public class SelectLanguageViewModule : EventObserver, Module, ViewModule, ILanguage
{
    private GameObject m_gameObject = null;

    private UIToggle toggleChinese;
    private UIToggle toggle_English;
    private UIToggle toggle_Japanese;

    public string GetName()
    {
        return ViewNames.Select_LanguageView;
    }

    public void HandleEvent(EventObject eventObject)
    {
    }

    public void OnClose()
    {
    }
  
    public GameObject OnCreate()
    {
        // Each call instantiates a new copy of the prefab, keeps it in m_gameObject and returns it
        // to the caller.
        m_gameObject = Object.Instantiate(ResourcesManager.Load<GameObject>("Prefab/UI/SelectLanguageUI"));

        // The lookups below depend on the prefab having children named exactly Toggle_Chinese,
        // Toggle_English and Toggle_Japanese.
        var dict = ViewTools.collectAllGameObjects(m_gameObject);

        toggleChinese = dict["Toggle_Chinese"].GetComponent<UIToggle>();
        // The handler is given the toggle itself so it can read whether the change turned it on or
        // off.
        toggleChinese.onChange.Add(new EventDelegate(() =>
        {
            OnToggleChinese(toggleChinese);
        }));
        // The click handler only closes the view; the language choice comes from the toggle's
        // onChange on the same object.
        dict["Toggle_Chinese"].GetComponent<UIButton>().onClick.Add(new EventDelegate(() =>
        {
            OnButtonChinese();
        }));

        toggle_English = dict["Toggle_English"].GetComponent<UIToggle>();
        toggle_English.onChange.Add(new EventDelegate(() =>
        {
            OnToggleEnglish(toggle_English);
        }));
        dict["Toggle_English"].GetComponent<UIButton>().onClick.Add(new EventDelegate(() =>
        {
            OnButtonEnglish();
        }));


        toggle_Japanese = dict["Toggle_Japanese"].GetComponent<UIToggle>();
        toggle_Japanese.onChange.Add(new EventDelegate(() =>
        {
            OnToggleJapanese(toggle_Japanese);
        }));
        dict["Toggle_Japanese"].GetComponent<UIButton>().onClick.Add(new EventDelegate(() =>
        {
            OnButtonJapanese();
        }));

     

        return m_gameObject;
    }

    /// <summary>
    /// 日文按钮
    /// </summary>
    private void OnButtonJapanese()
    {
        CloseSelectLanguageView();
    }
    /// <summary>
    /// 英文按钮
    /// </summary>
    private void OnButtonEnglish()
    {
        CloseSelectLanguageView();

    }

    /// <summary>
    /// 中文按钮
    /// </summary>
    private void OnButtonChinese()
    {
        CloseSelectLanguageView();
    }

    /// <summary>
    /// 日文
    /// </summary>
    private void OnToggleJapanese(UIToggle mToggle)
    {
        // A toggle turning off is ignored, so switching from one language to another sets only the
        // newly chosen one.
        if (mToggle.value)
        {
            LanguageManager.SetLanguage(LanguageType.Japanese);
        }
    }
    /// <summary>
    /// 英文
    /// </summary>
    private void OnToggleEnglish(UIToggle mToggle)
    {
        if (mToggle.value)
        {
            LanguageManager.SetLanguage(LanguageType.English);
        }
    }

    /// <summary>
    /// 中文
    /// </summary>
    private void OnToggleChinese(UIToggle mToggle)
    {
        if (mToggle.value)
        {           
            LanguageManager.SetLanguage(LanguageType.Chinese);
        }
    }

    /// <summary>
    /// Every language button ends here, so the same hand-off to the settings view follows whichever
    /// language was clicked.
    /// </summary>
    void CloseSelectLanguageView()
    {
        Singleton<ViewModuleManager>.GetSingleton().CloseView(ViewNames.Select_LanguageView);
        Singleton<ViewModuleManager>.GetSingleton().OpenView(ViewNames.Setting_ScriptModule);
    }

    public void OnLanguageChange()
    {
      
    }

    public void OnOpen()
    {
        // The picker opens on the game's language, so that a toggle's first Start does not choose one.
        toggleChinese.value = LanguageManager.CurLanguage == LanguageType.Chinese;
        // Each toggle is set from a comparison with the current language, so at most one of the
        // three is on.
        toggle_English.value = LanguageManager.CurLanguage == LanguageType.English;
        toggle_Japanese.value = LanguageManager.CurLanguage == LanguageType.Japanese;
    }

    public void SubscribeEvents(EventSystem eventSystem)
    {
        // BGM events are delivered to HandleEvent on this module.
        eventSystem.SubscribeEvent((uint)LogicEvent.BGM, this);
    }
}
