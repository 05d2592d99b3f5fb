/*
 * Loads the camera presets and the scene data once, in the static constructor, from two JSON text
 * assets under Resources/Data, and keeps them by id in two static dictionaries. Each scene entry
 * also gets its prefab loaded from its path at that point. The instance members read and write the
 * player's totals through ModulePrefs, and SetCurrency announces each new total through the
 * matching Refresh_ event. Keys picked up in a run are held only in memory as a list of ids. Each
 * achievement keeps its best rating per level.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 游戏数据: the player's gold, diamonds, partners and stamina (kept under the CommonDefine keys and
/// announced through Refresh_* with the new total), the keys picked up in a run, the achievements,
/// and the camera presets and scene data read from Resources/Data.
/// </summary>
public class GameDataModule
{
    // 体力上限: a new player starts full.
    private const int FullFatiguePoint = 15;

    /// <summary>
    /// Filled by the static constructor, and an entry with the same id as an earlier one overwrites
    /// it.
    /// </summary>
    public static Dictionary<int, MoveCameraData> m_ListMoveCameraData = new Dictionary<int, MoveCameraData>();
    public static Dictionary<int, SceneData> m_LevelDataDic = new Dictionary<int, SceneData>();

    [Serializable]
    private class MoveCameraEntry
    {
        public int id;
        public MoveCameraData data;
    }

    [Serializable]
    private class MoveCameraList
    {
        public List<MoveCameraEntry> presets;
    }

    [Serializable]
    private class SceneEntry
    {
        public int id;
        public SceneData data;
    }

    [Serializable]
    private class SceneList
    {
        public List<SceneEntry> scenes;
    }

    /// <summary>
    /// Runs before the class is first used. If either asset is absent, Resources.Load returns null
    /// and reading .text throws, which fails the type's initialization.
    /// </summary>
    static GameDataModule()
    {
        MoveCameraList cameras = JsonUtility.FromJson<MoveCameraList>(Resources.Load<TextAsset>("Data/MoveCameraData").text);
        foreach (MoveCameraEntry entry in cameras.presets)
        {
            m_ListMoveCameraData[entry.id] = entry.data;
        }
        SceneList scenes = JsonUtility.FromJson<SceneList>(Resources.Load<TextAsset>("Data/SceneData").text);
        foreach (SceneEntry entry in scenes.scenes)
        {
            // The prefab is resolved here so that each SceneData carries it ready to use; a path
            // that names no resource leaves SenceMoudleObj null.
            entry.data.SenceMoudleObj = Resources.Load<GameObject>(entry.data.SenceMoudlePath);
            m_LevelDataDic[entry.id] = entry.data;
        }
    }

    public static SceneData GetSceneDataByLevelID(int levelId)
    {
        // An id that is absent from the scene data throws KeyNotFoundException rather than
        // returning null.
        return m_LevelDataDic[levelId];
    }

    public int Gold
    {
        get { return GetCurrency(CurrencyType.gold); }
    }

    public int Diamond
    {
        get { return GetCurrency(CurrencyType.diamond); }
    }

    public int Partner
    {
        get { return GetCurrency(CurrencyType.partner); }
    }

    public int FatiguePoint
    {
        get { return GetCurrency(CurrencyType.fatiguePoint); }
    }

    // 训练场全部解锁后的切换场景动画
    public bool UnlockTraining
    {
        get { return ModulePrefs.GetBool(CommonDefine.Prefs_UnlockTraining); }
    }

    public bool AlreadyPlayUnlockTraining
    {
        get { return ModulePrefs.GetBool(CommonDefine.Prefs_AlreadyPlayUnlockTraining); }
    }

    public int GetCurrency(CurrencyType type)
    {
        // A total that was never saved reads as FullFatiguePoint (15) for stamina and as 0 for the
        // others, so a new player starts with FatiguePoint 15 and Gold 0.
        return ModulePrefs.GetInt(CurrencyKey(type), type == CurrencyType.fatiguePoint ? FullFatiguePoint : 0);
    }

    // Adds delta (negative to spend), saves the total and announces it through Refresh_<currency>.
    public void SetCurrency(CurrencyType type, int delta)
    {
        // The sum is not bounded: gold 3 with delta -5 saves and announces -2.
        int value = GetCurrency(type) + delta;
        ModulePrefs.SetInt(CurrencyKey(type), value);
        // Sent after the save, so a listener that calls GetCurrency sees the same new total.
        EventDispatcher.Instance.InvokeTrigger(RefreshEvent(type), value);
    }

    // 增加疲劳点
    public void SetFatiguePoint(int delta)
    {
        SetCurrency(CurrencyType.fatiguePoint, delta);
    }

    private static string CurrencyKey(CurrencyType type)
    {
        switch (type)
        {
            case CurrencyType.gold:
                return CommonDefine.Prefs_gold;
            case CurrencyType.diamond:
                return CommonDefine.Prefs_diamond;
            case CurrencyType.fatiguePoint:
                return CommonDefine.Prefs_fatiguePoint;
            // Any value other than the three cases above maps to the partner key.
            default:
                return CommonDefine.Prefs_partnerPoint;
        }
    }

    private static int RefreshEvent(CurrencyType type)
    {
        switch (type)
        {
            case CurrencyType.gold:
                return EventNameList.Refresh_gold;
            case CurrencyType.diamond:
                return EventNameList.Refresh_diamond;
            case CurrencyType.fatiguePoint:
                return EventNameList.Refresh_fatiguePoint;
            // As in CurrencyKey, any other value falls through to the partner event.
            default:
                return EventNameList.Refresh_partner;
        }
    }

    // 钥匙: the ids of the keys in hand.
    private List<int> m_listKey = new List<int>();

    public void GetKey(Trigger_KeyData data)
    {
        // Duplicates are kept: picking up the same key id twice stores two entries, and UseKey
        // then removes only one of them.
        m_listKey.Add(data.iKeyId);
    }

    public bool HasKey(Trigger_KeyData data)
    {
        return m_listKey.Contains(data.iKeyId);
    }

    public void UseKey(Trigger_KeyData data)
    {
        m_listKey.Remove(data.iKeyId);
    }

    // 成就: true when this rating of the achievement at that level-up stage beats the one kept.
    public bool SetAchievementField(int level, int achievement, AchievementType type)
    {
        // For example, level 3 and achievement 2 are stored under "Achievement_3_2".
        string key = string.Format("Achievement_{0}_{1}", level, achievement);
        // The enum place plus one gives Good 1, Great 2, Amazing 3 and Unbelievable 4. For
        // example, with Great (2) stored, Amazing saves 3 and returns true, while Good returns
        // false and changes nothing.
        int rating = (int)type + 1;
        if (rating <= ModulePrefs.GetInt(key))
        {
            return false;
        }
        ModulePrefs.SetInt(key, rating);
        return true;
    }
}
