/*
 * Runs the revive prompt for the current level. On open it raises the level's fail count, wires
 * the buttons and slides the panels in. When the slide ends, a countdown starts, and if it runs
 * out the game ends. The player can pay diamonds, watch a video ad or open a shop; the shop and
 * video paths pause the shared mTimer, and event handlers resume it. Both the revive path and the
 * close path slide the panels out and act only when the reverse tween finishes. OnOpen registers
 * five listeners that OnClose removes.
 */
using Boomlagoon.JSON;
using UnityEngine;
using System.Collections.Generic;
using Local;
public class ResurrectionViewModule : EventObserver, Module, ViewModule,ILanguage
{

    private GameObject m_gameobject;
    private GameObject resObj;
    private GameObject resurrObj;
    private GameObject removeAdObj;
    private UIButton buyBtn;
    private UIButton videoBtn;
    private UIButton removeADBtn;
    private UILabel buyLabel;
    private UILabel videoLabel;
    private UIButton closeBtn;
    private UILabel timeLabel;
    private UILabel removeADCostLabel;

    private UILabel resurrectionDesLabel;
    private UILabel removeDesLabel;

    private TweenPosition tpResrr;
    private TweenPosition tpAD;
    private TweenScale tsTime;

    private UILabel coinLabel;
    private UILabel dimoLabel;
    private UIButton addCoinBtn;
    private UIButton addDimoainBtn;
    private TweenAlpha taBuyPanel;

    private UILabel TipsLabel;

    private float waitTime;

    private Local.Timer mTimer;

    private SelectLevelData CurLvlData
    {
        get {
            // Looks the level data up again on every read; nothing is cached, so failNum changes
            // made through it land on whatever object the data module returns.
            SelectLevelDataModule dataModule = Singleton<DataModuleManager>.GetSingleton().GetDataModule<SelectLevelDataModule>(DataNames.SelectLevelDataModule);
            return dataModule.GetLevelDataByCurId();
        }
    }
    private int FailNum
    {
        get { return CurLvlData.failNum; }
    }

    private int ResrrCost
    {
        get {
            // The price grows with the fail count, clamped to the table. For example, failNum 1
            // reads index 0, failNum 0 also reads index 0, and any count past the table's end
            // reads its last entry.
            int p_index = FailNum - 1;
            p_index = Mathf.Clamp(p_index, 0, GameDefine.ResrrectionCost.Length - 1);

            return GameDefine.ResrrectionCost[p_index];
        }
    }

    private GameDataModule gameData
    {
        get { return Singleton<DataModuleManager>.GetSingleton().GetDataModule<GameDataModule>(DataNames.GameDataModule); }
    }
    
    
    /// <summary>
    /// Decides whether the ad panel is shown and which of the two tweens carries the show and hide
    /// callbacks.
    /// </summary>
    private bool RemovedId
    {
        get { return ShopManager.Instance.HasRemovedID(); }
    }
    

    public string GetName()
    {
        return ViewNames.Resurrection_View;
    }

    public GameObject OnCreate()
    {
        m_gameobject = GameObject.Instantiate(ResourcesManager.Load<GameObject>("Prefab/UI/ResurrectionViewUI"));
        // Children are fetched by name, so a prefab missing any of these names throws here.
        Dictionary<string, GameObject> gobjs = ViewTools.collectAllGameObjects(m_gameobject);

        resObj = gobjs["ResObj"];
        resurrObj = gobjs["ResrrObj"];
        removeAdObj = gobjs["ADObj"];

        buyBtn = gobjs["CostBtn"].GetComponent<UIButton>();
        videoBtn = gobjs["VideoBtn"].GetComponent<UIButton>();
        buyLabel = gobjs["CostLabel"].GetComponent<UILabel>();
        videoLabel = gobjs["VideoLabel"].GetComponent<UILabel>();
        closeBtn = gobjs["CloseBtn"].GetComponent<UIButton>();
        removeADBtn = gobjs["RemoveADBtn"].GetComponent<UIButton>();

        tpResrr = gobjs["ResrrObj"].GetComponent<TweenPosition>();
        tpAD = gobjs["ADObj"].GetComponent<TweenPosition>();
        timeLabel = gobjs["TimeL"].GetComponent<UILabel>();
        tsTime = gobjs["TimeL"].GetComponent<TweenScale>();

        removeADCostLabel = gobjs["RemoveCostLabel"].GetComponent<UILabel>();
        resurrectionDesLabel = gobjs["ResurrectionDes"].GetComponent<UILabel>();
        removeDesLabel = gobjs["RemoveDesLabel"].GetComponent<UILabel>();

        coinLabel = gobjs["lblGoldPoint"].GetComponent<UILabel>();
        dimoLabel = gobjs["lblDiamondPoint"].GetComponent<UILabel>();
        addCoinBtn = gobjs["btn_GoldPoint"].GetComponent<UIButton>();
        addDimoainBtn = gobjs["btn_DiamondPoint"].GetComponent<UIButton>();
        taBuyPanel = gobjs["Group_Public"].GetComponent<TweenAlpha>();

        TipsLabel = gobjs["TipsLabel"].GetComponent<UILabel>();

        return m_gameobject;
    }

    private void ToShowViewData()
    {
        // Counted before anything else, so ResrrCost and the video check below already include
        // this showing. The first showing prices at index 0 and is the only one that can offer the
        // video.
        CurLvlData.failNum++;

        // The view is reopened on every failure, so old handlers are cleared first; without this
        // each click would run once per earlier showing.
        buyBtn.onClick.Clear();
        videoBtn.onClick.Clear();
        removeADBtn.onClick.Clear();
        closeBtn.onClick.Clear();
        addCoinBtn.onClick.Clear();
        addDimoainBtn.onClick.Clear();

        addCoinBtn.isEnabled = false;
        addDimoainBtn.isEnabled = false;

        buyBtn.onClick.Add(new EventDelegate(DoYesResurrection));
        videoBtn.onClick.Add(new EventDelegate(DoViewVideo));
        removeADBtn.onClick.Add(new EventDelegate(DoRemoveAD));
        closeBtn.onClick.Add(new EventDelegate(CloseView));
        addCoinBtn.onClick.Add(new EventDelegate(OnClickBuyGold));
        addDimoainBtn.onClick.Add(new EventDelegate(OnClickBuyDimoan));
        buyLabel.text = ResrrCost.ToString();
        videoLabel.text = LanguageManager.GetInfoByID(40);

        resurrectionDesLabel.text = LanguageManager.GetInfoByID(38);
        removeDesLabel.text = LanguageManager.GetInfoByID(39);

        coinLabel.text = gameData.Gold.ToString();
        dimoLabel.text = gameData.Diamond.ToString();

        // Five-second countdown; the label shows it statically until OnShowComplete starts the
        // timer after the slide-in.
        waitTime = 5.0f;
        timeLabel.text = waitTime.ToString();

        // The video button appears only on the first failure and only when a video ad is ready.
        // When it is hidden, the buy button moves to x = 0 to sit centred; otherwise it sits at x
        // = -137 beside the video button.
        if (CurLvlData.failNum > 1 || !ADUtils.Instance.isCanShowAd(ADUtils.AD_TYPE.TYPE_AD_VIDEO))
        {
            videoBtn.gameObject.SetActive(false);
            buyBtn.transform.localPosition = new Vector3(0, -123, 0);
        }
        else
        {
            videoBtn.gameObject.SetActive(true);
            buyBtn.transform.localPosition = new Vector3(-137, -123, 0);
        }

        // Each showing swaps in a freshly added tween carrying the same settings. The new
        // component starts with no onFinished handlers from the previous showing, and it is
        // snapped to its from position before playing.
        TweenPosition newTP = tpResrr.gameObject.AddComponent<TweenPosition>();
        CopyTweenPosition(tpResrr, newTP);
        tpResrr = newTP;
        tpResrr.ResetToBeginning();
        tpResrr.transform.localPosition = tpResrr.from;
        tpAD.gameObject.SetActive(!RemovedId);
        // With the ad panel inactive its tween would not run, so the countdown hook goes on the
        // revive panel's tween; otherwise it goes on the ad panel's tween.
        if (RemovedId)
        {
            tpResrr.onFinished.Clear();
            tpResrr.onFinished.Add(new EventDelegate(OnShowComplete));
        }
        else
        {
            TweenPosition ad_TP = tpAD.gameObject.AddComponent<TweenPosition>();
            CopyTweenPosition(tpAD, ad_TP);
            tpAD = ad_TP;
            tpAD.ResetToBeginning();
            tpAD.transform.localPosition = tpAD.from;
            tpAD.onFinished.Clear();
            tpAD.onFinished.Add(new EventDelegate(OnShowComplete));
            tpAD.Play();
        }

        

        tpResrr.Play();

        tsTime.Play();
        taBuyPanel.ResetToBeginning();
        taBuyPanel.Play();

        UmengUtils.m_builder.SendMessageByID(GAEventType.M2_ShowMenu_Resurrection);
    }
    private void OnClickBuyDimoan()
    {
        if (mTimer != null)
        {
            mTimer.pauseTimer();
        }
        resObj.SetActive(false);
        Singleton<ViewModuleManager>.GetSingleton().CloseView(ViewNames.BuyCoinView);
        Singleton<ViewModuleManager>.GetSingleton().OpenView(ViewNames.BuyDiamondView);
    }
    void OnClickBuyGold()
    {
        if (mTimer != null)
        {
            mTimer.pauseTimer();
        }

        resObj.SetActive(false);
        Singleton<ViewModuleManager>.GetSingleton().OpenView(ViewNames.BuyCoinView);
        Singleton<ViewModuleManager>.GetSingleton().CloseView(ViewNames.BuyDiamondView);
    }
    /// <summary>
    /// Only these six settings carry over; any other tween setting on the new component keeps its
    /// default. Unity destroys the old component at the end of the frame.
    /// </summary>
    void CopyTweenPosition(TweenPosition oldTP, TweenPosition newTP)
    {
        newTP.from = oldTP.from;
        newTP.to = oldTP.to;
        newTP.animationCurve = oldTP.animationCurve;
        newTP.delay = oldTP.delay;
        newTP.duration = oldTP.duration;
        newTP.ignoreTimeScale = oldTP.ignoreTimeScale;
        GameObject.Destroy(oldTP);
    }

    private void OnShowComplete()
    {
        // Any earlier countdown is destroyed first, so only one timer drives the view.
        if (mTimer != null)
            mTimer.destory();
        mTimer = Local.Timer.createTimer("resrrTimer");
        mTimer.startTiming(waitTime, OnTimerEnd, UpdateWaitingTime, true, false, true);
    }

    private void UpdateWaitingTime(float p)
    {
        // Turns progress into whole seconds left, rounded up. With waitTime 5 and p = 0.5 this
        // gives (int)2.5 + 1 = 3; as p nears 1 the label holds at 1 rather than 0, and p = 0 would
        // give 6.
        int secondsLeft = (int)(waitTime * (1 - p)) + 1;
        timeLabel.text = secondsLeft.ToString();
    }

    private void OnTimerEnd()
    {
        // Running out of time counts as declining: CloseView slides the panels out and ends the
        // game.
        mTimer.destory();
        timeLabel.text = "1";
        CloseView();
    }


    void DoYesResurrection()
    {
        // Purchases are accepted only while mTimer reports it is timing. Taps during the slide-in,
        // before OnShowComplete, or while a shop or video has paused it do nothing.
        if (mTimer == null || !mTimer.IsTimering)
        {
            return ;
        }

        if (mTimer != null)
        {
            mTimer.pauseTimer();
        }

        // With enough diamonds a floating "-cost" tip plays first. Only when its position tween
        // finishes are the diamonds deducted (a negative amount is passed) and the revive callback
        // run.
        if (ResrrCost <= gameData.Diamond)
        {
            TipsLabel.text = "-" + ResrrCost;
            TweenPosition tpLabel = TipsLabel.GetComponent<TweenPosition>();
            tpLabel.ResetToBeginning();
            tpLabel.PlayForward();
            tpLabel.onFinished.Clear();
            EventDelegate.Callback tipsCallBack =delegate
            {
                TipsLabel.text = string.Empty;
                TipsLabel.gameObject.SetActive(false);
                    // ResrrCost is read again here, after the tween; failNum does not change in
                    // between, so it is the same price shown on the button.
                    ViewTools.DoConsumption(ResrrCost*(-1), CurrencyType.diamond, delegate(bool mValue)
                    {
                        OnYesResurrectionCallBack(mValue); 
                    });
                UmengUtils.m_builder.SendMessageByID(GAEventType.M2_Dimoan_Resurrection);
            };
            TipsLabel.gameObject.SetActive(true);
            tpLabel.onFinished.Add(new EventDelegate(tipsCallBack));
            TweenAlpha ta = TipsLabel.GetComponent<TweenAlpha>();
            ta.ResetToBeginning();
            ta.PlayForward();

        }
        else
        {
            // Too few diamonds: a red tip appears and the diamond shop opens, which keeps the
            // timer paused and hides this panel until OnCloseBuyView.
            ViewTools.ShowTips(LanguageManager.GetInfoByID(41), Color.red);
            OnClickBuyDimoan();
        }
    }

    /// <summary>
    /// Shared by the diamond path and a finished video, which passes true. The body does the same
    /// thing whatever result holds: it stops the countdown and, once the panels are out, closes the
    /// views and respawns the ball.
    /// </summary>
    void OnYesResurrectionCallBack(bool result)
    {
        if (mTimer != null)
        {
            mTimer.destory();
        }
        EventDelegate.Callback onTweenComplete = delegate
        {
            bool isGuid = Singleton<ViewModuleManager>.GetSingleton().IsOpened(ViewNames.GUIDE_VIEW);
            if (isGuid)
            {
                Singleton<ViewModuleManager>.GetSingleton().CloseView(ViewNames.GUIDE_VIEW);
            }
            Singleton<ViewModuleManager>.GetSingleton().CloseView(ViewNames.Resurrection_View);
			Ball.theBall.ReSpawn ();
        };

        ToPlayReverse(onTweenComplete);

    }
    /// <summary>
    /// The decline path. The timer is destroyed so it cannot fire again during the slide-out, and
    /// DoNoResurrection runs when the reverse tween finishes.
    /// </summary>
    void CloseView()
    {
        if (mTimer != null)
        {
            mTimer.destory();
        }
        ToPlayReverse(DoNoResurrection);
       	Singleton<ViewModuleManager>.GetSingleton().CloseView (ViewNames.WarningComingSoonView );
    }

    /// <summary>
    /// Both panels reverse, but the callback hangs on the same tween that OnShowComplete was hooked
    /// to. An inactive ad panel's tween would never finish and so would never call back.
    /// </summary>
    private void ToPlayReverse(EventDelegate.Callback ac)
    {
        if (RemovedId)
        {
            tpResrr.PlayReverse();
            tpAD.PlayReverse();

            tpResrr.onFinished.Clear();
            tpResrr.onFinished.Add(new EventDelegate(ac));
        }
        else
        {
            tpResrr.PlayReverse();
            tpAD.PlayReverse();

            tpAD.onFinished.Clear();
            tpAD.onFinished.Add(new EventDelegate(ac));
        }

        taBuyPanel.PlayReverse();
    }


    /// <summary>
    /// Pauses the countdown and starts the ad; the outcome comes back through the OnViewVideo
    /// event. If no ad is ready, nothing happens and the countdown keeps running.
    /// </summary>
    void DoViewVideo()
    {
        if (ADUtils.Instance.isCanShowAd(ADUtils.AD_TYPE.TYPE_AD_VIDEO))
        {
            if (mTimer != null)
            {
                mTimer.pauseTimer();
            }
            ADUtils.Instance.showAd(ADUtils.AD_TYPE.TYPE_AD_VIDEO);
        }
  

    }

    void DoRemoveAD()
    {

    }

    /// <summary>
    /// Closes this view and any open guide view, then tells the game to switch to GAME_END.
    /// </summary>
    void DoNoResurrection()
    {
        Singleton<ViewModuleManager>.GetSingleton().CloseView(ViewNames.Resurrection_View);
        bool isGuid = Singleton<ViewModuleManager>.GetSingleton().IsOpened(ViewNames.GUIDE_VIEW);
        if (isGuid)
        {
            Singleton<ViewModuleManager>.GetSingleton().CloseView(ViewNames.GUIDE_VIEW);
        }
        EventDispatcher.Instance.InvokeTrigger(EventNameList.SwtichGameState, GameState.GAME_END);
    }

    #region IEventObserver implementation

    public void SubscribeEvents(EventSystem eventSystem)
    {
    }

    public void HandleEvent(EventObject eventObject)
    {
    }

    #endregion

    #region ViewModule implementation

    /// <summary>
    /// Listeners are added before ToShowViewData, so currency refreshes and shop-close events are
    /// handled from the first frame of the showing.
    /// </summary>
    public void OnOpen()
    {
        EventDispatcher.Instance.AddListenerTrigger(EventNameList.OnInputAction, OnInputAction);
        EventDispatcher.Instance.AddListenerTrigger(EventNameList.Refresh_gold, OnRefreshGold);
        EventDispatcher.Instance.AddListenerTrigger(EventNameList.Refresh_diamond, OnRefreshDiamond);
        EventDispatcher.Instance.AddListenerTrigger(EventNameList.OnCloseBuyView, OnCloseBuyView);

        EventDispatcher.Instance.AddListenerTrigger(EventNameList.OnViewVideo, OnViewVideo);

        ToShowViewData();
    }

    /// <summary>
    /// Removes exactly the five listeners OnOpen adds, so reopening does not leave duplicates.
    /// </summary>
    public void OnClose()
    {
        EventDispatcher.Instance.RemoveListenerTrigger(EventNameList.OnInputAction, OnInputAction);
        EventDispatcher.Instance.RemoveListenerTrigger(EventNameList.Refresh_gold, OnRefreshGold);
        EventDispatcher.Instance.RemoveListenerTrigger(EventNameList.Refresh_diamond, OnRefreshDiamond);
        EventDispatcher.Instance.RemoveListenerTrigger(EventNameList.OnCloseBuyView, OnCloseBuyView);

        EventDispatcher.Instance.RemoveListenerTrigger(EventNameList.OnViewVideo, OnViewVideo);
    }

    public void OnLanguageChange()
    {

    }

    #endregion

    /// <summary>
    /// A tap anywhere except a button with a collider passes -1 to changeTargetTime on the
    /// countdown. The handler does nothing while the view or the revive panel is hidden, as when a
    /// shop is open.
    /// </summary>
    private void OnInputAction(object mData)
    {
        if (m_gameobject == null || !m_gameobject.activeSelf || !resObj.gameObject.activeSelf)
        {
            return;
        }
        GameObject _inputGo = UICamera.hoveredObject;


        if (_inputGo != null && _inputGo.GetComponent<UIButton>() != null && _inputGo.GetComponent<BoxCollider>() != null)
        {
            return;
        }

        if (mTimer != null)
        {
            mTimer.changeTargetTime(-1);
        }
    }

    private void OnRefreshGold(object mData)
    {
        coinLabel.text = mData.ToString();
    }
    private void OnRefreshDiamond(object mData)
    {
        dimoLabel.text = mData.ToString();
    }
    /// <summary>
    /// A shop closed: the panel hidden by OnClickBuyGold or OnClickBuyDimoan comes back and the
    /// paused countdown resumes.
    /// </summary>
    private void OnCloseBuyView(object mData)
    {
        resObj.SetActive(true);
        if (mTimer != null)
        {
            mTimer.connitueTimer();
        }
    }

    private void OnViewVideo(object mData)
    {
        if (mData == null)
        {
            return;
        }
        // The payload is expected to be a boxed int holding a VideoCallBack value; any other boxed
        // type throws on this cast.
        VideoCallBack callback = (VideoCallBack)((int)mData);
        // A closed video counts as a finished view and revives for free, but only while the revive
        // panel is visible. A failed video resumes the countdown, and any other value does
        // nothing.
        if (callback == VideoCallBack.Close)
        {
            if (resObj.activeSelf)
            {
                OnYesResurrectionCallBack(true);
                UmengUtils.m_builder.SendMessageByID(GAEventType.M2_ViewVideo_Resurrection);
            }
        }
        else if (callback == VideoCallBack.Fail)
        {
            if (mTimer != null)
            {
                mTimer.connitueTimer();
            }
        }
    }
}
