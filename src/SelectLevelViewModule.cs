using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The level picker: it names the chosen level; the next-level button of a result moves the choice
/// on; Start hands the level to the training tab, centred on it; Back returns to the main menu.
/// </summary>
public class SelectLevelViewModule : EventObserver , Module , ViewModule
{
    private GameObject m_gameObject;
    private UILabel lblLevelName;

    public string GetName()
    {
        return ViewNames.SELECT_VIEW;
    }

    public void HandleEvent(EventObject eventObject)
    {
    }

    public GameObject OnCreate()
    {
        m_gameObject = GameObject.Instantiate(ResourcesManager.Load<GameObject>(CommonDefine.ResourcesPath_UI + "SelectLevelUI"));
        Dictionary<string, GameObject> viewPool = ViewTools.collectAllGameObjects(m_gameObject);
        lblLevelName = viewPool["lbl_LevelName"].GetComponent<UILabel>();
        ViewTools.subscribeButtonEvent(viewPool["BackBtn"], new EventDelegate(OnBack));
        ViewTools.subscribeButtonEvent(viewPool["StartBtn"], new EventDelegate(OnStart));
        return m_gameObject;
    }

    // The tab's Start plays the level, or offers its unlock, or the buy-stamina screen.
    void OnStart()
    {
        OnBack();
        TrainingDataManager.GetTrainingDataModule.CurLevelId = SelectLevelManager.GetSelectLevelDataModule.CurLevelId;
        Singleton<ViewModuleManager>.GetSingleton().GetViewModule<GameNewStartViewModule>(ViewNames.GAME_START_VIEW).TrainingView.SelectCurrItem();
    }

    void OnBack()
    {
        Singleton<ViewModuleManager>.GetSingleton().CloseView(ViewNames.SELECT_VIEW);
        Singleton<ViewModuleManager>.GetSingleton().OpenView(ViewNames.GAME_START_VIEW);
    }

    // Moves the choice to the next level, when there is one.
    public void SelectNextLevel()
    {
        SelectLevelDataModule levels = SelectLevelManager.GetSelectLevelDataModule;
        if (levels.GetLevelTableById(levels.CurLevelId + 1) != null)
        {
            levels.CurLevelId++;
        }
        ShowLevel();
    }

    void ShowLevel()
    {
        lblLevelName.text = LanguageManager.GetInfoByID(27 + SelectLevelManager.GetSelectLevelDataModule.CurLevelId - 1);
    }

    public void OnOpen()
    {
        ShowLevel();
    }

    public void OnClose()
    {
    }

    public void SubscribeEvents(EventSystem eventSystem)
    {
    }
}
