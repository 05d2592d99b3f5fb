/*
 * Tutorial overlay. It replays its pointer animations each time it opens, and when the hand is
 * tapped it fires the GuideHandle trigger and then closes itself.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class GuideViewModule : EventObserver, Module, ViewModule
{
	GameObject m_gameObject;
    GameObject HandleSprite;
    TweenScale tweenClick;
	TweenScale tweenHand;
	TweenColor tweenColor;

	public GuideViewModule()
	{

	}

	public GameObject OnCreate()
	{
        m_gameObject = UnityEngine.Object.Instantiate(ResourcesManager.Load<GameObject>("Prefab/UI/GuideUI"));
        Dictionary<string, GameObject> objDic = ViewTools.collectAllGameObjects(m_gameObject);
        HandleSprite = objDic["HandleSprite"];
		tweenClick = objDic ["picQuan"].GetComponent<TweenScale> ();
		tweenHand = objDic ["HandleSprite"].GetComponent<TweenScale> ();
		tweenColor = objDic ["picQuan"].GetComponent<TweenColor> ();
        UIEventListener.Get(HandleSprite).onClick = HandleSpriteOnClick;
        return m_gameObject;
    }
	public string GetName()
	{
		return ViewNames.GUIDE_VIEW;
	}

    public void OnOpen()
    {
		// Each tween is reset before it plays, so every open restarts the ring and hand animations
		// from the first frame. OnCreate must have run to cache them.
		tweenClick.ResetToBeginning ();
		tweenClick.PlayForward ();
		tweenHand.ResetToBeginning ();
		tweenHand.PlayForward ();
		tweenColor.ResetToBeginning ();
		tweenColor.PlayForward ();
    }
	public void OnClose()
	{
	}
		
	void HandleSpriteOnClick(object obj)
	{
		// The trigger carries no payload, and the view then closes itself through the manager.
		EventDispatcher.Instance.InvokeTrigger (EventNameList.GuideHandle, null);
		Singleton<ViewModuleManager>.GetSingleton().CloseView(ViewNames.GUIDE_VIEW);
	}


	public void SubscribeEvents(EventSystem eventSystem)
	{
		eventSystem.SubscribeEvent(EventNameID.LANGUAGE_CHANGE, this);
		
	}
	
	public void HandleEvent(EventObject eventObject)
	{
		if (m_gameObject == null)  return;
		
		switch (eventObject.m_eventId)
		{
		case EventNameID.LANGUAGE_CHANGE:
			break;
		default:break;
		}
	}
}
