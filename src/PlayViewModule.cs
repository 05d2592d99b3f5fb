/*
 * Runs the in-game HUD: the score label plus pause, home and continue controls with a resume
 * countdown. Pause swaps in the home and continue buttons and dispatches ActionPause. Continue
 * starts a 3-second countdown registered with CoroutineManager under COUNTDOWN_TIME; when it
 * reaches zero, ContinueGame restores the HUD and dispatches ContinueGame, and Home cancels it.
 * RefreshScore events update the score while the view is active.
 */
using System.Collections;
using UnityEngine;

/// <summary>
/// 游戏界面
/// </summary>
public class PlayViewModule : EventObserver, Module, ViewModule
{
    private GameObject m_gameobject;
    private WaftingScoreController m_waftingScoreController;
    private UILabel ScoreLabel;
    private GameObject PauseSprite;
    private GameObject HomeSprite;
    private GameObject ContinueSprite;
    private GameObject TimeLabel;
    /// <summary>
    /// Seconds left in the resume countdown, reset to 3 each time Continue is pressed.
    /// </summary>
    private float m_CountDownTime = 3;

    public GameObject OnCreate()
    {
        m_gameobject = Object.Instantiate(ResourcesManager.Load<GameObject>("Prefab/UI/PlayUI"));
        var dictionary = ViewTools.collectAllGameObjects(m_gameobject);
        ScoreLabel = dictionary["ScoreLabel"].GetComponent<UILabel>();
        PauseSprite = dictionary["PauseSprite"];
        HomeSprite = dictionary["HomeSprite"];
        ContinueSprite = dictionary["ContinueSprite"];
        TimeLabel = dictionary["TimeLabel"];
        UIEventListener.Get(PauseSprite).onClick = PauseClickHandler;
        UIEventListener.Get(HomeSprite).onClick = HomeClickHandler;
        UIEventListener.Get(ContinueSprite).onClick = ContinueClickHandler;
        return m_gameobject;
    }

    public void OnOpen()
    {
        // Every open starts in the running state: only pause visible and the score blank.
        PauseSprite.SetActive(true);
        HomeSprite.SetActive(false);
        ContinueSprite.SetActive(false);
        TimeLabel.SetActive(false);
        ScoreLabel.text = string.Empty;
    }

    public void OnClose()
    {
    }

    public string GetName()
    {
        return ViewNames.PLAY_VIEW;
    }

    private void PauseClickHandler(GameObject obj)
    {
        TimeLabel.SetActive(false);
        PauseSprite.SetActive(false);
        HomeSprite.SetActive(true);
        ContinueSprite.SetActive(true);
        // The buttons switch before the pause is dispatched.
        Singleton<EventSystem>.GetSingleton().DispatchEvent(new EventObject(EventTypeEnum.ActionPause.ToInt(), null));
    }

    private void HomeClickHandler(GameObject obj)
    {
        // Going home ends a countdown that Continue started, so the game is not resumed after it.
        CoroutineManager.DestroyCoroutine(CoroutineManagerType.COUNTDOWN_TIME);
        Singleton<ViewModuleManager>.GetSingleton().CloseView(ViewNames.PLAY_VIEW);
        Singleton<EventSystem>.GetSingleton().DispatchEvent(new EventObject(EventTypeEnum.Destory.ToInt(), null));
    }

    private void ContinueClickHandler(GameObject obj)
    {
        // Home stays visible during the countdown so the player can still leave.
        HomeSprite.SetActive(true);
        ContinueSprite.SetActive(false);
        TimeLabel.SetActive(true);

        TimeLabel.GetComponent<UILabel>().text = string.Empty;
        m_CountDownTime = 3;
        CoroutineManager.CreateCoroutine(CoroutineManagerType.COUNTDOWN_TIME,CountDownTime());
    }

    /// <summary>
    /// Each run waits about one frame's deltaTime, subtracts deltaTime and starts a fresh coroutine
    /// under the same key instead of looping. At 60 fps that is about 180 runs from 3 to 0, and
    /// "{0:0.0}" shows 2.96 as "3.0".
    /// </summary>
    private IEnumerator CountDownTime()
    {
        yield return new WaitForSeconds(Time.deltaTime);
        m_CountDownTime -= Time.deltaTime;
        if (m_CountDownTime>0)
        {
            CoroutineManager.CreateCoroutine(CoroutineManagerType.COUNTDOWN_TIME, CountDownTime());
        }
        else
        {
            // The value is clamped to 0 so the final label reads "0.0" instead of a negative
            // number.
            m_CountDownTime = 0;
            ContinueGame();
        }
        string unpausedTimeStr = string.Format("{0:0.0}", m_CountDownTime);
        TimeLabel.GetComponent<UILabel>().text = unpausedTimeStr + string.Empty;
    }

    private void ContinueGame()
    {
        // Destroys the coroutine under COUNTDOWN_TIME before restoring the running HUD and
        // resuming.
        CoroutineManager.DestroyCoroutine(CoroutineManagerType.COUNTDOWN_TIME);
        PauseSprite.SetActive(true);
        HomeSprite.SetActive(false);
        ContinueSprite.SetActive(false);
        TimeLabel.SetActive(false);
        Singleton<EventSystem>.GetSingleton().DispatchEvent(new EventObject(EventTypeEnum.ContinueGame.ToInt(), null));
    }

    public void SubscribeEvents(EventSystem eventSystem)
    {
        eventSystem.SubscribeEvent(EventTypeEnum.RefreshScore.ToInt(), this);
    }

    public void HandleEvent(EventObject eventObject)
    {
        // Events are dropped while the view is not created or is hidden.
        if (m_gameobject == null || !m_gameobject.activeSelf)
        {
            return;
        }
        if (eventObject.m_eventId == EventTypeEnum.RefreshScore.ToInt())
        {
            if (ScoreLabel != null)
            {
                // The payload must be a boxed int.
                this.ScoreLabel.text = (int) eventObject.m_eventObject + string.Empty;
            }
        }
    }

    private void DestroyWafting()
    {
        m_waftingScoreController.Refresh();
    }

    private void CreateWafting(WaftingScoreData data)
    {
        m_waftingScoreController.SetData(data);
    }
}
