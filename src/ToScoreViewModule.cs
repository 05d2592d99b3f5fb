/*
 * Rating prompt view with two buttons. OnCreate instantiates the prefab, and Load finds the
 * buttons, pairs four labels with language text ids and wires the clicks. The texts are rewritten
 * on every open and on each YouGuide_GameState event. The go button closes the view and then opens
 * m_urlPath through Application.OpenURL. The refuse button only closes the view.
 */
using UnityEngine;
using System.Collections.Generic;

public class ToScoreViewModule : EventObserver , Module ,ViewModule , ILanguage
{
    private GameObject m_gameObject;

	// 跳转按钮
	private GameObject m_goto;
	
	// 拒绝按钮
	private GameObject m_goout;

	private string m_urlPath = "https://play.google.com/store/apps/details?id=com.privifen.MrDash";

	/// <summary>
	/// 语言切换
	/// </summary>
	private List<LanguageLabel> m_languageLabels = new List<LanguageLabel>();

	/// <summary>
	/// Binds one label to a language text id; SetLanguageType rereads the text, so a language
	/// switch only needs this call.
	/// </summary>
	private class LanguageLabel
	{
		public int m_id;

		public UILabel m_label;

		public void SetLanguageType()
		{
			m_label.text = LanguageManager.GetInfoByID(m_id);
		}
	}

    public ToScoreViewModule()
    {
       
    }

    public GameObject OnCreate()
    {
    	m_gameObject = GameObject.Instantiate (ResourcesManager.Load<GameObject> ("Prefab/UI/gradeUI"));
		// 查找gameObject
		Load ();
		return m_gameObject;
    }
    public string GetName()
    {
        return ViewNames.TOSCORE;
    }

    public void OnOpen()
    {
		OnLanguageChange ();
    }

    public void OnClose()
    {

    }

    public void SubscribeEvents(EventSystem eventSystem)
    {
		eventSystem.SubscribeEvent(EventNameList.YouGuide_GameState, this);
    }
    public void HandleEvent(EventObject eventObject)
    {
        // Events that arrive before the view is built are ignored.
        if (m_gameObject == null)
        {
            return;
        }
        switch (eventObject.m_eventId)
        {
            case EventNameList.YouGuide_GameState:
			{
				OnLanguageChange ();
				break;
			}
        }
    }

	private void Load()
	{
		Dictionary<string, GameObject> go = ViewTools.collectAllGameObjects (m_gameObject);
		m_goto = go ["gotobutton"];
		m_goout = go ["refusebutton"];
		// Ids 18 to 21 are the language entries for the two body texts and the two button
		// captions.
		m_languageLabels.Add (new LanguageLabel { m_label = go["txt1"].GetComponent<UILabel>(),m_id = 18});
		m_languageLabels.Add (new LanguageLabel { m_label = go["txt2"].GetComponent<UILabel>(),m_id = 19});
		m_languageLabels.Add (new LanguageLabel { m_label = go["refuseLabel"].GetComponent<UILabel>(),m_id = 20});
		m_languageLabels.Add (new LanguageLabel { m_label = go["gotolabel"].GetComponent<UILabel>(),m_id = 21});
		UIEventListener.Get (m_goto).onClick = OnClickGotoButton;
		UIEventListener.Get (m_goout).onClick = OnClickGooutButton;
	}

	public void OpenURL()
	{
		Application.OpenURL (m_urlPath);
	}

	private void OnClickGotoButton(GameObject obj)
	{
		// The view is closed first, and the link is opened afterwards.
		Singleton<ViewModuleManager>.GetSingleton ().CloseView (ViewNames.TOSCORE);
		OpenURL ();
	}

	private void OnClickGooutButton(GameObject obj)
	{
		Singleton<ViewModuleManager>.GetSingleton ().CloseView (ViewNames.TOSCORE);
	}

	public void OnLanguageChange()
	{
		for(int i=0;i< m_languageLabels.Count;i++)
		{
			m_languageLabels [i].SetLanguageType ();
		}
	}
}
