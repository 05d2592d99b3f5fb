/*
 * Regenerates fatigue at one point per 300 seconds, up to 15 points. The constructor credits the
 * time since the saved quit time and combines it with the saved cooldown. After that, each
 * UpdateFatigue call counts the cooldown down by one, grants a point when it reaches zero and
 * saves the countdown. Both paths broadcast the remaining cooldown through the event dispatcher.
 */
using UnityEngine;
using System;

public class FatigueController
{
    /// <summary>
    /// Saved quit timestamp; when it is empty the reference time is now, so no offline time is
    /// credited.
    /// </summary>
    private string quitTime;

    public int fatigueCoolDown;

    GameDataModule gameData;

    public FatigueController()
    {
        gameData = DataModuleManager.GetSingleton().GetDataModule<GameDataModule>(DataNames.GameDataModule);
        //获取上一次退出时间
        quitTime = ModulePrefs.GetString("QuitTime", string.Empty);
        //初始化参考时间（如果上次退出时间为空，用当前北京时间做参考时间；如果不为空，就反序列化为DateTime类型，做参考时间）
        DateTime referenceTime = DateTimeTool.GetBeijingTime();
        if (!string.IsNullOrEmpty(quitTime))
        {
            referenceTime = DateTimeTool.StringToDateTime(quitTime);
        }
        //计算当前时间与参考时间的时间差（总秒数）
        double disTime = (DateTimeTool.GetBeijingTime() - referenceTime).TotalSeconds;
        //计算能够回复的体力数=时间差除以5分钟(300秒)
        int ReflexFatiguePoint = (int)disTime / 300;
        //计算体力回复的剩余冷却时间
        fatigueCoolDown = ModulePrefs.GetInt("FatigueCoolDown", 300);
        // With a saved cooldown of 300 and 700 seconds offline, two points are credited and the
        // countdown becomes 300 - 100 = 200; with 50 saved, the countdown ran out offline: a third
        // point, and 300 - 50 = 250 left.
        fatigueCoolDown -= (int)disTime % 300;
        if (fatigueCoolDown < 0)
        {
            ReflexFatiguePoint++;
            fatigueCoolDown += 300;
        }
        //如果回复的体力加上当前体力，超过上限，那么把多余的体力截取掉
        if (ReflexFatiguePoint > 15 - gameData.FatiguePoint)
        {
            ReflexFatiguePoint = 15 - gameData.FatiguePoint;
        }
        //调整过的体力，更新游戏数据模块的玩家体力
        gameData.SetFatiguePoint(ReflexFatiguePoint);
        //会触发刷新体力的回调，更新主界面体力数值
        EventDispatcher.Instance.InvokeTrigger(EventNameList.RefreshFatigueCoolDown, fatigueCoolDown);
    }

    /// <summary>
    /// 更新体力
    /// </summary>
    public void UpdateFatigue()
    {
        if (gameData.FatiguePoint < 15)
        {
            // At 0 the countdown is not decremented; this call instead grants the point and
            // restarts at 300, and the new value is saved only on a later decrement.
            if (fatigueCoolDown > 0)
            {
                fatigueCoolDown -= 1;
                //只要体力没满，就保存体力回复的剩余冷却时间
                ModulePrefs.SetInt("FatigueCoolDown", fatigueCoolDown);
            }
            else 
            {
                //如果体力回复的剩余冷却时间为0了，就重置体力回复的剩余冷却时间，并增加体力点
                fatigueCoolDown = 300;
                gameData.SetFatiguePoint(1);
            }
        }
        else if (fatigueCoolDown != 300)  //若体力已满，但倒计时不是满的
        {
            // While fatigue is full the countdown stays at 300, so regeneration restarts with a
            // whole interval once points are spent.
            fatigueCoolDown = 300;
            ModulePrefs.SetInt("FatigueCoolDown", fatigueCoolDown);
        }
        //会触发刷新体力的回调，更新主界面体力倒计时数值
        EventDispatcher.Instance.InvokeTrigger(EventNameList.RefreshFatigueCoolDown, fatigueCoolDown);
    }
}
