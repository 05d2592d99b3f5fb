/*
 * Test screen for starting, resetting and exporting a run. OnCreate instantiates the prefab, finds
 * named children through ViewTools, wires four click handlers plus the auto-move toggle, and hides
 * the key sprite. OnOpen shows the start button, resets the score through the dispatcher, restarts
 * the hint tweens, sets the tip text and stops music. Start raises a GAME state switch and swaps
 * this view for the playing view. Reset only shows the start button again and raises GAME_RESET.
 * When the launcher's test UI flag is set, playing progress events write a percentage into lblKey.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using SonicBloom.Koreo;

public class TestViewModule : EventObserver, Module, ViewModule
{
    private GameObject m_gameobject;
	private GameObject StartSprite;
	private GameObject ResetSprite;
	private GameObject ExportMidiSprite;
	private UIToggle m_isAutoMove;

	private UILabel lblKey;
	private UISprite picKey;
	private TweenScale tweenScaleKey;
	private TweenColor tweenColorKey;

	private TweenPosition tweenPosTip;
	private TweenPosition tweenPosHand;
	private TweenScale tweenScaleClick;
	private TweenColor tweenColClick;

	private UILabel lblStar;
	private UILabel lblProgress;
	private UILabel LabelTips;
	private TweenColor tweenColBottomLeft;
	private TweenColor tweenColPicStar;
	private TweenColor tweenColLblStar;
	private TweenColor tweenColLblProgress;
	private GameObject btnReturn;
	private bool isPlay;
    public TestViewModule()
    {

    }

    public string GetName()
    {
        return ViewNames.TEST_VIEW;
    }

    public GameObject OnCreate()
    {
		m_gameobject = GameObject.Instantiate (ResourcesManager.Load<GameObject> ("Prefab/UI/TestUI"));
		Dictionary<string, GameObject> viewPool = ViewTools.collectAllGameObjects (m_gameobject);


		StartSprite = viewPool["StartSprite"];
		ResetSprite = viewPool["ResetSprite"];
		ExportMidiSprite = viewPool["ExportMidiSprite"];
		btnReturn = viewPool["btnReturn"];
		m_isAutoMove = viewPool["IsAutoToggle"].GetComponent<UIToggle>();
		lblKey = viewPool["lblKey"].GetComponent<UILabel>();
		picKey = viewPool["picKey"].GetComponent<UISprite>();
		LabelTips = viewPool["LabelTips"].GetComponent<UILabel>();

		tweenScaleKey = viewPool["picKey"].GetComponent<TweenScale>();
		tweenColorKey = viewPool["picKey"].GetComponent<TweenColor>();


		tweenScaleClick = viewPool["picQuan"].GetComponent<TweenScale>();
		tweenColClick = viewPool["picQuan"].GetComponent<TweenColor>();


		// The key tweens start disabled and ResetUI scales the key sprite to zero, so the key
		// indicator stays hidden until something enables it.
		tweenScaleKey.enabled = false;
		tweenColorKey.enabled = false;


		UIEventListener.Get(StartSprite).onClick = StartSpriteClick;
		UIEventListener.Get(ResetSprite).onClick = ResetSpriteClick;
		UIEventListener.Get(ExportMidiSprite).onClick = ExportMidiSpriteClick;
		UIEventListener.Get(btnReturn).onClick = OnBtnReturn;
		EventDelegate.Add( m_isAutoMove.onChange, IsAutoHandle);

		tweenPosTip = viewPool["LabelTips"].GetComponent<TweenPosition>();
		tweenPosHand = viewPool["StartSprite"].GetComponent<TweenPosition>();
		ResetUI();
        return m_gameobject;
    }

	/// <summary>
	/// Copies the toggle's new value into the launcher's auto-move flag on every change.
	/// </summary>
	void IsAutoHandle(){
		GameLauncher._gameLancher.isAutoMove = UIToggle.current.value;
	}
	/// <summary>
	/// 点击开始游戏
	/// </summary>
	/// <param name="obj">Object.</param>
	void StartSpriteClick(object obj)
	{
		// The game state switches before the views swap, so listeners see GAME before the playing
		// view opens.
		EventDispatcher.Instance.InvokeTrigger(EventNameList.SwtichGameState, GameState.GAME );
		Singleton<ViewModuleManager>.GetSingleton().CloseView(ViewNames.TEST_VIEW);
		Singleton<ViewModuleManager>.GetSingleton().OpenView(ViewNames.GAMEPLAYING_VIEW);
	}
	

	void ResetSpriteClick(object obj)
	{
		// The start button is shown again so that a new run can begin after the reset.
		StartSprite.SetActive(true);
		EventDispatcher.Instance.InvokeTrigger(EventNameList.SwtichGameState, GameState.GAME_RESET);
	}

	void ExportMidiSpriteClick(object obj)
	{
		EventDispatcher.Instance.InvokeTrigger(EventNameList.ExportMidiTable, null);
	}

	void OnBtnReturn(object obj){
		Singleton<ViewModuleManager>.GetSingleton().CloseView(ViewNames.TEST_VIEW);
		Singleton<ViewModuleManager>.GetSingleton().OpenView(ViewNames.GAME_START_VIEW);
	}
    public void OnOpen()
    {
		StartSprite.SetActive(true);
		m_isAutoMove.startsActive = GameLauncher._gameLancher.isAutoMove;
        ResetUI();
        EventDispatcher.Instance.InvokeTrigger(EventNameList.ResetScoreNull, null);
		// Each open rewinds the hint tweens to their start before playing them forward again.
		tweenPosHand.ResetToBeginning();
		tweenPosTip.ResetToBeginning();
		tweenScaleClick.ResetToBeginning();
		tweenColClick.ResetToBeginning();
		if (SelectLevelManager.GetSelectLevelDataModule.CurLevelId == 1)
		{
		}
		tweenPosTip.Play(true);
		tweenPosHand.Play(true);
		tweenScaleClick.Play(true);
		tweenColClick.Play(true);
		// The tip text comes from language entry 33 and is reread on every open.
		LabelTips.text = LanguageManager.GetInfoByID(33);
		MusicController.StopMusic();

	}

    public void OnClose()
    {

    }

    public void SetData(GameStartData data)
    {

    }

	public void SubscribeEvents(EventSystem eventSystem)
    {
		eventSystem.SubscribeEvent(EventNameList.YouGuide_GameState, this);
		eventSystem.SubscribeEvent(EventNameList.MusicLoadingProgress, this);
		eventSystem.SubscribeEvent(EventNameList.GetMapKeyProgress, this);
		// Playing progress is subscribed only in test UI mode; the other three events are
		// subscribed but have no case in HandleEvent that acts on them.
		if (GameLauncher._gameLancher.isTestUI)
		{
			eventSystem.SubscribeEvent(EventNameList.PlayingProgress, this);
		}
        
    }
    public void HandleEvent(EventObject eventObject)
    {
        // Events can arrive before OnCreate has built the view; they are dropped until then.
        if (m_gameobject == null)
        {
            return;
        }
        switch (eventObject.m_eventId)
        {
			case EventNameList.MusicLoadingProgress:
				break;
			case EventNameList.PlayingProgress:
				// The payload must be a boxed float, and any other type throws on the cast. A
				// value of 0.456 shows 46%. Math.Round rounds halves to even, so 0.125 shows 12%.
				float progress = (float)eventObject.m_eventObject;
				lblKey.text = string.Format("{0}%", Math.Round(progress* 100,0));
				break;
           default:
                break;
        }
    }


    private void ResetUI()
    {
        // A scale of zero hides the key sprite without deactivating it.
        picKey.transform.localScale = Vector3.zero;
    }

	
}
