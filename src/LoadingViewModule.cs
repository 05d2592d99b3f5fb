/*
 * Loading screen that shows progress as a filled sprite and a percentage label, both updated by
 * Event_UI_Change_Loading events while the view is active.
 */
using UnityEngine;
using System.Collections.Generic;

public class LoadingViewModule : EventObserver, Module, ViewModule {

    GameObject m_gameobject;
    UISprite LoadingSprite;
    UILabel LoadPercentLabel;
    public LoadingViewModule()
    {

    }

    public GameObject OnCreate()
    {
        m_gameobject = GameObject.Instantiate(ResourcesManager.Load<GameObject>("Prefab/UI/LoadingUI"));
        Dictionary<string, GameObject> objDic = ViewTools.collectAllGameObjects(m_gameobject);
        LoadPercentLabel = objDic["LoadPercentLabel"].GetComponent<UILabel>();
        LoadingSprite = objDic["LoadingSprite"].GetComponent<UISprite>();
        return m_gameobject;
    }

    public void OnOpen()
    {
        // Each open starts with an empty bar and 0%.
        LoadingSprite.fillAmount = 0.0f;
        LoadPercentLabel.text = string.Format("0%");
    }

    public void OnClose()
    {
    }

    public string GetName()
    {
        return ViewNames.LOADING_VIEW;
    }

    public void SubscribeEvents(EventSystem eventSystem)
    {
        eventSystem.SubscribeEvent(EventNameID.Event_UI_Change_Loading, this);

    }

	public void HandleEvent(EventObject eventObject)
	{
        // Progress events are ignored before OnCreate and while the view is hidden.
        if (m_gameobject == null || m_gameobject.activeSelf == false) return;
		switch(eventObject.m_eventId)
		{
		case EventNameID.Event_UI_Change_Loading:
			{
                    // The payload must be a boxed float, normally from 0 to 1. It is not rounded:
                    // 0.5 shows 50% and 0.25 shows 25%.
                    float value = (float)eventObject.m_eventObject;
                    LoadingSprite.fillAmount = value;
                    LoadPercentLabel.text = (value * 100) + "%";
			}
			break;
		default:
			break;
		}
	}
}
