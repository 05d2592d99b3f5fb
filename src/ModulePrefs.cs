using UnityEngine;

/// <summary>
/// 本地存储: PlayerPrefs, saved at once, with the best meter and the level-up value under their
/// CommonDefine keys.
/// </summary>
public static class ModulePrefs
{
    public static int GetInt(string key, int defaultValue = 0)
    {
        return PlayerPrefs.GetInt(key, defaultValue);
    }

    public static void SetInt(string key, int value)
    {
        PlayerPrefs.SetInt(key, value);
        PlayerPrefs.Save();
    }

    public static string GetString(string key, string defaultValue)
    {
        return PlayerPrefs.GetString(key, defaultValue);
    }

    // A bool is kept as 1 or 0; an absent key is false.
    public static bool GetBool(string key)
    {
        return PlayerPrefs.GetInt(key, 0) == 1;
    }

    public static void SetBool(string key, bool value)
    {
        SetInt(key, value ? 1 : 0);
    }

    // best 里程碑: 0 until a run has ended.
    public static int GetMeterValue()
    {
        return GetInt(CommonDefine.USERDEFAULT_BESTMETER);
    }

    public static void SetMeterValue(int value)
    {
        SetInt(CommonDefine.USERDEFAULT_BESTMETER, value);
    }

    // autofly的等级: the level-up stage reached, 1 at first.
    public static int GetLevelUpValue()
    {
        return GetInt(CommonDefine.USERDEFAULT_LEVELUPVALUE, 1);
    }

    public static void SetLevelUpValue(int value)
    {
        SetInt(CommonDefine.USERDEFAULT_LEVELUPVALUE, value);
    }
}
