/*
 * Shows the end-of-game report. OnCreate instantiates the prefab, binds labels and sprites by name
 * and subscribes restart, home and share buttons. SetData fills the score, best score and star
 * count, replays scale tweens, reapplies language texts, and shows either the new-best header with
 * a particle effect or the plain score header. A LanguageChange event reapplies the texts, and the
 * buttons navigate between views.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 结束界面
/// </summary>
public class ReportViewModule : EventObserver, Module, ViewModule, ILanguage
{
    private GameObject m_gameobject;
    public GameObject Score;
    private GameObject newbest;
    public UILabel ScoreNumber;
    private UILabel BestNumber;
    private UISprite Restart;
    private UISprite HomePageButton;
    private UISprite HomepageIcon;
    private GameObject m_effectlihuaUI;

    private UILabel m_bestLabel;
    private UILabel m_shareButtonLabel;

    private UILabel starNum;

    public GameObject OnCreate()
    {
        m_gameobject =
            UnityEngine.Object.Instantiate<GameObject>(ResourcesManager.Load<GameObject>("Prefab/UI/ScoreUI"));
        Dictionary<string, GameObject> dictionary = ViewTools.collectAllGameObjects(this.m_gameobject);
        this.Score = dictionary["Score"];
        this.newbest = dictionary["newbest"];
        this.ScoreNumber = dictionary["ScoreNumber"].GetComponent<UILabel>();
        this.BestNumber = dictionary["BestNumber"].GetComponent<UILabel>();
        this.Restart = dictionary["Restart"].GetComponent<UISprite>();
        this.HomePageButton = dictionary["HomePageButton"].GetComponent<UISprite>();
        this.HomepageIcon = dictionary["HomepageIcon"].GetComponent<UISprite>();
        this.m_effectlihuaUI = dictionary["Effect_lihua"];
        this.m_bestLabel = dictionary["Best"].GetComponent<UILabel>();
        this.m_shareButtonLabel = dictionary["ShareButtonLabel"].GetComponent<UILabel>();
        this.starNum = dictionary["starNum"].GetComponent<UILabel>();
        ViewTools.subscribeButtonEvent(Restart.gameObject, new EventDelegate(this.onClickRestart));
        ViewTools.subscribeButtonEvent(this.HomePageButton.gameObject, new EventDelegate(this.onClickHomePage));
        ViewTools.subscribeButtonEvent(dictionary["ShareButton"], new EventDelegate(this.OnClickShare));
        return this.m_gameobject;
    }

    public void OnOpen()
    {
        // Opening clears the star count; SetData fills it again.
        starNum.text = string.Empty;
    }

    public void OnClose()
    {
    }

    public string GetName()
    {
        return ViewNames.REPORT_VIEW;
    }

    public void SetData(ReportData data)
    {
        this.ScoreNumber.text = "" + data.score;
        this.BestNumber.text = "" + data.bestScore;
        starNum.text = data.starNum.ToString();
        // Each tween is reset and played forward, so the scale animations restart on every call.
        TweenScale[] componentsInChildren = m_gameobject.GetComponentsInChildren<TweenScale>();
        for (int j = 0; j < componentsInChildren.Length; j++)
        {
            componentsInChildren[j].ResetToBeginning();
            componentsInChildren[j].PlayForward();
        }
        OnLanguageChange();

        // A best score plays the effect and shows the new-best header instead of the score header;
        // otherwise the effect object is deactivated.
        if (data.isBest)
        {
            ParticleSystemTool.Play(this.m_effectlihuaUI);
            this.newbest.SetActive(true);
            this.Score.SetActive(false);
        }
        else
        {
            this.newbest.SetActive(false);
            this.Score.SetActive(true);
            this.m_effectlihuaUI.SetActive(false);
        }
    }

    public void SubscribeEvents(EventSystem eventSystem)
    {
        eventSystem.SubscribeEvent(EventTypeEnum.LanguageChange.ToInt(), this);
    }

    public void HandleEvent(EventObject eventObject)
    {
        if (this.m_gameobject == null)
        {
            return;
        }
        // Only LanguageChange is handled; its payload is cast to int, and the labels are refilled
        // from LanguageManager.
        if (eventObject.m_eventId != EventTypeEnum.LanguageChange.ToInt())
        {
        }
        else
        {
            LanguageType language = (LanguageType)((int)eventObject.m_eventObject);
            OnLanguageChange();
        }
    }


    public void onClickRestart()
    {
        // Closes the report, dispatches RestartGame, then opens the play view, whose OnOpen resets
        // the HUD.
        Singleton<ViewModuleManager>.GetSingleton().CloseView(ViewNames.REPORT_VIEW);
        Singleton<EventSystem>.GetSingleton().DispatchEvent(new EventObject(EventTypeEnum.RestartGame.ToInt(), null));
        Singleton<ViewModuleManager>.GetSingleton().OpenView(ViewNames.PLAY_VIEW);
    }

    private void onClickHomePage()
    {
        Singleton<ViewModuleManager>.GetSingleton().CloseView(ViewNames.REPORT_VIEW);
        Singleton<ViewModuleManager>.GetSingleton().OpenView(ViewNames.GAME_START_VIEW);
    }

    #region 分享点击

    public void OnClickShare()
    {
        Singleton<ViewModuleManager>.GetSingleton().OpenView(ViewNames.SHARE);
    }

    #endregion    

    #region 多语言

    private void SetNewbestLabel()
    {
        //设置标题语言
        if (newbest != null)
        {
            // Each setter fetches text by numeric id from LanguageManager. The newbest, best and
            // score setters check for null, and the share label setter does not.
            newbest.GetComponent<UILabel>().text = LanguageManager.GetInfoByID(5);
        }
    }

    private void SetBestLabel()
    {
        //设置标题语言
        if (m_bestLabel != null)
        {
            m_bestLabel.text = LanguageManager.GetInfoByID(6);
        }
    }

    private void SetScoreLabel()
    {
        //设置标题语言
        if (Score != null)
        {
            Score.GetComponent<UILabel>().text = LanguageManager.GetInfoByID(7);
        }
    }

    private void SetShareButtonLabel()
    {
        m_shareButtonLabel.text = LanguageManager.GetInfoByID(23);
    }

    public void OnLanguageChange()
    {
        // Called by SetData and by the LanguageChange handler, so every label follows the current
        // language.
        SetNewbestLabel();
        SetBestLabel();
        SetScoreLabel();
        SetShareButtonLabel();
    }

    #endregion
}
