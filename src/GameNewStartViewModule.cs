/*
 * Builds and drives the main menu screen: it loads a UI prefab, looks up its parts by name, and
 * wires four bottom tabs (endless, training, store, settings) plus play, shop and settings
 * buttons. Each tab button sets its toggle, and the toggle handler shows that tab's group or view,
 * slides the bottom highlight under the button, swaps sprites and points the camera. Events from
 * the global event system rebuild the 3D backdrop scene, refresh the training badge, or start the
 * delayed intro fade after loading. OnCreate must run first; HandleEvent ignores events until it
 * has, and OnOpen does nothing on its first call. OnClose and OnOpen share a flag so the
 * play-button animation is reversed on the next reopen.
 */
using System.Collections;
using UnityEngine;
using System.Collections.Generic;

public class GameNewStartViewModule : EventObserver, Module, ViewModule, ILanguage
{

    /// <summary>
    /// Root of the instantiated menu prefab; stays null until OnCreate, and HandleEvent returns
    /// early while it is null.
    /// </summary>
    GameObject m_gameobject;
    GameObject PlayStart;
    TweenAlpha tweenTitleMgr;
    TweenAlpha tweenViewMgr;
    TweenAlpha tweenPlayBtnMgr;
    TweenPosition tweenShopPos;
    TweenPosition tweenSettingPos;
    GameObject SettingButton;
    GameObject ShopButton;
    GameObject PlayStartBack;

    /// <summary>
    /// Data passed in through SetData and handed on unchanged to the settings view when the
    /// settings button is clicked.
    /// </summary>
    GameStartData m_data;

    //退回动画激发的标志位
    bool Reverseflag;
    /// <summary>
    /// Instance of the level's scene model, replaced on each scene rebuild; the old one is
    /// destroyed first so only one exists at a time.
    /// </summary>
    GameObject game3dObj;

    /// <summary>
    /// Second object loaded from the level's scene path, rebuilt and destroyed together with
    /// game3dObj.
    /// </summary>
    GameObject m_scene;
    UILabel lblBestScore;

    GameObject groupInfiniteMode;
    GameObject group_Public;
    GameObject groupTrainingMode;
    GameObject groupStoreMode;

    UIToggle toggleInfiniteMode;
    UIToggle toggleTrainingMode;
    UIToggle toggleModelMode;
    UIToggle toggleSettingMode;

    UIButton btnInfiniteMode;
    UIButton btnTrainingMode;
    UIButton btnModelMode;
    UIButton btnSettingMode;

    UISprite picInfiniteMode;
    UISprite picTrainingMode;
    UISprite picModelMode;
    UISprite picSettingMode;

    Main_TrainingViewModule trainingView;
    GameObject pic_AlreadyPlayUnlockTraining;
    TweenPosition tweenBtnBottom;
    /// <summary>
    /// Helper transform created in OnCreate and reparented on demand, so a button's world position
    /// can be read in the bottom bar's local space.
    /// </summary>
    Transform temp_Target;
    TweenPosition tweenLineLeft1;
    TweenPosition tweenLineLeft2;
    TweenPosition tweenLineRight1;
    TweenPosition tweenLineRight2;
    Transform Anchor_TopLeft_Money;
    TweenAlpha tweenGround_White;
    public UILabel timeLable;
    TweenPosition tweenLogo;
    GameObject Anchor_Center_SettingMode;
    GameObject Anchor_Bottom_Public;
    /// <summary>
    /// Group or view root of whichever tab was last turned on; SetGroupActive shows or hides it.
    /// </summary>
    GameObject groupGameObject;
    /// <summary>
    /// Counts how often the endless tab has been turned on; only the second and later entries
    /// replay its line, title and logo animations.
    /// </summary>
    int infiniteEnterTimes;
    /// <summary>
    /// Set once the background line tweens have their ranges captured, so the ranges are not
    /// recomputed on later entries.
    /// </summary>
    bool isSetLine;
    bool isAlreadyInitLevel;
    /// <summary>
    /// False until the first OnOpen call, which only sets it and returns without building the
    /// scene.
    /// </summary>
    bool isInit;
    /// <summary>
    /// Id of the level whose scene was built last by either scene-building method.
    /// </summary>
    int m_showSceneId = 1;

    public Main_TrainingViewModule TrainingView
    {
        get
        {
            return trainingView;
        }
    }

    public string GetName()
    {
        return ViewNames.GAME_START_VIEW;
    }

    /// <summary>
    /// Order matters: level and training data are initialised before the prefab is built, and every
    /// lookup is by object name in the collected dictionary, which throws KeyNotFoundException if
    /// the prefab lacks that name. Each tab toggle forwards its change to a handler, and each tab
    /// button only sets its toggle and the camera blur. For each tab button the position tween runs
    /// from the current spot up by half the sprite height; a sprite 80 units tall rises 40 units.
    /// Returns the prefab root for the caller to own.
    /// </summary>
    public GameObject OnCreate()
    {
        // Created once here and reused by PlayTweenBtnBottom for every tab change.
        temp_Target = new GameObject().transform;
        SelectLevelManager.GetSelectLevelDataModule.InitLevelData();
        TrainingDataManager.GetTrainingDataModule.InitData();
        this.m_gameobject = GameObject.Instantiate(ResourcesManager.Load<GameObject>("Prefab/UI/MainViewUI"));
        Dictionary<string, GameObject> dic = ViewTools.collectAllGameObjects(m_gameobject);
        this.PlayStart = dic["PlayStart"];
        this.ShopButton = dic["ShopButton"];
        this.SettingButton = dic["SettingButton"];
        this.PlayStartBack = dic["PlayStartBack"];
        ViewTools.subscribeButtonEvent(this.SettingButton, new EventDelegate(SettingButtonClick));
        UIEventListener.Get(this.ShopButton).onClick = ShopButtonClick;
        UIEventListener.Get(this.PlayStart).onClick = PlayStartClick;
        tweenPlayBtnMgr = dic["PlayStartBack"].GetComponent<TweenAlpha>();
        tweenTitleMgr = dic["TITLE"].GetComponent<TweenAlpha>();
        tweenViewMgr = m_gameobject.GetComponent<TweenAlpha>();
        tweenShopPos = ShopButton.GetComponent<TweenPosition>();
        tweenSettingPos = SettingButton.GetComponent<TweenPosition>();
        lblBestScore = dic["lblBestScore"].GetComponent<UILabel>();


        groupInfiniteMode = dic["Group_InfiniteMode"];
        // Rewinds the fade so the endless group starts hidden until DoInitUI plays it forward.
        groupInfiniteMode.GetComponent<TweenAlpha>().ResetToBeginning();

        groupTrainingMode = dic["Group_TrainingMode"];

        groupStoreMode = dic["Group_StoreMode"];

        group_Public = dic["Group_Public"];
        group_Public.GetComponent<TweenAlpha>().ResetToBeginning();


        toggleInfiniteMode = dic["tog_InfiniteMode"].GetComponent<UIToggle>();
        toggleInfiniteMode.onChange.Add(new EventDelegate(() =>
        {
            OnToggleInfiniteMode(toggleInfiniteMode);
        }));

        toggleTrainingMode = dic["tog_TrainingMode"].GetComponent<UIToggle>();
        toggleTrainingMode.onChange.Add(new EventDelegate(() =>
        {
            OnToggleTrainingMode(toggleTrainingMode);
        }));

        toggleModelMode = dic["tog_ModelMode"].GetComponent<UIToggle>();
        toggleModelMode.onChange.Add(new EventDelegate(() =>
        {
            OnToggleModelMode(toggleModelMode);
        }));

        toggleSettingMode = dic["tog_SettingMode"].GetComponent<UIToggle>();
        toggleSettingMode.onChange.Add(new EventDelegate(() =>
        {
            OnToggleSettingMode(toggleSettingMode);
        }));

        btnInfiniteMode = dic["btn_InfiniteMode"].GetComponent<UIButton>();
        btnInfiniteMode.onClick.Add(new EventDelegate(OnBtnInfiniteMode));
        btnInfiniteMode.transform.GetComponent<TweenPosition>().from = btnInfiniteMode.transform.localPosition;
        btnInfiniteMode.transform.GetComponent<TweenPosition>().to = new Vector3(
            btnInfiniteMode.transform.localPosition.x,
            btnInfiniteMode.transform.localPosition.y + btnInfiniteMode.transform.GetComponent<UISprite>().localSize.y * 0.5f,
            btnInfiniteMode.transform.localPosition.z);

        btnTrainingMode = dic["btn_TrainingMode"].GetComponent<UIButton>();
        btnTrainingMode.onClick.Add(new EventDelegate(OnBtnTrainingMode));
        btnTrainingMode.transform.GetComponent<TweenPosition>().from = btnTrainingMode.transform.localPosition;
        btnTrainingMode.transform.GetComponent<TweenPosition>().to = new Vector3(
            btnTrainingMode.transform.localPosition.x,
            btnTrainingMode.transform.localPosition.y + btnTrainingMode.transform.GetComponent<UISprite>().localSize.y * 0.5f,
            btnTrainingMode.transform.localPosition.z);

        btnModelMode = dic["btn_ModelMode"].GetComponent<UIButton>();
        btnModelMode.onClick.Add(new EventDelegate(OnBtnModelMode));
        btnModelMode.transform.GetComponent<TweenPosition>().from = btnModelMode.transform.localPosition;
        btnModelMode.transform.GetComponent<TweenPosition>().to = new Vector3(
            btnModelMode.transform.localPosition.x,
            btnModelMode.transform.localPosition.y + btnModelMode.transform.GetComponent<UISprite>().localSize.y * 0.5f,
            btnModelMode.transform.localPosition.z);

        btnSettingMode = dic["btn_SettingMode"].GetComponent<UIButton>();
        btnSettingMode.onClick.Add(new EventDelegate(OnBtnSettingMode));
        btnSettingMode.transform.GetComponent<TweenPosition>().from = btnSettingMode.transform.localPosition;
        btnSettingMode.transform.GetComponent<TweenPosition>().to = new Vector3(
            btnSettingMode.transform.localPosition.x,
            btnSettingMode.transform.localPosition.y + btnSettingMode.transform.GetComponent<UISprite>().localSize.y * 0.5f,
            btnSettingMode.transform.localPosition.z);

        picInfiniteMode = dic["btn_InfiniteMode"].GetComponent<UISprite>();
        picTrainingMode = dic["btn_TrainingMode"].GetComponent<UISprite>();
        picModelMode = dic["btn_ModelMode"].GetComponent<UISprite>();
        picSettingMode = dic["btn_SettingMode"].GetComponent<UISprite>();
        timeLable = dic["TimeLabel"].GetComponent<UILabel>();
        tweenBtnBottom = dic["ground_btnBottom"].GetComponent<TweenPosition>();
        Anchor_Bottom_Public = dic["Anchor_Bottom_Public"];
        tweenLineLeft1 = dic["background_LineLeft_13579"].GetComponent<TweenPosition>();
        tweenLineLeft2 = dic["background_LineLeft_24680"].GetComponent<TweenPosition>();
        tweenLineRight1 = dic["background_LineRight_13579"].GetComponent<TweenPosition>();
        tweenLineRight2 = dic["background_LineRight_24680"].GetComponent<TweenPosition>();
        tweenLogo = dic["Panel_Top"].GetComponent<TweenPosition>();
        Anchor_TopLeft_Money = dic["Anchor_TopLeft_Money"].transform;
        Anchor_Center_SettingMode = dic["Anchor_Center_SettingMode"];

        pic_AlreadyPlayUnlockTraining = dic["pic_AlreadyPlayUnlockTraining"];
        // Needs pic_AlreadyPlayUnlockTraining, looked up just above, to set the badge's starting
        // state.
        OnEventAlreadyPlayUnlockTraining();
        tweenGround_White = dic["ground_White"].GetComponent<TweenAlpha>();

        // The training sub-view receives the same name dictionary and its group root, and is
        // refreshed on each OnOpen.
        trainingView = new Main_TrainingViewModule(groupTrainingMode, dic);
        EventDispatcher.Instance.AddListenerTrigger(EventNameList.RefreshFatigueCoolDown, RefreshFatigueCoolDown);
        EventDispatcher.Instance.AddListenerTrigger(EventNameList.SkipAnimation, SkipAnimation);

        return this.m_gameobject;
    }

    /// <summary>
    /// Stops the pending delayed coroutine from OnEventRunUI, then runs the intro step at once, so
    /// the UI appears without waiting for the camera clip and DoInitUI is not run again when the
    /// wait ends.
    /// </summary>
    private void SkipAnimation(object mObject)
    {
        CoroutineManager.DestroyCoroutine(CoroutineManagerType.InitUI);
        DoInitUI();
    }

    /// <summary>
    /// The payload must be a boxed int of seconds; the label shows only minutes and seconds, so
    /// 3725 gives minute 3725 / 60 % 60 = 2 and second 3725 % 60 = 5, shown as "02:05". The label
    /// is blanked while fatigue points are 15 or more.
    /// </summary>
    private void RefreshFatigueCoolDown(object mObject)
    {
        int mTimerCount = (int)mObject;

        string content = string.Format("{1:d2}:{2:d2}", mTimerCount / 60 / 60, (mTimerCount) / 60 % 60, mTimerCount % 60);

        var data = Singleton<DataModuleManager>.GetSingleton().GetDataModule<GameDataModule>(DataNames.GameDataModule);

        timeLable.text = data.FatiguePoint >= 15 ? string.Empty : content;
    }

    #region 主界面menu按钮--代码修改

    #region 按钮事件

    /// <summary>
    /// Turning the toggle on runs OnToggleInfiniteMode; this tab is the only one that turns the
    /// camera blur off, the other three turn it on.
    /// </summary>
    private void OnBtnInfiniteMode()
    {
        toggleInfiniteMode.value = true;
        EventDispatcher.Instance.InvokeTrigger(EventNameList.Camera_BlurMovie, false);
    }
    private void OnBtnTrainingMode()
    {
        toggleTrainingMode.value = true;
        EventDispatcher.Instance.InvokeTrigger(EventNameList.Camera_BlurMovie, true);
    }
    private void OnBtnModelMode()
    {
        toggleModelMode.value = true;
        EventDispatcher.Instance.InvokeTrigger(EventNameList.Camera_BlurMovie, true);
    }
    private void OnBtnSettingMode()
    {
        toggleSettingMode.value = true;
        EventDispatcher.Instance.InvokeTrigger(EventNameList.Camera_BlurMovie, true);
    }

    #endregion

    #region Toggle的操作
    /// <summary>
    /// Runs on both on and off changes of the toggle; the block after the if (button tween, sprite
    /// swap, hiding money, camera) runs in both cases. On turning on, it fades in the white
    /// overlay, clears the training grid map and loads grid level 0, and slides the bottom
    /// highlight under this button.
    /// </summary>
    private void OnToggleInfiniteMode(UIToggle mToggle)
    {
        groupInfiniteMode.SetActive(mToggle.value);
        if (mToggle.value == true)
        {
            // While the endless tab is shown, it is the group that SetGroupActive toggles.
            groupGameObject = groupInfiniteMode;

            // The first time the endless tab is shown, the bottom bar and best score stay hidden,
            // and the pref is set so this happens once only; later entries show them again.
            if (ModulePrefs.GetInt("isFirstLaunch", 0) == 0)
            {
                Anchor_Bottom_Public.SetActive(false);
                lblBestScore.gameObject.SetActive(false);
                ModulePrefs.SetInt("isFirstLaunch", 1);
            }
            else
            {
                Anchor_Bottom_Public.SetActive(true);
                lblBestScore.gameObject.SetActive(true);
            }
            ExtendTools.TweenAlphaPlay(tweenGround_White.transform, true, null, true);
            OnChangeViewInfinite(mToggle.value);

            // The map is cleared before loading so the grid of level 0 does not stack on an
            // earlier map.
            RevertMap.DeleteMap();
            RevertMap.LoadTrainingGridLevel(0);

            PlayTweenBtnBottom(btnInfiniteMode.transform.position);


            infiniteEnterTimes++;
            // The first entry is skipped here, so only re-entries replay the fades and line tweens
            // and close the settings, language and shop views opened by other tabs.
            if (infiniteEnterTimes > 1)
            {
                if (!isSetLine)//设置线条同A/B速度一致
                {
                    isSetLine = true;
                    // Each line swings 5 units left and right of where it stands when first
                    // captured; recapturing after a tween had moved it would shift that range.
                    tweenLineLeft1.from = new Vector3(tweenLineLeft1.transform.localPosition.x + -5f, tweenLineLeft1.transform.localPosition.y, tweenLineLeft1.transform.localPosition.z);
                    tweenLineLeft1.to = new Vector3(tweenLineLeft1.transform.localPosition.x + 5f, tweenLineLeft1.transform.localPosition.y, tweenLineLeft1.transform.localPosition.z);
                    tweenLineLeft2.from = new Vector3(tweenLineLeft2.transform.localPosition.x + -5f, tweenLineLeft2.transform.localPosition.y, tweenLineLeft2.transform.localPosition.z);
                    tweenLineLeft2.to = new Vector3(tweenLineLeft2.transform.localPosition.x + 5f, tweenLineLeft2.transform.localPosition.y, tweenLineLeft2.transform.localPosition.z);
                    tweenLineRight1.from = new Vector3(tweenLineRight1.transform.localPosition.x + -5f, tweenLineRight1.transform.localPosition.y, tweenLineRight1.transform.localPosition.z);
                    tweenLineRight1.to = new Vector3(tweenLineRight1.transform.localPosition.x + 5f, tweenLineRight1.transform.localPosition.y, tweenLineRight1.transform.localPosition.z);
                    tweenLineRight2.from = new Vector3(tweenLineRight2.transform.localPosition.x + -5f, tweenLineRight2.transform.localPosition.y, tweenLineRight2.transform.localPosition.z);
                    tweenLineRight2.to = new Vector3(tweenLineRight2.transform.localPosition.x + 5f, tweenLineRight2.transform.localPosition.y, tweenLineRight2.transform.localPosition.z);
                }
                tweenLineLeft1.ResetToBeginning();
                tweenLineLeft1.Play(true);
                tweenLineLeft2.ResetToBeginning();
                tweenLineLeft2.Play(true);
                tweenLineRight1.ResetToBeginning();
                tweenLineRight1.Play(true);
                tweenLineRight2.ResetToBeginning();
                tweenLineRight2.Play(true);

                ExtendTools.TweenAlphaPlay(groupInfiniteMode.transform, true, null, true);
                ExtendTools.TweensPosPlay(groupInfiniteMode.transform, true, null, true);
                ExtendTools.TweensAlphaPlay(tweenTitleMgr.gameObject.transform, true, null, true);
                ExtendTools.TweenPosPlay(tweenLogo.transform, true, null, true);
                ExtendTools.TweensAlphaPlay(lblBestScore.transform, true, null, true);

                Singleton<ViewModuleManager>.GetSingleton().CloseView(ViewNames.Setting_ScriptModule);
                Singleton<ViewModuleManager>.GetSingleton().CloseView(ViewNames.Select_LanguageView);
                Singleton<ViewModuleManager>.GetSingleton().CloseView(ViewNames.shoppingView);
            }
        }

        PlayTweenBtnPlay(btnInfiniteMode.transform, mToggle.value);
        picInfiniteMode.spriteName = mToggle.value ? "MatchOn" : "MatchOff";
        btnInfiniteMode.normalSprite = mToggle.value ? "MatchOn" : "MatchOff";
        // The money display is hidden only on this tab; the other three tabs show it.
        Anchor_TopLeft_Money.gameObject.SetActive(false);

        // Same fixed camera entry that OnOpen uses for the default mode.
        EventDispatcher.Instance.InvokeTrigger(EventNameList.ForceDeployCamera, new DeployCameraData(Trigger_MoveCameraType.Fixed, GameDataModule.m_ListMoveCameraData[17]));
    }

    /// <summary>
    /// Clears the overlay's finish callbacks so handlers added earlier do not run when this tab's
    /// fade ends.
    /// </summary>
    void OnChangeViewInfinite(bool mValue)
    {
        groupInfiniteMode.SetActive(mValue);
        tweenGround_White.onFinished.Clear();
    }

    /// <summary>
    /// Reports the toggle state to listeners at once, so turning off also closes the training view;
    /// turning on fires the same event again through OnChangeViewTraining. Turning off also closes
    /// any open coin or diamond purchase dialog.
    /// </summary>
    private void OnToggleTrainingMode(UIToggle mToggle)
    {
        EventDispatcher.Instance.InvokeTrigger(EventNameList.TrainingViewOpen, mToggle.value);
        if (mToggle.value == true)
        {
            //白屏
            ExtendTools.TweenAlphaPlay(tweenGround_White.transform, true, null, true);
            OnChangeViewTraining(mToggle.value);

            // For this tab SetGroupActive targets the training group itself, not a separate view.
            groupGameObject = groupTrainingMode;

            PlayTweenBtnBottom(btnTrainingMode.transform.position);

            Singleton<ViewModuleManager>.GetSingleton().CloseView(ViewNames.Setting_ScriptModule);
            Singleton<ViewModuleManager>.GetSingleton().CloseView(ViewNames.Select_LanguageView);
        }
        else
            CloseBuyView();

        PlayTweenBtnPlay(btnTrainingMode.transform, mToggle.value);
        picTrainingMode.spriteName = mToggle.value ? "LevelOn" : "LevelOff";
        btnTrainingMode.normalSprite = mToggle.value ? "LevelOn" : "LevelOff";
        Anchor_TopLeft_Money.gameObject.SetActive(true);
        // Same fixed camera entry that OnOpen uses for training mode.
        EventDispatcher.Instance.InvokeTrigger(EventNameList.ForceDeployCamera, new DeployCameraData(Trigger_MoveCameraType.Fixed, GameDataModule.m_ListMoveCameraData[18]));
    }

    void OnChangeViewTraining(bool mValue)
    {
        EventDispatcher.Instance.InvokeTrigger(EventNameList.TrainingViewOpen, mValue);
        tweenGround_White.onFinished.Clear();
    }

    /// <summary>
    /// The store tab opens the shopping view and takes that view's root as groupGameObject, so
    /// SetGroupActive then hides or shows the shop. The power, coin and diamond purchase views are
    /// closed on both on and off, and the analytics event is sent only on turning on.
    /// </summary>
    private void OnToggleModelMode(UIToggle mToggle)
    {
        groupStoreMode.SetActive(mToggle.value);
        if (mToggle.value == true)
        {
            PlayTweenBtnBottom(btnModelMode.transform.position);

            Singleton<ViewModuleManager>.GetSingleton().OpenView(ViewNames.shoppingView);
            groupGameObject = Singleton<ViewModuleManager>.GetSingleton().GetViewModule<ShoppingViewModule>(ViewNames.shoppingView).m_gameobject;
            Singleton<ViewModuleManager>.GetSingleton().CloseView(ViewNames.Setting_ScriptModule);
            Singleton<ViewModuleManager>.GetSingleton().CloseView(ViewNames.Select_LanguageView);
            UmengUtils.m_builder.SendMessageByID(GAEventType.M7_ClickShopBtn);
        }
        else
        {
            Singleton<ViewModuleManager>.GetSingleton().CloseView(ViewNames.shoppingView);
        }
        Singleton<ViewModuleManager>.GetSingleton().CloseView(ViewNames.BuyPowerView);
        CloseBuyView();
        PlayTweenBtnPlay(btnModelMode.transform, mToggle.value);
        picModelMode.spriteName = mToggle.value ? "StoreOn" : "StoreOff";
        btnModelMode.normalSprite = mToggle.value ? "StoreOn" : "StoreOff";
        Anchor_TopLeft_Money.gameObject.SetActive(true);
    }

    /// <summary>
    /// The settings tab opens the settings view, plays its item slide-in, and takes its root as
    /// groupGameObject; turning off closes that view and any purchase dialog. The shop view is
    /// closed when settings opens so only one of the two stays up.
    /// </summary>
    private void OnToggleSettingMode(UIToggle mToggle)
    {
        if (mToggle.value == true)
        {
            PlayTweenBtnBottom(btnSettingMode.transform.position);

            Singleton<ViewModuleManager>.GetSingleton().OpenView(ViewNames.Setting_ScriptModule);
            Singleton<ViewModuleManager>.GetSingleton().GetViewModule<SettingScriptModule>(ViewNames.Setting_ScriptModule).PlayTweenPosSettingItem();
            groupGameObject = Singleton<ViewModuleManager>.GetSingleton().GetViewModule<SettingScriptModule>(ViewNames.Setting_ScriptModule).GetSettingViewGameObject();
            Singleton<ViewModuleManager>.GetSingleton().CloseView(ViewNames.shoppingView);
            UmengUtils.m_builder.SendMessageByID(GAEventType.M7_ClickSettingBtn);
        }
        else
        {
            Singleton<ViewModuleManager>.GetSingleton().CloseView(ViewNames.Setting_ScriptModule);
            CloseBuyView();
        }
        PlayTweenBtnPlay(btnSettingMode.transform, mToggle.value);
        picSettingMode.spriteName = mToggle.value ? "SettingOn" : "SettingOff";
        btnSettingMode.normalSprite = mToggle.value ? "SettingOn" : "SettingOff";
        Anchor_TopLeft_Money.gameObject.SetActive(true);
    }

    #endregion

    #region 方法

    /// <summary>
    /// The target is moved under the bar's parent so setting its world position yields a local
    /// position in the bar's space; only that x is used, so the bar slides sideways under the
    /// button and keeps its own height and depth. The tween starts from wherever the bar is now, so
    /// a change mid-slide continues smoothly.
    /// </summary>
    void PlayTweenBtnBottom(Vector3 mTempPos)
    {
        temp_Target.parent = tweenBtnBottom.transform.parent;
        temp_Target.position = mTempPos;
        tweenBtnBottom.from = tweenBtnBottom.transform.localPosition;
        tweenBtnBottom.to = new Vector3(temp_Target.localPosition.x, tweenBtnBottom.transform.localPosition.y, tweenBtnBottom.transform.localPosition.z);
        tweenBtnBottom.ResetToBeginning();
        tweenBtnBottom.Play(true);
    }

    /// <summary>
    /// Forward plays the raise and scale for a selected button, reverse returns it; the final false
    /// argument is passed as is to both calls.
    /// </summary>
    void PlayTweenBtnPlay(Transform mBtn, bool mDir)
    {
        ExtendTools.TweenScalePlay(mBtn, mDir, null, false);
        ExtendTools.TweenPosPlay(mBtn, mDir, null, false);
    }

    #endregion

    #endregion

    /// <summary>
    /// Selects the store tab as if its bottom button were pressed.
    /// </summary>
    void ShopButtonClick(GameObject go)
    {
        // The shop tab is left through the bottom bar, hidden on the first launch.
        Anchor_Bottom_Public.SetActive(true);
        OnBtnModelMode();
    }

    /// <summary>
    /// Opens the settings view and passes it the data given through SetData; the open has to come
    /// before GetViewModule so the module is ready to receive the data.
    /// </summary>
    private void SettingButtonClick()
    {
        ReportData mReportData = new ReportData();
        mReportData.bestScore = 10;
        mReportData.score = 10;
        mReportData.starNum = 5;
        mReportData.isBest = false;
        Singleton<ViewModuleManager>.GetSingleton().OpenView(ViewNames.SETTING);
        Singleton<ViewModuleManager>.GetSingleton().GetViewModule<SettingViewModule>(ViewNames.SETTING).SetData(m_data);
    }

    /// <summary>
    /// Plays the fade-out of the menu and the slide of the shop and settings buttons; when the view
    /// fade ends, ChangeView switches to the skin view and the bottom bar and best score are shown.
    /// The start event is sent at most once per day, tracked through the saved time under the date
    /// key.
    /// </summary>
    void PlayStartClick(GameObject go)
    {
        tweenViewMgr.enabled = true;
        tweenPlayBtnMgr.enabled = true;
        tweenShopPos.enabled = true;
        tweenSettingPos.enabled = true;
        tweenShopPos.PlayForward();
        tweenSettingPos.PlayForward();
        tweenPlayBtnMgr.PlayForward();
        tweenViewMgr.AddOnFinished(ChangeView);
        tweenViewMgr.AddOnFinished(delegate ()
        {
            Anchor_Bottom_Public.SetActive(true);
            lblBestScore.gameObject.SetActive(true);
        });

        string dateKey = "meng_StartGame";
        if (!GameController.IsToday(dateKey))
        {
            UmengUtils.m_builder.SendMessageByID(GAEventType.M1_StartGame);
            GameController.SaveTime(dateKey);
        }
    }



    /// <summary>
    /// Disables the four tweens so they stay idle while the view is closed; OnOpen later rewinds
    /// the view fade and, through Reverseflag, reverses the others. The mode switch is sent before
    /// the reset state so the reset applies to endless mode.
    /// </summary>
    void ChangeView()
    {
        tweenViewMgr.enabled = false;
        tweenPlayBtnMgr.enabled = false;
        tweenShopPos.enabled = false;
        tweenSettingPos.enabled = false;
        Singleton<ViewModuleManager>.GetSingleton().CloseView(ViewNames.GAME_START_VIEW);
        Singleton<ViewModuleManager>.GetSingleton().OpenView(ViewNames.Skin_VIEW);
        EventDispatcher.Instance.InvokeTrigger(EventNameList.SwtichGameMode, GameMode.InfiniteMode);
        EventDispatcher.Instance.InvokeTrigger(EventNameList.SwtichGameState, GameState.GAME_RESET);
    }

    /// <summary>
    /// Destroys any earlier model and scene, builds both from the level's entry, and applies its
    /// ambient and fog colours and fog range, where the x of the distance vector is the start and y
    /// the end. The level id must be a key of the level dictionary or the lookup throws.
    /// </summary>
    public void CreateSceneAndCamera(bool isOnOpenCallBack, int curLevelId)
    {
        if (game3dObj)
        {
            UnityEngine.GameObject.Destroy(game3dObj);
        }
        if (m_scene)
        {
            UnityEngine.GameObject.Destroy(m_scene);
        }
        SceneData sceneData = GameDataModule.m_LevelDataDic[curLevelId];
        game3dObj = UnityEngine.GameObject.Instantiate(sceneData.SenceMoudleObj);
        game3dObj.transform.position = Vector3.zero;
        game3dObj.transform.rotation = Quaternion.identity;
        m_scene = UnityEngine.GameObject.Instantiate(ResourcesManager.Load<GameObject>(sceneData.scenePathName));
        RenderSettings.ambientLight = ColorConventor.HexToColor(sceneData.m_colorString);
        RenderSettings.fogColor = ColorConventor.HexToColor(sceneData.m_fogColorString);
        RenderSettings.fogEndDistance = sceneData.m_vfogDistance.y;
        RenderSettings.fogStartDistance = sceneData.m_vfogDistance.x;

        m_showSceneId = curLevelId;
    }

    /// <summary>
    /// Same rebuild as CreateSceneAndCamera, used for the current-scene event; here both objects
    /// are created before the model is placed at the origin.
    /// </summary>
    void CreateCurrSceneAndCamera(bool isOnOpenCallBack, int curLevelId)
    {
        if (game3dObj)
        {
            UnityEngine.GameObject.Destroy(game3dObj);
        }
        if (m_scene)
        {
            UnityEngine.GameObject.Destroy(m_scene);
        }
        SceneData sceneData = GameDataModule.m_LevelDataDic[curLevelId];
        game3dObj = UnityEngine.GameObject.Instantiate(sceneData.SenceMoudleObj);
        m_scene = UnityEngine.GameObject.Instantiate(ResourcesManager.Load<GameObject>(sceneData.scenePathName));

        game3dObj.transform.position = Vector3.zero;
        game3dObj.transform.rotation = Quaternion.identity;
        RenderSettings.ambientLight = ColorConventor.HexToColor(sceneData.m_colorString);
        RenderSettings.fogColor = ColorConventor.HexToColor(sceneData.m_fogColorString);
        RenderSettings.fogEndDistance = sceneData.m_vfogDistance.y;
        RenderSettings.fogStartDistance = sceneData.m_vfogDistance.x;
        m_showSceneId = curLevelId;
    }

    /// <summary>
    /// The first call, made during setup, only marks the module as initialised; later calls rebuild
    /// the scene if it is missing, start the menu music, and enter the in-game state when no game
    /// controller exists or its mode is still default. The camera is then fixed per mode, the title
    /// and logo replay, and the best score is shown as "BEST n" or blanked when zero.
    /// </summary>
    public void OnOpen()
    {
        if (!isInit)
        {
            isInit = true;
            return;
        }
        if (!game3dObj && isInit)
            CreateSceneAndCamera(true, SelectLevelManager.GetSelectLevelDataModule.CurLevelId);

        MusicController.PlayMusic("SelectLevel", true);
        if (GameController.m_gameControl == null || GameController.m_gameControl.CurMode == GameMode.Default)
        {
            Singleton<EventSystem>.GetSingleton().DispatchEvent(new EventObject(EventConst.EventId_StartMenu_Init, null));
            Singleton<GameApp>.GetSingleton().ActiveState(StateNames.InGameState);
        }

        if (GameController.m_gameControl.CurMode == GameMode.Default)
        {//进入无限模式
            EventDispatcher.Instance.InvokeTrigger(EventNameList.ForceDeployCamera, new DeployCameraData(Trigger_MoveCameraType.Fixed, GameDataModule.m_ListMoveCameraData[17]));
        }
        else if (GameController.m_gameControl.CurMode == GameMode.TrainingModel)
        {
            EventDispatcher.Instance.InvokeTrigger(EventNameList.ForceDeployCamera, new DeployCameraData(Trigger_MoveCameraType.Fixed, GameDataModule.m_ListMoveCameraData[18]));
        }

        this.tweenViewMgr.ResetToBeginning();
        this.tweenTitleMgr.ResetToBeginning();
        this.tweenTitleMgr.PlayForward();
        ExtendTools.TweensAlphaPlay(lblBestScore.transform, true, null, true);
        ExtendTools.TweenPosPlay(tweenLogo.transform, true, null, true);



        //播放结束动画，再关掉窗口的时候激发动画
        if (Reverseflag)
        {
            Reverseflag = false;
            tweenShopPos.PlayReverse();
            tweenSettingPos.PlayReverse();
            tweenPlayBtnMgr.PlayReverse();
        }

        SelectLevelDataModule selectLevelDataModule = SelectLevelManager.GetSelectLevelDataModule;

        // A best distance of 0 or less counts as no record, so the label is emptied rather than
        // showing "BEST 0".
        if (selectLevelDataModule.GetLevelDataByCurId().getBestMeterNum() > 0)
        {
            lblBestScore.text = string.Format("BEST {0}", selectLevelDataModule.GetLevelDataByCurId().getBestMeterNum());
        }
        else
            lblBestScore.text = string.Empty;

        TrainingView.OnViewOpen();

        // Restores the blur if the training tab was left selected, since the blur is otherwise
        // only set by the tab buttons.
        if (toggleTrainingMode.value == true)
        {
            EventDispatcher.Instance.InvokeTrigger(EventNameList.Camera_BlurMovie, true);
        }
    }

    /// <summary>
    /// Only arms the reverse animation; the scene and UI stay in place until the next OnOpen.
    /// </summary>
    public void OnClose()
    {
        Reverseflag = true;
    }

    public void SetData(GameStartData data)
    {
        m_data = data;
    }

    /// <summary>
    /// Registers this module for the seven event ids handled in HandleEvent; both unlock events
    /// lead to the same badge refresh.
    /// </summary>
    public void SubscribeEvents(EventSystem eventSystem)
    {
        eventSystem.SubscribeEvent(EventID.EventID_LanguageChanged, this);
        eventSystem.SubscribeEvent(EventConst.EventId_StartMenu_Init, this);
        eventSystem.SubscribeEvent(EventConst.Event_Id_MenuShowBackScene, this);
        eventSystem.SubscribeEvent(EventConst.Event_Id_ShowCurrScene, this);
        eventSystem.SubscribeEvent(EventConst.Event_id_UnlockLevelInfo, this);
        eventSystem.SubscribeEvent(EventConst.Event_id_UnlockLevelInfoToday, this);
        eventSystem.SubscribeEvent(EventConst.Event_id_GameLoadSuccessEvent, this);
    }

    /// <summary>
    /// Scene events carry the level id as a boxed int and the cast fails on any other payload. The
    /// start-menu event only destroys the scene model, which OnOpen rebuilds later if it is
    /// missing.
    /// </summary>
    public void HandleEvent(EventObject eventObject)
    {
        if (m_gameobject == null) return;
        switch (eventObject.m_eventId)
        {
            case EventID.EventID_LanguageChanged:
                LanguageType value = (LanguageType)(int)eventObject.m_eventObject;
                this.OnLanguageChange();
                break;
            case EventConst.Event_Id_MenuShowBackScene:
                CreateSceneAndCamera(false, (int)eventObject.m_eventObject);
                break;
            case EventConst.Event_Id_ShowCurrScene:
                CreateCurrSceneAndCamera(false, (int)eventObject.m_eventObject);
                break;
            case EventConst.EventId_StartMenu_Init:
                if (game3dObj)
                {
                    UnityEngine.GameObject.Destroy(game3dObj);
                }
                break;
            case EventConst.Event_id_UnlockLevelInfo:
                OnEventAlreadyPlayUnlockTraining();
                break;
            case EventConst.Event_id_UnlockLevelInfoToday:
                OnEventAlreadyPlayUnlockTraining();
                break;
            case EventConst.Event_id_GameLoadSuccessEvent:
                OnEventRunUI();
                break;
        }

    }

    /// <summary>
    /// Rewinds both group fades so they start hidden, then starts the delayed intro under the
    /// InitUI key, which SkipAnimation uses to cancel it.
    /// </summary>
    private void OnEventRunUI()
    {
        groupInfiniteMode.GetComponent<TweenAlpha>().ResetToBeginning();
        group_Public.GetComponent<TweenAlpha>().ResetToBeginning();

        CoroutineManager.CreateCoroutine(CoroutineManagerType.InitUI, YieldInitUI());

    }

    /// <summary>
    /// Waits the length of the camera clip named "Cam" minus 5 seconds, so for a 12 second clip the
    /// UI starts fading in after 7 seconds, before the clip ends.
    /// </summary>
    IEnumerator YieldInitUI()
    {
        yield return new WaitForSeconds(ExtendTools.GetAnimationClip(CameraManager.cameraManager.cameraShake.m_animator, "Cam").length - 5f);
        DoInitUI();
    }

    /// <summary>
    /// Stops the camera animator, marks the intro animation done, and fades in the endless and
    /// shared groups. On the first run ever, stored under a player pref key, it sends one
    /// frame-rate bucket from the current frame time: 0.02 seconds gives 50 fps and the top bucket,
    /// 0.025 gives 40 and the middle one. A frame time of 0 is treated as 1 second, landing in the
    /// lowest bucket. Finally the animation view is closed.
    /// </summary>
    private void DoInitUI()
    {
        CameraManager.cameraManager.cameraShake.m_animator.enabled = false;
        GameLauncher.isInitAnimation = true;

        ExtendTools.TweenAlphaPlay(groupInfiniteMode.transform, true, null, true);
        ExtendTools.TweenAlphaPlay(group_Public.transform, true, null, true);

        if (!PlayerPrefs.HasKey("FPS_Meng"))
        {
            PlayerPrefs.SetInt("FPS_Meng", 1);
            float t = Time.deltaTime;
            if (t == 0)
                t = 1;
            float frame = 1 / t;
            if (frame < 30)
            {
                UmengUtils.m_builder.SendMessageByID(GAEventType.FPS_0_30);
            }
            else if (frame < 50)
            {
                UmengUtils.m_builder.SendMessageByID(GAEventType.FPS_30_50);
            }
            else
            {
                UmengUtils.m_builder.SendMessageByID(GAEventType.FPS_50_Up);
            }
        }
        Singleton<ViewModuleManager>.GetSingleton().CloseView(ViewNames.animationView);
    }


    /// <summary>
    /// The badge shows only while training is unlocked and the player has not yet played it.
    /// </summary>
    void OnEventAlreadyPlayUnlockTraining()
    {
        var data = Singleton<DataModuleManager>.GetSingleton().GetDataModule<GameDataModule>(DataNames.GameDataModule);
        bool value = data.UnlockTraining && !data.AlreadyPlayUnlockTraining;

        pic_AlreadyPlayUnlockTraining.SetActive(value);
    }

    #region ILanguage接口的实现
    public void OnLanguageChange()
    {
        this.SetHandleLabel();
    }
    #endregion

    private void SetHandleLabel()
    {
    }

    /// <summary>
    /// Has an effect only after a tab has set groupGameObject and while this view is open.
    /// </summary>
    public void SetGroupActive(bool value)
    {
        if (groupGameObject != null && Singleton<ViewModuleManager>.GetSingleton().IsOpened(GetName()))
        {
            groupGameObject.SetActive(value);
        }
    }

    /// <summary>
    /// Both dialogs are closed together if either one is open.
    /// </summary>
    void CloseBuyView()
    {
        //购买对话框的收回
        if (Singleton<ViewModuleManager>.GetSingleton().IsOpened(ViewNames.BuyCoinView) || Singleton<ViewModuleManager>.GetSingleton().IsOpened(ViewNames.BuyDiamondView))
        {
            Singleton<ViewModuleManager>.GetSingleton().CloseView(ViewNames.BuyCoinView);
            Singleton<ViewModuleManager>.GetSingleton().CloseView(ViewNames.BuyDiamondView);
        }
    }

    /// <summary>
    /// Shows or hides the training group directly, without changing the training toggle or its
    /// sprites.
    /// </summary>
    public void UnToggleTrainingMode(bool value)
    {
        groupTrainingMode.gameObject.SetActive(value);
    }
}
