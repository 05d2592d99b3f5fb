/*
 * Builds and drives a skin selection screen. OnCreate loads the prefab, creates one centerable
 * item per skin level under a grid, wires the buttons and subscribes to currency and fatigue
 * events. Centering an item, by scrolling or by clicking it, runs OnCenterSelect, which shows the
 * start button only for unlocked skins and stores an unlocked level as the current one. OnOpen
 * recenters on the stored level and moves the role panel to a preset position. The start button
 * spends fatigue outside single mode before switching to the gameplay view. OnCreate must run
 * before OnOpen and the handlers, since they use the fields it fills.
 */
using UnityEngine;
using System.Collections.Generic;

public class SkinViewModule : EventObserver, Module, ViewModule, ILanguage
{
    private GameObject m_gameobject;
    private Transform group_ModelMode;
    private UICenterOnChild centerView;
    private UIGrid m_grid;
    private GameObject groupUnlock;
    private GameObject groupStart;
    /// <summary>
    /// Last item reported by OnCenterSelect; OnRefresh_SkinUnlock re-evaluates it, so an item must
    /// have been centered before that event arrives.
    /// </summary>
    private Transform currSkinItem;

    /// <summary>
    /// Maps each created item's transform to its 1-based skin level, the key into dicSkinLevel.
    /// </summary>
    private Dictionary<Transform, int> dicSkin = new Dictionary<Transform, int>();
    /// <summary>
    /// Prefix shared by item creation and SelectCurrSkin's child lookup, so both must build names
    /// the same way.
    /// </summary>
    private string skinItemName = "Skin_ItemModule_";

   private TweenPosition tweenSelectRolePos;
   private UIPanel panel_ScrollView;
    public string GetName()
    {
        return ViewNames.Skin_VIEW;
    }

    UILabel lblGoldPoint, lblDiamondPoint, lbl_PublicFriendPoint, lblFatiguePoint_TimeLable, lblFatiguePoint;

    private SkinDataModule skinData;
    public GameObject OnCreate()
    {
        SkinDataManager.GetSkinDataModule.InitData();
        m_gameobject = GameObject.Instantiate(ResourcesManager.Load<GameObject>("Prefab/UI/SkinViewUI"));

        Dictionary<string, GameObject> transList = ViewTools.collectAllGameObjects(m_gameobject);

        group_ModelMode = transList["Grid_ModelMode"].transform;
        centerView = transList["Grid_ModelMode"].GetComponent<UICenterOnChild>();
		// SelectCurrSkin runs once centering starts up, so the grid opens on the stored level.
		centerView.OnFinishStart += SelectCurrSkin;
		centerView.onCenter += OnCenterSelect;

        m_grid = transList["Grid_ModelMode"].GetComponent<UIGrid>();

        groupStart = transList["btn_Start"];
		groupStart.GetComponent<UIButton> ().onClick.Add (new EventDelegate (OnBtnStart));
		transList["btn_Back"].GetComponent<UIButton>().onClick.Add(new EventDelegate(OnBtnBack));
        lblGoldPoint = transList["lblGoldPoint"].GetComponent<UILabel>();
        lblDiamondPoint = transList["lblDiamondPoint"].GetComponent<UILabel>();
        lbl_PublicFriendPoint = transList["lbl_PublicFriendPoint"].GetComponent<UILabel>();
        lblFatiguePoint_TimeLable = transList["lblFatiguePoint_TimeLable"].GetComponent<UILabel>();
        lblFatiguePoint = transList["lblFatiguePoint"].GetComponent<UILabel>();
        
        btnSelectRoleTween = transList["btn_SelectRole"];
       transList["btn_SelectRole"].GetComponent<UIButton>().onClick.Add(new EventDelegate(OnClickSkinTween));
        tweenSelectRolePos = transList["Parent_Mode"].GetComponent<TweenPosition>();
        panel_ScrollView = transList["ScrollView_Mode"].GetComponent<UIPanel>();


        skinData = Singleton<DataModuleManager>.GetSingleton().GetDataModule<SkinDataModule>(DataNames.SkinDataModule);
        
        int count = skinData.dicSkinLevel.Count;
        
        // Assumes dicSkinLevel is keyed 1..count. For example, i = 0 reads key 1, names the item
        // "Skin_ItemModule_1" and stores level 1 in dicSkin.
        for (int i = 0; i < count; i++)
        {
            Skin_ItemModule skin = new Skin_ItemModule(group_ModelMode, skinData.dicSkinLevel[(i + 1)]);
            skin.m_Object.name = string.Format("{0}{1}", skinItemName, i + 1);

            dicSkin.Add(skin.m_Object, i + 1);
            // A click on an item goes through OnDragCenter to ActionDragCenter, which every item's
            // OnCenterSelect is subscribed to.
            skin.m_Object.GetComponent<UICenterOnClick>().ActionCenterTarget += OnDragCenter;

            ActionDragCenter += skin.OnCenterSelect;
            centerView.onCenter += skin.OnCenterSelectObj;
        }
        // Asks the grid to lay out the newly added items.
        m_grid.repositionNow = true;

        UIButton btn_DiamondPoint = transList["btn_DiamondPoint"].GetComponent<UIButton>();
        UIButton btn_GoldPoint = transList["btn_GoldPoint"].GetComponent<UIButton>();
        // Each currency button opens its own purchase view and closes the other, so at most one is
        // open from here.
        btn_DiamondPoint.onClick.Add(new EventDelegate(() => { Singleton<ViewModuleManager>.GetSingleton().OpenView(ViewNames.BuyDiamondView);  Singleton<ViewModuleManager>.GetSingleton().CloseView(ViewNames.BuyCoinView); }));
        btn_GoldPoint.onClick.Add(new EventDelegate(() => { Singleton<ViewModuleManager>.GetSingleton().CloseView(ViewNames.BuyDiamondView); Singleton<ViewModuleManager>.GetSingleton().OpenView(ViewNames.BuyCoinView); }));
        
        RegisterEvents();

        return m_gameobject;
    }
    /// <summary>
    /// 设置默认选择等级图片
    /// </summary>
    private UnityEngine.Vector3 SelectRoleVec;

    private GameObject btnSelectRoleTween;
	/// <summary>
	/// Places the role panel at a fixed x for levels 1 to 6. For any other level SelectRoleVec
	/// keeps its last value, which is the zero vector before the first match.
	/// </summary>
	void SetSelectRolePlane(){
		switch(SkinDataManager.GetSkinDataModule.CurLevelId){
		case 1:
			SelectRoleVec=new UnityEngine.Vector3(440f, -273f, 0f);
			break;
		case 2:
			SelectRoleVec=new UnityEngine.Vector3(610f, -273f, 0f);
			break;
		case 3:
			SelectRoleVec=new UnityEngine.Vector3(840f, -273f, 0f);
			break;
		case 4:
			SelectRoleVec=new UnityEngine.Vector3(1070f, -273f, 0f);
			break;
		case 5:
			SelectRoleVec=new UnityEngine.Vector3(1300f, -273f, 0f);
			break;
		case 6:
			SelectRoleVec=new UnityEngine.Vector3(1530f, -273f, 0f);
			break;
		}
        tweenSelectRolePos.transform.localPosition = SelectRoleVec;
		

	}
	/// <summary>
	/// Replays the panel tween from the level-1 position and hides the button that started it;
	/// OnOpen shows the button again.
	/// </summary>
	void OnClickSkinTween ()
	{  
       
      tweenSelectRolePos.ResetToBeginning();
      tweenSelectRolePos.from = new UnityEngine.Vector3(440f, -273f, 0f);
      tweenSelectRolePos.PlayForward();
      btnSelectRoleTween.SetActive(false);
       
	}
    #region 注册事件系统

    /// <summary>
    /// Each value is pushed into its label right after subscribing, so the labels are filled before
    /// the first refresh event arrives.
    /// </summary>
    private void RegisterEvents()
    {
         GameDataModule gameData = Singleton<DataModuleManager>.GetSingleton().GetDataModule<GameDataModule>(DataNames.GameDataModule);

        //刷新SKin 状态
        EventDispatcher.Instance.AddListenerTrigger(EventNameList.Refresh_SkinUnlock, OnRefresh_SkinUnlock);

        EventDispatcher.Instance.AddListenerTrigger(EventNameList.Refresh_gold, OnRefresh_gold);
        OnRefresh_gold(gameData.Gold);
        EventDispatcher.Instance.AddListenerTrigger(EventNameList.Refresh_diamond, OnRefresh_diamond);
        OnRefresh_diamond(gameData.Diamond);

        EventDispatcher.Instance.AddListenerTrigger(EventNameList.Refresh_partner, Refresh_partner);
        Refresh_partner(gameData.Partner);

        EventDispatcher.Instance.AddListenerTrigger(EventNameList.Refresh_fatiguePoint, OnRefresh_fatiguePoint);
        OnRefresh_fatiguePoint(gameData.FatiguePoint);

        EventDispatcher.Instance.AddListenerTrigger(EventNameList.RefreshFatigueCoolDown, RefreshFatigueCoolDown);
    }

    /// <summary>
    /// Sends a clicked item's transform to every item subscribed in OnCreate.
    /// </summary>
    private void OnDragCenter(Transform mTarget)
    {
        if (ActionDragCenter != null)
        {
            ActionDragCenter(mTarget);
        }
    }

    void OnRefresh_gold(object mData)
    {
        int gold = (int)mData;
        lblGoldPoint.text = gold.ToString();
    }

    void OnRefresh_diamond(object mData)
    {
        int diamond = (int)mData;
        lblDiamondPoint.text = diamond.ToString();
    }

    void Refresh_partner(object mData)
    {
        int point = (int)mData;
        lbl_PublicFriendPoint.text = point.ToString();
    }

    void OnRefresh_fatiguePoint(object mData)
    {
        int point = (int)mData;
        string color = point > 0 ? "[ffffff]" : "[ff0000]";
        // Builds colour-tagged text against a fixed 15. Zero gives "[ff0000]0[ffffff]/15", any
        // positive count starts white.
        lblFatiguePoint.text = string.Format("{0}{1}[ffffff]/{2}", color, point, 15);

    }

    void RefreshFatigueCoolDown(object mObject)
    {
        int t = (int)mObject;
        // t is a count of seconds. For t = 125, (125 % 3600) / 60 = 2 and 125 % 60 = 5, giving
        // "02:05".
        string mText = string.Format("{1:d2}:{2:d2}", t / 3600, (t % 3600) / 60, t % 60);
        GameDataModule gameData = Singleton<DataModuleManager>.GetSingleton().GetDataModule<GameDataModule>(DataNames.GameDataModule);

        // The countdown is blanked once fatigue has reached 15.
        lblFatiguePoint_TimeLable.text = gameData.FatiguePoint >= 15 ? string.Empty : mText;
    }

    /// <summary>
    /// Re-runs the unlock check on the item already centered, so the start button and current level
    /// match the new unlock state.
    /// </summary>
    void OnRefresh_SkinUnlock(object mValue)
    {
        int skinId = (int)mValue;
        OnCenterSelect(currSkinItem.gameObject);
    }
    #endregion
    public void SubscribeEvents(EventSystem eventSystem)
    {

    }
    public void HandleEvent(EventObject eventObject)
    {
        // Events that arrive before OnCreate has built the view are ignored.
        if (m_gameobject == null)
        {
            return;
        }
        switch (eventObject.m_eventId)
        {
            case (int)enUserEvent.EnumD_To_C_Skin_List:

                break;
        }
    }
    #region 界面隐藏显示

    /// <summary>
    /// The order matters: centering on the stored level first, then snapping the panel to its
    /// preset position for that level and showing the tween button again.
    /// </summary>
    public void OnOpen()
    {
        EventDispatcher.Instance.InvokeTrigger(EventNameList.OpenSkinView, null);
        SelectCurrSkin();
        SetSelectRolePlane();
        btnSelectRoleTween.SetActive(true);
    }

    void OnBtnStart()
    {
        // Only modes other than single mode cost fatigue. With 0 or fewer points the player gets a
        // warning and the power shop, and nothing else happens.
        if (GameController.m_gameControl.CurMode != GameMode.SingleModel)
        {
            GameDataModule gameData = Singleton<DataModuleManager>.GetSingleton().GetDataModule<GameDataModule>(DataNames.GameDataModule);

            if (gameData.FatiguePoint <= 0)
            {
                ViewTools.WarningTips(LabelTipsType.Floating, LanguageManager.GetInfoByID((int)InfoTipType.no_body_strength), Color.red);
                Singleton<ViewModuleManager>.GetSingleton().OpenView(ViewNames.BuyPowerView);
                return;
            }

            // Deducts one fatigue point before leaving; training mode also raises its own
            // transition event.
            ViewTools.DoConsumption(-1, CurrencyType.fatiguePoint, null);
            if (GameController.m_gameControl.CurMode == GameMode.TrainingModel)
            {
                EventDispatcher.Instance.InvokeTrigger(EventNameList.TrainingViewToSkinView, null);
            }
        }
        // Reports the skin level in use, then plays the ball spawn animation and swaps this view
        // for the gameplay view.
        UmengUtils.m_builder.SendMessageByID(GAEventType.M6_UseSkin_, skinData.CurLevelId.ToString());
        
        EventDispatcher.Instance.InvokeTrigger(EventNameList.BallSpawnAnimation, null);
        Singleton<ViewModuleManager>.GetSingleton().CloseView(ViewNames.Skin_VIEW);
        Singleton<ViewModuleManager>.GetSingleton().OpenView(ViewNames.GAMEPLAYING_VIEW);
        
    }
    void OnBtnBack()
    {
        // Tears down the game controller before returning to the start view.
        GameController.m_gameControl.DestoryGameController();

        Singleton<ViewModuleManager>.GetSingleton().CloseView(ViewNames.Skin_VIEW);
        Singleton<ViewModuleManager>.GetSingleton().OpenView(ViewNames.GAME_START_VIEW);
    }
    #endregion

    #region 选择皮肤

    void SelectCurrSkin()
    {
        // Finds the item named with the stored level and centers on it; centering then reaches
        // OnCenterSelect through the onCenter subscription.
        Transform t = centerView.transform.FindChild(string.Format("{0}{1}", skinItemName, skinData.CurLevelId));
        centerView.CenterOn(t);
    }

    void OnCenterSelect(GameObject m_Item)
    {
        currSkinItem = m_Item.transform;

        int skinLevel;

        bool isUnlock = SkinItemIsUnlock(m_Item.transform, out skinLevel);
        // The start button is visible only for unlocked skins. A locked skin leaves CurLevelId at
        // its previous value.
        groupStart.SetActive(isUnlock == true);
        if (isUnlock)
        {
            SkinDataManager.GetSkinDataModule.CurLevelId = skinLevel;
        }
    }

    /// <summary>
    /// Reports the element's table id and unlock flag. A transform not in dicSkin, or a null
    /// element, gives level 1 and locked.
    /// </summary>
    bool SkinItemIsUnlock(Transform m_Item, out int mID)
    {
        if (dicSkin.ContainsKey(m_Item.transform))
        {
            SkinDataElement ds = SkinDataManager.GetSkinDataModule.dicSkinLevel[dicSkin[m_Item.transform]];
            if (ds != null)
            {
                mID = ds.table.id;
                return ds.IsUnlock;
            }
        }
        mID = 1;
        return false;
    }
    #endregion

    public void OnClose()
    {
        
    }
    #region 多语言

    public void OnLanguageChange()
    {
    }

    #endregion

    /// <summary>
    /// Fan-out for click-centering: each created item subscribes its OnCenterSelect here.
    /// </summary>
    public event System.Action<Transform> ActionDragCenter;
}
