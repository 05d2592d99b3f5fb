/*
 * Builds one instance of each data module in the constructor and keys it by its DataNames name.
 * GetDataModule casts the stored object to the type asked for. The three static shortcut classes
 * each fetch their module through DataModuleManager.GetSingleton(), so every caller shares the
 * same instance.
 */
using System.Collections.Generic;

/// <summary>
/// 数据模块管理: one instance of each data module, by its DataNames name. The shortcuts
/// (SelectLevelManager, TrainingDataManager, SkinDataManager) hand out the same instances.
/// </summary>
public class DataModuleManager : Singleton<DataModuleManager>
{
    private Dictionary<string, object> m_dicModule = new Dictionary<string, object>();

    public DataModuleManager()
    {
        // Dictionary.Add throws on a duplicate key, so the four DataNames names must all differ.
        m_dicModule.Add(DataNames.GameDataModule, new GameDataModule());
        m_dicModule.Add(DataNames.SelectLevelDataModule, new SelectLevelDataModule());
        m_dicModule.Add(DataNames.TrainingDataModule, new TrainingDataModule());
        m_dicModule.Add(DataNames.SkinDataModule, new SkinDataModule());
    }

    public T GetDataModule<T>(string name)
    {
        // An unknown name throws KeyNotFoundException, and a mismatched T throws
        // InvalidCastException; for example,
        // GetDataModule<SkinDataModule>(DataNames.TrainingDataModule) finds a TrainingDataModule
        // and fails the cast.
        return (T)m_dicModule[name];
    }
}

public static class SelectLevelManager
{
    public static SelectLevelDataModule GetSelectLevelDataModule
    {
        get { return DataModuleManager.GetSingleton().GetDataModule<SelectLevelDataModule>(DataNames.SelectLevelDataModule); }
    }
}

public static class TrainingDataManager
{
    public static TrainingDataModule GetTrainingDataModule
    {
        get { return DataModuleManager.GetSingleton().GetDataModule<TrainingDataModule>(DataNames.TrainingDataModule); }
    }
}

public static class SkinDataManager
{
    public static SkinDataModule GetSkinDataModule
    {
        get { return DataModuleManager.GetSingleton().GetDataModule<SkinDataModule>(DataNames.SkinDataModule); }
    }
}
