using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The intro overlay over the camera's opening move. A tap on it skips the intro; the main menu
/// closes it when the intro is done.
/// </summary>
public class AnimationViewModule : EventObserver , Module , ViewModule
{
    private GameObject m_gameObject;

    public string GetName()
    {
        return ViewNames.animationView;
    }

    public void HandleEvent(EventObject eventObject)
    {
    }

    public GameObject OnCreate()
    {
        m_gameObject = GameObject.Instantiate(ResourcesManager.Load<GameObject>(CommonDefine.ResourcesPath_UI + "AnimationViewUI"));
        Dictionary<string, GameObject> viewPool = ViewTools.collectAllGameObjects(m_gameObject);
        UIEventListener.Get(viewPool["Skip"]).onClick = OnSkip;
        return m_gameObject;
    }

    void OnSkip(GameObject go)
    {
        EventDispatcher.Instance.InvokeTrigger(EventNameList.SkipAnimation, null);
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
