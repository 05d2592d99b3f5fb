using System.Collections.Generic;
using LocalModels.Bean;
using LocalModels.ModelImpl;

/// <summary>
/// 关卡数据: one SelectLevelData per row of LevelConfig_Levels_levelTable and the level played.
/// It follows the run through the game's events: a new run clears the level's run data, the meter
/// and the pickups are counted (a pickup also goes to the player's gold, diamonds or partners), the end of a run keeps the best meter, and in the training mode the
/// progress goes on to the training level.
/// </summary>
public class SelectLevelDataModule : EventObserver
{
    private LevelConfig_Levels_levelTableModelImpl m_levelTable = new LevelConfig_Levels_levelTableModelImpl();
    private Dictionary<int, SelectLevelData> m_dicLevel = new Dictionary<int, SelectLevelData>();
    private GameMode m_mode;

    public int CurLevelId = 1;

    public SelectLevelDataModule()
    {
        EventSystem eventSystem = Singleton<EventSystem>.GetSingleton();
        eventSystem.SubscribeEvent(GameEvent.GameStart, this);
        eventSystem.SubscribeEvent(GameEvent.GameMeter, this);
        eventSystem.SubscribeEvent(GameEvent.GameEnd, this);
        eventSystem.SubscribeEvent(EventNameID.EVENT_ADD_GOLD, this);
        eventSystem.SubscribeEvent(EventNameID.EVENT_ADD_DIAMOND, this);
        eventSystem.SubscribeEvent(EnumEventId.INIT_TRIGGER_WIN_COMPANION, this);
        eventSystem.SubscribeEvent(EventTypeEnum.SetMode.ToInt(), this);
        EventDispatcher.Instance.AddListenerTrigger(EventNameList.SwtichGameMode, OnSwitchGameMode);
    }

    // Fills the levels once; later calls keep the same data.
    public void InitLevelData()
    {
        if (m_dicLevel.Count > 0)
        {
            return;
        }
        foreach (LevelConfig_Levels_levelTable table in m_levelTable.GetAllElement())
        {
            m_dicLevel.Add(table.id, new SelectLevelData(table.id));
        }
    }

    public SelectLevelData GetLevelDataByCurId()
    {
        InitLevelData();
        return m_dicLevel[CurLevelId];
    }

    public LevelConfig_Levels_levelTable GetLevelTableById(int id)
    {
        return m_levelTable.GetElementById(id);
    }

    private void OnSwitchGameMode(object mMode)
    {
        m_mode = (GameMode)mMode;
    }

    public void HandleEvent(EventObject eventObject)
    {
        SelectLevelData data = GetLevelDataByCurId();
        switch (eventObject.m_eventId)
        {
            // A training level is played as the level of the same id.
            case (int)EventTypeEnum.SetMode:
                CurLevelId = (int)eventObject.m_eventObject;
                break;
            case GameEvent.GameStart:
                data.Clear(m_mode == GameMode.TrainingModel ? TrainingDataManager.GetTrainingDataModule.GetLevelDataByCurId() : null);
                break;
            case GameEvent.GameMeter:
                data.SetMeter((int)eventObject.m_eventObject);
                break;
            case GameEvent.GameEnd:
                data.SetMeter((int)eventObject.m_eventObject);
                // The best is the endless run's; a training run keeps its progress instead.
                if (m_mode != GameMode.TrainingModel && data.getMeterNum() > ModulePrefs.GetMeterValue())
                {
                    ModulePrefs.SetMeterValue(data.getMeterNum());
                }
                break;
            case EventNameID.EVENT_ADD_GOLD:
                data.levelTempGold++;
                ViewTools.DoConsumption(1, CurrencyType.gold);
                break;
            case EventNameID.EVENT_ADD_DIAMOND:
                data.levelTempDiamond++;
                ViewTools.DoConsumption(1, CurrencyType.diamond);
                break;
            // The random pickup's partner.
            case EnumEventId.INIT_TRIGGER_WIN_COMPANION:
                data.levelTempPartner++;
                ViewTools.DoConsumption(1, CurrencyType.partner);
                break;
        }
    }
}

/// <summary>
/// 一局的数据: the meter, the share of the path passed, the pickups, the collected count and the
/// failures of the run in progress.
/// </summary>
public class SelectLevelData
{
    public int LevelID;
    public float levelTempProgress;
    public bool isBestProgress;
    public float levelTempGold;
    public float levelTempDiamond;
    public float levelTempPartner;
    public int failNum;

    private int m_meter;
    private int m_collect;
    // The pieces passed in this run.
    private List<BaseElement> m_overElements = new List<BaseElement>();
    // The training level of this run, which keeps the best progress; null in other modes.
    private TrainingDataElement m_training;

    public SelectLevelData(int id)
    {
        LevelID = id;
    }

    public void Clear(TrainingDataElement training)
    {
        levelTempProgress = 0;
        isBestProgress = false;
        levelTempGold = 0;
        levelTempDiamond = 0;
        levelTempPartner = 0;
        failNum = 0;
        m_meter = 0;
        m_collect = 0;
        m_overElements.Clear();
        m_training = training;
    }

    public void SetMeter(int meter)
    {
        m_meter = meter;
    }

    public int getMeterNum()
    {
        return m_meter;
    }

    public int getBestMeterNum()
    {
        return ModulePrefs.GetMeterValue();
    }

    public int GetCollect()
    {
        return m_collect;
    }

    public void SetCollect(int delta)
    {
        m_collect += delta;
    }

    public void OverElement(BaseElement element)
    {
        m_overElements.Add(element);
    }

    public void SetPathProgress(float progress)
    {
        levelTempProgress = progress;
        if (m_training != null && m_training.SetProgress(progress))
        {
            isBestProgress = true;
        }
    }
}
