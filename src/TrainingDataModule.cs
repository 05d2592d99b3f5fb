using System.Collections.Generic;
using LocalModels.Bean;
using LocalModels.Model;

/// <summary>
/// 训练场数据: one element per row of TrainingMapConfig_Table, by its id, and the level chosen.
/// </summary>
public class TrainingDataModule
{
    public Dictionary<int, TrainingDataElement> dicTrainingLevel = new Dictionary<int, TrainingDataElement>();

    public int CurLevelId = 1;

    // Fills the levels once; later calls keep the same elements.
    public void InitData()
    {
        if (dicTrainingLevel.Count > 0)
        {
            return;
        }
        foreach (TrainingMapConfig_Table table in new TrainingMapConfig_TableModel().GetAllElements())
        {
            dicTrainingLevel.Add(table.id, new TrainingDataElement(table));
        }
    }

    public TrainingDataElement GetLevelDataByCurId()
    {
        return dicTrainingLevel[CurLevelId];
    }
}

/// <summary>
/// 训练场关卡: unlock, best progress, first clear and the played animations, kept under
/// CommonDefine.GetPrefs_trainingData(id, field). A level with no price is open from the start.
/// </summary>
public class TrainingDataElement
{
    public TrainingMapConfig_Table table;

    public TrainingDataElement(TrainingMapConfig_Table mTable)
    {
        table = mTable;
    }

    private string Key(string mField)
    {
        return CommonDefine.GetPrefs_trainingData(table.id, mField);
    }

    public bool IsUnlock
    {
        get { return ModulePrefs.GetInt(Key(CommonDefine.Prefs_isUnlock), table.UnlockedGold == 0 && table.UnlockedDiamond == 0 ? 1 : 0) == 1; }
    }

    // The best share of the level reached, 0..1.
    public float Progress
    {
        get { return UnityEngine.PlayerPrefs.GetFloat(Key(CommonDefine.Prefs_progress)); }
    }

    public bool IsFirstClear
    {
        get { return ModulePrefs.GetBool(Key(CommonDefine.Prefs_isFirstClear)); }
    }

    public bool AlreadyPlayUnlock
    {
        get { return ModulePrefs.GetBool(Key(CommonDefine.Prefs_alreadyPlayUnlock)); }
    }

    public bool AlreadyPlayClear
    {
        get { return ModulePrefs.GetBool(Key(CommonDefine.Prefs_alreadyPlayClear)); }
    }

    // 解锁, announced to the level cards through Refresh_TrainingUnlock.
    public void SetUnlock()
    {
        ModulePrefs.SetBool(Key(CommonDefine.Prefs_isUnlock), true);
        EventDispatcher.Instance.InvokeTrigger(EventNameList.Refresh_TrainingUnlock, this);
    }

    // Keeps mProgress when it beats the best; true when it does.
    public bool SetProgress(float mProgress)
    {
        if (mProgress <= Progress)
        {
            return false;
        }
        UnityEngine.PlayerPrefs.SetFloat(Key(CommonDefine.Prefs_progress), mProgress);
        UnityEngine.PlayerPrefs.Save();
        return true;
    }

    public void SetIsFirstClear()
    {
        ModulePrefs.SetBool(Key(CommonDefine.Prefs_isFirstClear), true);
    }

    public void SetAlreadyUnlock()
    {
        ModulePrefs.SetBool(Key(CommonDefine.Prefs_alreadyPlayUnlock), true);
    }

    public void SetAlreadyClear()
    {
        ModulePrefs.SetBool(Key(CommonDefine.Prefs_alreadyPlayClear), true);
    }
}
