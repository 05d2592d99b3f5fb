/*
 * Main menu view. It instantiates the MainUI prefab, shows a star count, a high score and a
 * localized label, and routes two buttons. The handle button swaps this view for the play view and
 * broadcasts an event; the option button broadcasts a game-over report and closes this view.
 * OnOpen blanks the star label, so SetData must be called after OnOpen or its star count is lost.
 */
using UnityEngine;
using System.Collections.Generic;

public class GameStartViewModule : EventObserver, Module, ViewModule , ILanguage {
    GameObject m_gameobject;
    GameObject HandleSprite;
    UILabel starNum;//钻石
	GameObject Opition;
    UILabel HandleLabel;
    UILabel ScoreHighNum;
    GameStartData m_data;
	public GameStartViewModule()
	{
	}
	

	public string GetName()
	{
		return ViewNames.GAME_START_VIEW;
	}

    public GameObject OnCreate()
    {
        m_gameobject = GameObject.Instantiate(ResourcesManager.Load<GameObject>("Prefab/UI/MainUI"));
        //collect all gameobject
        Dictionary<string, GameObject> objDic = ViewTools.collectAllGameObjects(m_gameobject);
        Opition = objDic["Opition"];
        HandleSprite = objDic["HandleSprite"];
        starNum = objDic["starNum"].GetComponent<UILabel>();
        UIEventListener.Get(HandleSprite).onClick = HandleSpriteClick;
        ViewTools.subscribeButtonEvent(Opition.gameObject, new EventDelegate(OpitionSpriteClick));

        HandleLabel = objDic["HandleLabel"].GetComponent<UILabel>();
        ScoreHighNum =objDic["ScoreHighNum"].GetComponent<UILabel>();
        return m_gameobject;
    }

    public void OnOpen()
    {
        OnLanguageChange();
        starNum.text = string.Empty;
    }

    public void OnClose()
    {
    }

    public void SetData(GameStartData data)
    {
        m_data = data;
        // data must be non-null; both numbers are shown as plain ToString output.
        starNum.text = data.starNum.ToString();
        ScoreHighNum.text = data.highScore.ToString();

    }
    public void SubscribeEvents(EventSystem eventSystem)
    {
		eventSystem.SubscribeEvent(EventNameID.LANGUAGE_CHANGE, this);

	}

	public void HandleEvent(EventObject eventObject)
	{
		if (m_gameobject == null)  return;

		switch (eventObject.m_eventId)
		   {
		   case EventNameID.LANGUAGE_CHANGE:
			   // The payload must be a boxed int. The label refresh reads its text from
			   // LanguageManager, not from this value.
			   LanguageType data = (LanguageType)((int)eventObject.m_eventObject);
			   OnLanguageChange();
			   break;
		   default:break;
		   }
	}
    void HandleSpriteClick(GameObject obj)
    {
        // Closes this view before opening the play view, then announces the start through the
        // event system.
        Singleton<ViewModuleManager>.GetSingleton().CloseView(ViewNames.GAME_START_VIEW);
		Singleton<ViewModuleManager>.GetSingleton().OpenView(ViewNames.PLAY_VIEW);
		Singleton<EventSystem>.GetSingleton().DispatchEvent(new EventObject(EventNameID.EVENT_GAME_MAIN_FOOTBALL_SOCRE, null));
	}
	void OpitionSpriteClick()
	{ 
		ReportData reportData = new ReportData();
        reportData.bestScore = 10;
        reportData.score = 10;
        reportData.starNum = 5;
        reportData.isBest = false;
		// The report is dispatched first, and then this view closes itself.
		Singleton<EventSystem>.GetSingleton().DispatchEvent(new EventObject(EventNameID.EVENT_SHOW_OPEN_GAMEOVER,reportData));
		Singleton<ViewModuleManager>.GetSingleton().CloseView(ViewNames.GAME_START_VIEW);
	}

    public void OnLanguageChange()
    {
        SetHandleLabel();
    }
    private void SetHandleLabel()
    {
        // The null check lets OnLanguageChange run safely before OnCreate has found the label; the
        // text is entry 17 from LanguageManager.
        if (HandleLabel != null)
        {
            HandleLabel.text = LanguageManager.GetInfoByID(17);
        }
    }
  
}
