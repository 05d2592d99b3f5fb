/*
 * Builds the training-mode level picker on the main screen and routes a chosen level either into a
 * game or into an unlock purchase. The constructor binds widgets from the name dictionary, wires
 * the buttons, creates one item per training level, lays them out and then calls Init, which
 * subscribes events and fills the currency labels. When the UICenterOnChild centers an item,
 * SetCenterInfo maps its transform through DicItem to level data, writes CurLevelId and toggles
 * the start, lock and buy widgets. The Start button and the TrainingClick event share
 * OnTrainingClick. There, an unlocked level with fatigue left goes through SetTrainingMap, and a
 * locked level opens the unlock panel, whose gold and diamond buttons charge through
 * ViewTools.DoConsumption.
 */
using System;
using System.Collections.Generic;
using DataModels;
using UnityEngine;

/// <summary>
/// 主界面训练模式界面
/// </summary>
public class Main_TrainingViewModule : ILanguage
{
    /// <summary>
    /// Root object that OnOpen shows or hides.
    /// </summary>
    private GameObject m_gameObject;
    private UILabel lblFatiguePoint;
    private UILabel lblGoldPoint;
    private UILabel lblDiamondPoint;
    private UILabel lblUnlockGold;
    private UILabel lblUnlockDiamond;
    private UITable grid;
    private GameObject groupUnlock;
    private GameObject Group_TrainingMode;
    private Transform m_Center;
    private UIButton btnGold;
    /// <summary>
    /// Set by SetCenterInfo, OnOpen and OnBtnStart, and read by the unlock handlers and
    /// OnTrainingClick, which dereference it without a null check.
    /// </summary>
    private TrainingDataElement currTrainingElement; //当前关卡数据
    /// <summary>
    /// Last centered item; SetMapLockInfo re-reads the lock state from it after an unlock.
    /// </summary>
    private Transform currTrainingTarget; //当前关卡Obj
    private UICenterOnChild centerView;                     //Item组件

    private Transform currItem;

    private TrainingDataModule trainingData; //训练模式

    /// <summary>
    /// Keys are item transforms; values are the 1-based level keys used to index dicTrainingLevel.
    /// </summary>
    private Dictionary<Transform, int> dicItem = new Dictionary<Transform, int>();
    /// <summary>
    /// Items are named with this prefix plus their level key, for example "Skin_ItemModule_3" for
    /// key 3, and SelectCurrItem finds the current item by that same name.
    /// </summary>
    private string ItemName = "Skin_ItemModule_";
    private int tempMapID = -1;
    private GameObject groupStart; //开始按钮
    private GameObject groupBuy;   //购买组
    private UIButton btnBuyGold;   //购买金币按钮
    private UIButton btnBuyDiamond; //购买钻石按钮

    private UILabel lblProgress; //进度显示
    private UILabel lblName; //名字
    private UISlider sliderProgress; //进度条
    private UISprite picLock; //锁
    private UIScrollView scrollView;  //当前滑动组件
    private UIPanel panelScrollView; //滑动面板
    private UILabel lbl_BuyName; //购买名字

    /// <summary>
    /// Last open state passed to OnOpen, so the analytics event fires only on a change from closed
    /// to open.
    /// </summary>
    private bool stateSelectLvlMenu = false;
    /// <summary>
    /// Every key looked up in m_gameobjectDic must exist, or the indexer throws. Widgets are bound
    /// first, then items are built, laid out, and Init runs last because it writes to the labels
    /// bound here.
    /// </summary>
    public Main_TrainingViewModule(GameObject mObj, Dictionary<string, GameObject> m_gameobjectDic)
    {
        m_gameObject = mObj;

        trainingData =
            Singleton<DataModuleManager>.GetSingleton().GetDataModule<TrainingDataModule>(DataNames.TrainingDataModule);

        grid = m_gameobjectDic["Grid_TrainingMode"].GetComponent<UITable>();
        groupUnlock = m_gameobjectDic["GroupUnlock"];
        Group_TrainingMode = m_gameobjectDic["Group_TrainingMode"];
        lblFatiguePoint = m_gameobjectDic["lblFatiguePoint"].GetComponent<UILabel>(); //体力
        lblGoldPoint = m_gameobjectDic["lblGoldPoint"].GetComponent<UILabel>(); //金币
        lblDiamondPoint = m_gameobjectDic["lblDiamondPoint"].GetComponent<UILabel>(); //钻石
        lblUnlockGold = m_gameobjectDic["lbl_UnlockGold"].GetComponent<UILabel>(); //解锁金币显示
        lblUnlockDiamond = m_gameobjectDic["lbl_UnlockDiamond"].GetComponent<UILabel>(); //解锁钻石显示

        m_gameobjectDic["btnCloseUnlock"].GetComponent<UIButton>().onClick.Add(new EventDelegate(OnClickCloseUnlock));
        m_gameobjectDic["btnUnlockGold"].GetComponent<UIButton>().onClick.Add(new EventDelegate(OnClickUnlockGold));
        m_gameobjectDic["btnUnlockDiamond"].GetComponent<UIButton>().onClick.Add(new EventDelegate(OnClickUnlockDiamond));
        m_Center = m_gameobjectDic["Anchor_Center_TrainingMode"].transform; //中心
        m_gameobjectDic["btn_GoldPoint"].GetComponent<UIButton>().onClick.Add(new EventDelegate(OnBtnGold)); //购买金币
        m_gameobjectDic["btn_DiamondPoint"].GetComponent<UIButton>().onClick.Add(new EventDelegate(OnBtnDiamond)); //购买钻石
        m_gameobjectDic["btn_FatiguePoint"].GetComponent<UIButton>().onClick.Add(new EventDelegate(OnBtnFatiguePoint)); //购买体力
        groupStart = m_gameobjectDic["btn_Start"];
        groupStart.GetComponent<UIButton>().onClick.Add(new EventDelegate(OnBtnStart)); //开始

        lblProgress = m_gameobjectDic["lbl_progress"].GetComponent<UILabel>(); //进度Label
        lblName = m_gameobjectDic["lbl_Name"].GetComponent<UILabel>(); //名字
        sliderProgress = m_gameobjectDic["pic_progress"].GetComponent<UISlider>(); //进度
        centerView = m_gameobjectDic["Grid_TrainingMode"].GetComponent<UICenterOnChild>(); //组件
        picLock = m_gameobjectDic["pic_lock"].GetComponent<UISprite>(); //锁
        btnBuyGold = m_gameobjectDic["btnUnlockGold"].GetComponent<UIButton>(); //金币购买按钮
        btnBuyDiamond = m_gameobjectDic["btnUnlockDiamond"].GetComponent<UIButton>(); //钻石购买按钮
        groupBuy = m_gameobjectDic["btn_Buy"]; //购买组
        scrollView = m_gameobjectDic["ScrollView_Mode"].GetComponent<UIScrollView>(); //滑动组件
        panelScrollView = m_gameobjectDic["ScrollView_Mode"].GetComponent<UIPanel>(); //滑动面板
        lbl_BuyName = m_gameobjectDic["lbl_BuyName"].GetComponent<UILabel>();

        // OnFinishStart centers the current level once the centering component starts, and each
        // later centering goes through OnCenterSelect.
        centerView.OnFinishStart += SelectCurrItem; //初始化
        centerView.onCenter += OnCenterSelect; //选中
        // Levels are read with keys j + 1, so entries are expected at keys 1 through count; a
        // count of 5 reads keys 1 to 5.
        int count = TrainingDataManager.GetTrainingDataModule.dicTrainingLevel.Count;
        for (int j = 0; j < count; j++)
        {
            Main_TrainingItemModule m_TrainingItemModule =
                new Main_TrainingItemModule(grid.transform, TrainingDataManager.GetTrainingDataModule.dicTrainingLevel[j + 1],
                    m_Center);
            m_TrainingItemModule.m_Object.name = string.Format("{0}{1}", ItemName, j + 1);
            // DicItem maps each item back to its level key; ItemIsUnlock depends on it to turn a
            // centered item into level data.
            DicItem.Add(m_TrainingItemModule.m_Object, j + 1);
            // Each item reports drags to OnDragCenter, which fans out through ActionDragCenter to
            // every item, and each item also hears onCenter directly.
            m_TrainingItemModule.SetActionCenter(OnDragCenter); //拖拽回调
            ActionDragCenter += m_TrainingItemModule.OnCenterSelect;
            centerView.onCenter += m_TrainingItemModule.OnCenterSelectObj;
            listTemp.Add(m_TrainingItemModule);

        }
        // onReposition is set before Reposition so that TempPos runs after the table layout.
        grid.onReposition = TempPos;
        grid.Reposition();
        Init();
    }

    /// <summary>
    /// 字典
    /// </summary>
    public Dictionary<Transform, int> DicItem
    {
        get { return dicItem; }
    }

    /// <summary>
    /// Holds every item in creation order. Field initializers run before the constructor body, so
    /// this list already exists when the constructor loop adds to it.
    /// </summary>
    private List<Main_TrainingItemModule> listTemp = new List<Main_TrainingItemModule>();
    /// <summary>
    /// 位置更新
    /// </summary>
    private void TempPos()
    {
        // Forces x to 0 on every item after layout, keeping them in one column while the table's y
        // and z are kept.
        for (int i = 0; i < listTemp.Count; i++)
        {
            listTemp[i].m_Object.localPosition = new Vector3(0,listTemp[i].m_Object.localPosition.y,listTemp[i].m_Object.localPosition.z);
        }
    }

    private void Init()
    {
        // Pushes the current gold, diamond and fatigue values into the labels right after
        // subscribing, so they show values before the first refresh event.
        var gameDataModule = Singleton<DataModuleManager>.GetSingleton().GetDataModule<GameDataModule>(DataNames.GameDataModule); //游戏数据
        EventDispatcher.Instance.AddListenerTrigger(EventNameList.TrainingViewOpen, OnOpen);
        EventDispatcher.Instance.AddListenerTrigger(EventNameList.TrainingClick, OnTrainingClick);
        EventDispatcher.Instance.AddListenerTrigger(EventNameList.Refresh_gold, OnRefresh_gold);
        OnRefresh_gold(gameDataModule.Gold); //金币刷新
        EventDispatcher.Instance.AddListenerTrigger(EventNameList.Refresh_diamond, OnRefresh_diamond);
        OnRefresh_diamond(gameDataModule.Diamond); //钻石刷新
        EventDispatcher.Instance.AddListenerTrigger(EventNameList.Refresh_fatiguePoint, OnRefresh_fatiguePoint);
        OnRefresh_fatiguePoint(gameDataModule.FatiguePoint); //体力刷新
    }

    /// <summary>
    /// 选中相应Item
    /// </summary>
    public void SelectCurrItem()
    {
        // Uses the stored current level id and the item naming scheme to find the item to center.
        Transform obj =
            centerView.transform.FindChild(string.Format("{0}{1}", ItemName,
                trainingData.CurLevelId));
        centerView.CenterOn(obj);
    }

    /// <summary>
    /// Item中心
    /// </summary>
    private void OnCenterSelect(GameObject m_Item)
    {
        currItem = m_Item.transform;
        SetCenterInfo(currItem);
    }

    private void OnDragCenter(Transform mTarget)
    {
        // The event is null when no handler is attached, so it is checked before invoking.
        if (ActionDragCenter != null)
        {
            ActionDragCenter(mTarget);
        }
    }

    public event Action<Transform> ActionDragCenter;

    /// <summary>
    /// 当前Item选中信息
    /// </summary>
    private void SetCenterInfo(Transform m_Item)
    {
        currTrainingTarget = m_Item;
        int id = 0;
        bool isUnlock = ItemIsUnlock(m_Item.transform, out id);
        // isUnlock is true when the level is unlocked, so Start and the progress bar show for open
        // levels, and the lock and buy group show for closed ones.
        groupStart.SetActive(isUnlock); //锁判定
        picLock.gameObject.SetActive(!isUnlock); //当前堂没打开
        groupBuy.SetActive(!isUnlock);
        // CurLevelId is written before GetLevelDataByCurId so that currTrainingElement matches the
        // centered item.
        TrainingDataManager.GetTrainingDataModule.CurLevelId = id; //当前Id
        currTrainingElement = TrainingDataManager.GetTrainingDataModule.GetLevelDataByCurId(); //当前选中信息
        lblName.text = string.Format("关卡:{0}", currTrainingElement.table.id);
        sliderProgress.gameObject.SetActive(isUnlock); //进度条
        if(isUnlock)
        {
            // Progress is scaled by 100 and rounded to whole numbers, so 0.456 shows "46%".
            // Math.Round defaults to banker's rounding, so 0.125 gives 12.5, which becomes "12%".
            lblProgress.text = string.Format("{0}%", Math.Round(currTrainingElement.Progress * 100, 0));
            sliderProgress.value = currTrainingElement.Progress;
        }

    }

    /// <summary>
    /// Refreshes only the start, lock and buy visibility; unlike SetCenterInfo it leaves the name,
    /// progress and CurLevelId as they are.
    /// </summary>
    private void SetMapLockInfo()
    {
        int id = 0;
        bool isUnlock = ItemIsUnlock(currTrainingTarget, out id);
        groupStart.SetActive(isUnlock); //锁判定
        picLock.gameObject.SetActive(!isUnlock); //当前堂没打开
        groupBuy.SetActive(!isUnlock);
    }

    /// <summary>
    /// 锁
    /// </summary>
    private bool ItemIsUnlock(Transform m_Item, out int mID)
    {
        // An unknown transform, or a null entry, falls through and reports the level as locked
        // with id 1.
        if (DicItem.ContainsKey(m_Item.transform))
        {
            // This local shadows the trainingData field.
            TrainingDataElement trainingData = TrainingDataManager.GetTrainingDataModule.dicTrainingLevel[DicItem[m_Item.transform]];
            if(trainingData!=null)
            {
                mID = trainingData.table.id;
                return trainingData.IsUnlock;
            }
        }
        mID = 1;
        return false;
    }

    /// <summary>
    /// 购买金币界面
    /// </summary>
    private void OnBtnGold()
    {
        // Opens the coin view, closes the diamond, language and power views around it, and hides
        // the start view's group; OnBtnDiamond mirrors this for diamonds.
        Singleton<ViewModuleManager>.GetSingleton().CloseView(ViewNames.BuyDiamondView);      
        Singleton<ViewModuleManager>.GetSingleton().OpenView(ViewNames.BuyCoinView);
        Singleton<ViewModuleManager>.GetSingleton().GetViewModule<GameNewStartViewModule>(ViewNames.GAME_START_VIEW)
           .SetGroupActive(false);
        Singleton<ViewModuleManager>.GetSingleton().CloseView(ViewNames.Select_LanguageView);
        Singleton<ViewModuleManager>.GetSingleton().CloseView(ViewNames.BuyPowerView);
    }

    /// <summary>
    /// 购买钻石界面
    /// </summary>
    private void OnBtnDiamond()
    {
        Singleton<ViewModuleManager>.GetSingleton().CloseView(ViewNames.BuyCoinView);
        Singleton<ViewModuleManager>.GetSingleton().OpenView(ViewNames.BuyDiamondView);
        Singleton<ViewModuleManager>.GetSingleton().GetViewModule<GameNewStartViewModule>(ViewNames.GAME_START_VIEW)
           .SetGroupActive(false);
        Singleton<ViewModuleManager>.GetSingleton().CloseView(ViewNames.Select_LanguageView);
        Singleton<ViewModuleManager>.GetSingleton().CloseView(ViewNames.BuyPowerView);
    }

    /// <summary>
    /// 购买体力
    /// </summary>
    private void OnBtnFatiguePoint()
    {
        // Passes a positive 15 with no callback, while the unlock handlers pass negated prices.
        // The same 15 is the denominator in the fatigue label.
        ViewTools.DoConsumption(15, CurrencyType.fatiguePoint, null);
    }

    /// <summary>
    /// 金币刷新
    /// </summary>
    private void OnRefresh_gold(object mData)
    {
        // The payload must be a boxed int, or the cast throws InvalidCastException; the diamond
        // and fatigue handlers have the same requirement.
        var gold = (int)mData;
        lblGoldPoint.text = gold.ToString();
    }

    /// <summary>
    /// 钻石刷新
    /// </summary>
    private void OnRefresh_diamond(object mData)
    {
        int mDiamond = (int)mData;
        lblDiamondPoint.text = mDiamond.ToString();
    }

    /// <summary>
    /// 体力刷新
    /// </summary>
    private void OnRefresh_fatiguePoint(object mData)
    {
        var fatiguePoint = (int)mData;
        // NGUI color tags show the count in red at 0 or below, for example "[ff0000]0[ffffff]/15".
        var color = fatiguePoint>0?"[ffffff]":"[ff0000]";
        lblFatiguePoint.text = string.Format("{0}{1}[ffffff]/{2}",color,fatiguePoint,15);
    }

    public void OnLanguageChange()
    {

    }
    /// <summary>
    /// The payload must be a boxed bool. Showing the view reloads currTrainingElement from
    /// CurLevelId.
    /// </summary>
    public void OnOpen(object mData)
    {
        bool isActive = (bool)mData;
        m_gameObject.SetActive(isActive);
        if (isActive)
        {
            currTrainingElement = TrainingDataManager.GetTrainingDataModule.GetLevelDataByCurId();
        }

        if (isActive && stateSelectLvlMenu != isActive)
        {
            UmengUtils.m_builder.SendMessageByID(GAEventType.M5_ShowLevelMenu);
        }
        stateSelectLvlMenu = isActive;
    }

    /// <summary>
    /// Re-fires TrainingViewOpen with true only when the training group is active, and the Init
    /// listener routes that to OnOpen.
    /// </summary>
    public void OnViewOpen()
    {
        if (Group_TrainingMode.activeSelf)
        {
            EventDispatcher.Instance.InvokeTrigger(EventNameList.TrainingViewOpen, true);
        }
    }


    /// <summary>
    /// 金币解锁
    /// </summary>
    private void OnClickUnlockGold()
    {
        // The price is negated before charging, so an UnlockedGold of 200 sends -200. The callback
        // receives whether the charge succeeded.
        var value = currTrainingElement.table.UnlockedGold*-1; ///> 金币解锁
        ViewTools.DoConsumption(value, CurrencyType.gold, mValue => HandlerUnlockGold(mValue));
    }

    private void HandlerUnlockGold(bool mValue)
    {
        // Unlock happens only if the payment succeeded; the buttons refresh once the level is
        // marked unlocked.
        if (mValue)
        {
            currTrainingElement.SetUnlock(); //设置解锁
            SetMapLockInfo(); //设置关卡锁信息
            OnClickCloseUnlock(); //关闭解锁界面
        }
    }

    /// <summary>
    /// 钻石解锁
    /// </summary>
    private void OnClickUnlockDiamond()
    {
        var value = currTrainingElement.table.UnlockedDiamond * -1; ///> 钻石解锁
        ViewTools.DoConsumption(value, CurrencyType.diamond, mValue => HandlerUnlockDiamond(mValue));
    }

    /// <summary>
    /// Same flow as HandlerUnlockGold: mark the level unlocked, refresh the lock widgets, then
    /// close the panel.
    /// </summary>
    private void HandlerUnlockDiamond(bool mValue)
    {
        if (mValue)
        {
            currTrainingElement.SetUnlock(); //设置解锁
            SetMapLockInfo(); //设置关卡锁信息
            OnClickCloseUnlock(); //关闭解锁界面
        }
    }

    /// <summary>
    /// 关闭解锁界面
    /// </summary>
    private void OnClickCloseUnlock()
    {
        groupUnlock.SetActive(false);
    }

    /// <summary>
    /// 开始按钮
    /// </summary>
    private void OnBtnStart()
    {
        // Reloads the element from CurLevelId, which SetCenterInfo last wrote, before the path
        // shared with the TrainingClick event.
        currTrainingElement = TrainingDataManager.GetTrainingDataModule.GetLevelDataByCurId();
        OnTrainingClick(null);
    }

    /// <summary>
    /// Also the TrainingClick listener; the payload is ignored and the current element decides the
    /// branch.
    /// </summary>
    public void OnTrainingClick(object mData)
    {
        if (currTrainingElement.IsUnlock)
        {
            var gameData = Singleton<DataModuleManager>.GetSingleton()
                 .GetDataModule<GameDataModule>(DataNames.GameDataModule);
            // With 0 or less fatigue the level does not start; the buy-power view opens with a red
            // warning.
            if (gameData.FatiguePoint <= 0)
            {
                Singleton<ViewModuleManager>.GetSingleton().OpenView(ViewNames.BuyPowerView);
                ViewTools.WarningTips(LabelTipsType.Fixed, LanguageManager.GetInfoByID((int)InfoTipType.no_body_strength),Color.red);
            }

            else
            {
                // SetTrainingMap runs before the start view closes, because it uses that view
                // module to create the scene.
                SetTrainingMap();
                Singleton<ViewModuleManager>.GetSingleton().CloseView(ViewNames.GAME_START_VIEW);
                Singleton<ViewModuleManager>.GetSingleton().OpenView(ViewNames.Skin_VIEW );
                EventDispatcher.Instance.InvokeTrigger(EventNameList.TrainingViewToSkinView,null);
                UmengUtils.m_builder.SendMessageByID(GAEventType.M5_EnterLevel_ + currTrainingElement.table.id);
            }
        }
        else
        {
            // Fills the unlock panel with the level's gold and diamond prices and a "Level.{id}"
            // title.
            groupUnlock.SetActive(true); //打开关卡解锁界面
            lblUnlockGold.text = currTrainingElement.table.UnlockedGold.ToString(); //金币解锁显示
            lblUnlockDiamond.text = currTrainingElement.table.UnlockedDiamond.ToString(); //钻石解锁显示
            lbl_BuyName.text = string.Format("Level.{0}", currTrainingElement.table.id); //关卡显示
        }
    }


    /// <summary>
    /// Announces the mode with the level id, clears any old game controller, builds the scene and
    /// camera, and requests a new controller. It then enters InGameState, reloads the grid for this
    /// level and broadcasts training mode. setGameLevel dereferences m_gameControl unchecked, so
    /// the CreateGameController dispatch must have set it by then.
    /// </summary>
    public void SetTrainingMap()
    {
        Singleton<EventSystem>.GetSingleton().DispatchEvent(new EventObject(EventTypeEnum.SetMode.ToInt(),currTrainingElement.table.id));       
        if (GameController.m_gameControl != null)
        {
            GameController.m_gameControl.DestoryGameController();
        }

        // create scene
        Singleton<ViewModuleManager>.GetSingleton()
            .GetViewModule<GameNewStartViewModule>(ViewNames.GAME_START_VIEW)
            .CreateSceneAndCamera(true, currTrainingElement.table.SceneDataID);

        // start game
        Singleton<EventSystem>.GetSingleton().DispatchEvent(new EventObject(EventTypeEnum.CreateGameController.ToInt(), null));
        Singleton<GameApp>.GetSingleton().ActiveState(StateNames.InGameState);
        RevertMap.DeleteMap();
        RevertMap.LoadTrainingGridLevel(currTrainingElement.table.id);
        EventDispatcher.Instance.InvokeTrigger(EventNameList.SwtichGameMode, GameMode.TrainingModel);
        GameController.m_gameControl.setGameLevel(currTrainingElement.table.level);
    }

}
