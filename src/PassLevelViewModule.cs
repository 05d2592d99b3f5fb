/*
 * Shows the level-passed screen. OnCreate instantiates the prefab, finds its named children
 * through ViewTools and binds button clicks through UIEventListener. OnOpen reads the current
 * level from SelectLevelManager and adjusts the star icons to its star count. The return button
 * closes this view and opens the level select view.
 */
using System;
using System.Collections.Generic;
using LocalModels.Bean;
using UnityEngine;

/// <summary>
/// 通关界面
/// </summary>
public class PassLevelViewModule : EventObserver, Module, ViewModule, ILanguage
{
    /// <summary>
    /// 通关界面 游戏对象
    /// </summary>
    [Tooltip("通关界面 游戏对象")]
    private GameObject m_gameobject;
    /// <summary>
    /// 分享按钮 游戏对象
    /// </summary>
    [Tooltip("分享按钮 游戏对象")]
    private GameObject SharedButton;
    /// <summary>
    /// 返回按钮 游戏对象
    /// </summary>
    [Tooltip("返回按钮 游戏对象")]
    private GameObject ReturnButton;

    /// <summary>
    /// 下一关按钮 游戏对象
    /// </summary>
    [Tooltip("下一关按钮 游戏对象")]
    private GameObject NextLevelButton;

    /// <summary>
    /// 关卡名称
    /// </summary>
    [Tooltip("关卡名称")]
    private UILabel LevelName;

    private UILabel LevelProgress;

    private GameObject LevelStarList;

    private GameObject RightSelectBtn;

    private GameObject LeftSelectBtn;

    public string GetName()
    {
        return ViewNames.PASS_VIEW;
    }

    public void HandleEvent(EventObject eventObject)
    {
    }

    public void OnClose()
    {
    }

    /// <summary>
    /// Must run before OnOpen, which uses the fields set here; every looked-up name must exist in
    /// the prefab or the dictionary indexer throws.
    /// </summary>
    public GameObject OnCreate()
    {
        m_gameobject = UnityEngine.Object.Instantiate(ResourcesManager.Load<GameObject>("Prefab/UI/PassLevelViewUI"));
        Dictionary<string, GameObject> dictionary = ViewTools.collectAllGameObjects(m_gameobject);
        ReturnButton = dictionary["ReturnButton"];
        SharedButton = dictionary["Share_Btn"];
        NextLevelButton = dictionary["NextLevelButton"];
        RightSelectBtn = dictionary["RightSelectBtn"];
        LevelStarList = dictionary["Sprite_Star_list"];
        LeftSelectBtn = dictionary["LeftSelectBtn"];
        LevelProgress = dictionary["LevelProgress"].GetComponent<UILabel>();
        LevelName = dictionary["LevelName"].GetComponent<UILabel>();
        // Assigning onClick replaces any earlier handler on the same object rather than adding
        // one.
        UIEventListener.Get(ReturnButton).onClick = ReturnButtonClick;
        UIEventListener.Get(RightSelectBtn).onClick = RightSelectBtnClick;
        UIEventListener.Get(LeftSelectBtn).onClick = LeftSelectBtnClick;
        UIEventListener.Get(SharedButton).onClick = this.SharedButtonClick;
        UIEventListener.Get(NextLevelButton).onClick = this.NextLevelButtonClick;
        return m_gameobject;
    }

    private void LeftSelectBtnClick(GameObject go)
    {
    }

    private void RightSelectBtnClick(GameObject go)
    {
    }


    private void NextLevelButtonClick(GameObject go)
    {
        var nextLevelId = SelectLevelManager.GetSelectLevelDataModule.CurLevelId + 1;
    }

    private void SharedButtonClick(GameObject go)
    {
    }


    private void ReturnButtonClick(GameObject go)
    {
        // Closes this view before opening the level select view.
        Singleton<ViewModuleManager>.GetSingleton().CloseView(ViewNames.PASS_VIEW);
        Singleton<ViewModuleManager>.GetSingleton().OpenView(ViewNames.SELECT_VIEW);
    }

    public void OnLanguageChange()
    {
    }

    public void OnOpen()
    {
        SelectLevelDataModule selectLevelDataModule = SelectLevelManager.GetSelectLevelDataModule;
        LevelConfig_Levels_levelTable lvlTable = selectLevelDataModule.GetLevelTableById(selectLevelDataModule.CurLevelId);
        // For a levelStar of 2, children 0 and 1 of LevelStarList have their own first child
        // deactivated, so the list needs at least levelStar children.
        for (int i = 0; i < lvlTable.levelStar; ++i)
        {
            LevelStarList.transform.GetChild(i).GetChild(0).gameObject.SetActive(false);
        }
    }

    public void SubscribeEvents(EventSystem eventSystem)
    {
    }
}
