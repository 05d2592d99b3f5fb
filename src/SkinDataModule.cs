using System.Collections.Generic;
using LocalModels.Bean;
using LocalModels.Model;

/// <summary>
/// 皮肤数据: one element per row of SkinConfig_Table, by its id, and the skin worn, kept under
/// CommonDefine.Prefs_CurrSkinID and announced through RefreshCurrSkinID.
/// </summary>
public class SkinDataModule
{
    public Dictionary<int, SkinDataElement> dicSkinLevel = new Dictionary<int, SkinDataElement>();

    public int CurLevelId
    {
        get { return ModulePrefs.GetInt(CommonDefine.Prefs_CurrSkinID, 1); }
        set
        {
            ModulePrefs.SetInt(CommonDefine.Prefs_CurrSkinID, value);
            EventDispatcher.Instance.InvokeTrigger(EventNameList.RefreshCurrSkinID, value);
        }
    }

    // Fills the skins once; later calls keep the same elements.
    public void InitData()
    {
        if (dicSkinLevel.Count > 0)
        {
            return;
        }
        foreach (SkinConfig_Table table in new SkinConfig_TableModel().GetAllElements())
        {
            dicSkinLevel.Add(table.id, new SkinDataElement(table));
        }
    }
}

/// <summary>
/// 皮肤: unlocked or not, kept under CommonDefine.GetPrefs_skinData(id, isUnlock). A skin with no
/// price is open from the start.
/// </summary>
public class SkinDataElement
{
    public SkinConfig_Table table;

    public SkinDataElement(SkinConfig_Table mTable)
    {
        table = mTable;
    }

    public bool IsUnlock
    {
        get
        {
            bool free = table.UnlockedGold == 0 && table.UnlockedDiamond == 0 && table.UnlockedPartner == 0;
            return ModulePrefs.GetInt(CommonDefine.GetPrefs_skinData(table.id, CommonDefine.Prefs_isUnlock), free ? 1 : 0) == 1;
        }
    }

    // 解锁, announced through Refresh_SkinUnlock with the skin id.
    public void SetUnlock()
    {
        ModulePrefs.SetBool(CommonDefine.GetPrefs_skinData(table.id, CommonDefine.Prefs_isUnlock), true);
        EventDispatcher.Instance.InvokeTrigger(EventNameList.Refresh_SkinUnlock, table.id);
    }
}
