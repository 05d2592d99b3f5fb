// Stand-in for the analytics SDK behind the game's Umeng wrapper (a service, not rebuilt): it logs the events it is sent.
using UnityEngine;

/// <summary>
/// UmengUtils.m_builder holds one shared builder whose send and level methods only write to the
/// Unity log, while its get methods build labels by casting the number to int, which cuts it toward
/// zero, so getLoseScore(12.9f) gives "LoseScore_12".
/// </summary>
public class UmengUtils
{
    public static UmengBuilder m_builder = new UmengBuilder();
}

public class UmengBuilder
{
    public void SendMessageByID(string eventId)
    {
        Debug.Log("Umeng: " + eventId);
    }

    public void SendMessageByID(string eventId, string label)
    {
        Debug.Log("Umeng: " + eventId + " " + label);
    }

    public string getLoseScore(float meter)
    {
        return "LoseScore_" + (int)meter;
    }

    public string getMatchTime(float seconds)
    {
        return "MatchTime_" + (int)seconds;
    }

    public string getRestartTimes(int times)
    {
        return "RestartTimes_" + times;
    }

    public void StartLevel(int level)
    {
        Debug.Log("Umeng: start level " + level);
    }

    public void FinishLevel(int level)
    {
        Debug.Log("Umeng: finish level " + level);
    }

    public void FailLevel(int level)
    {
        Debug.Log("Umeng: fail level " + level);
    }
}

public static class GAEventType
{
    public const string AddToCart = "AddToCart";
    public const string EnterMainUI = "EnterMainUI";
    public const string FPS_0_30 = "FPS_0_30";
    public const string FPS_30_50 = "FPS_30_50";
    public const string FPS_50_Up = "FPS_50_Up";
    public const string LEVEL0KEY = "LEVEL0KEY";
    public const string LEVEL0PERCENT = "LEVEL0PERCENT";
    public const string LEVEL1KEY = "LEVEL1KEY";
    public const string LEVEL1PERCENT = "LEVEL1PERCENT";
    public const string LVUP_Success = "LVUP_Success";
    public const string LVUP_Trigger = "LVUP_Trigger";
    public const string LoseLV = "LoseLV";
    public const string M1_EnterGame = "M1_EnterGame";
    public const string M1_EnterMainUI = "M1_EnterMainUI";
    public const string M1_StartGame = "M1_StartGame";
    public const string M2_Dimoan_Resurrection = "M2_Dimoan_Resurrection";
    public const string M2_Insert_AD = "M2_Insert_AD";
    public const string M2_ShowMenu_Resurrection = "M2_ShowMenu_Resurrection";
    public const string M2_ViewVideo_Glod = "M2_ViewVideo_Glod";
    public const string M2_ViewVideo_Result = "M2_ViewVideo_Result";
    public const string M2_ViewVideo_Resurrection = "M2_ViewVideo_Resurrection";
    public const string M3_Guide00 = "M3_Guide00";
    public const string M3_Guide01 = "M3_Guide01";
    public const string M3_Guide02 = "M3_Guide02";
    public const string M3_Guide03 = "M3_Guide03";
    public const string M3_Guide23 = "M3_Guide23";
    public const string M5_EnterLevel_ = "M5_EnterLevel_";
    public const string M5_ShowLevelMenu = "M5_ShowLevelMenu";
    public const string M6_BuySkin_ = "M6_BuySkin_";
    public const string M6_UseSkin_ = "M6_UseSkin_";
    public const string M7_ClickSettingBtn = "M7_ClickSettingBtn";
    public const string M7_ClickShopBtn = "M7_ClickShopBtn";
    public const string Progress_Map_05 = "Progress_Map_05";
    public const string ReStartTimes = "ReStartTimes";
    public const string RestartMap = "RestartMap";
}
