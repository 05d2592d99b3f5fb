/*
 * Training view whose only behaviour is building its prefab: OnCreate instantiates TrainingUI and
 * returns the root for the view manager, and every other member except GetName is empty.
 */
using UnityEngine;
using System.Collections.Generic;

public class TrainingViewModule : EventObserver , Module , ViewModule , ILanguage
{
    private GameObject m_gameobject;
    public TrainingViewModule()
    {

    }

    public string GetName()
    {
        return ViewNames.TRAINING_VIEW;
    }

    public GameObject OnCreate()
    {
        m_gameobject = GameObject.Instantiate(ResourcesManager.Load<GameObject>("Prefab/UI/TrainingUI"));
        Dictionary<string, GameObject> viewPool = ViewTools.collectAllGameObjects(m_gameobject);
        return m_gameobject;
    }

    public void SubscribeEvents(EventSystem eventSystem)
    {
       
    }
    public void HandleEvent(EventObject eventObject)
    {
    }

    public void OnOpen()
    {

    }

    public void OnClose()
    {

    }
	public void OnLanguageChange(){}

}
