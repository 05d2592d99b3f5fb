using CalraVio;
using GameProcessCore;
using UnityEngine;
using UI.Achievement;

/// <summary>
/// 声明成就触发器，汇报成就是否完成.
///成就1：蛇形悬桥成功完成.触发器位于蛇形悬桥路径节点起点之前
///成就2：阻燃板成功完成.触发器位于阻燃板机关之后
///成就3：压力板成功完成.触发器位于压力板机关之后
///成就4：落瓦成功完成.触发器位于落瓦机关之后
///成就5：捡到宝箱内的宝石.触发器放置在宝箱之上
///成就6：投掷到宝箱内的宝石.触发器放置在宝箱之上
///成就7：拾取所有宝石，成功过关.触发器位于关卡最后终点线.
///成就8：飞鸟成功抓过来并在15秒内完成返回.触发器放置在飞鸟机关之后
///成就9：救援成功完成.触发器放置于救援机关之后
///成就10：过山车成功.触发器放置于过山车起点之后
///成就11：沙漏成功完成过关.触发器位于关卡最后终点线.
///成就12：无尽模式.触发器位于关卡最后终点线.
///成就13：水车成功.触发器位于水车机关之后
///成就14：荡秋千成功.触发器放置于秋千机制之前.
///成就15：熔岩之脚成功.触发器放置于熔岩机关之后
///成就16：滚石机关过关.触发器放置于滚石机关之后
///成就17：水母机关过关.触发器放置于水母机关之后
///成就18：拿到机关钥匙.触发器放置于拿机关钥匙之后
///成就19：无尽是不一样的追求.触发器位于关卡最后终点线.
///成就20：开启通往吹箭机关的通路.触发器放置吹箭机关开始部分
///成就21：吹箭机关成功.触发器位于吹管机关之后
///成就22：成功至达摩克利斯之剑下.触发器位于道具机关之后
///成就23：跳跃时蝙蝠成摔落死亡。设置触发器放在角色停止位置
///成就24：下落时碰蝙蝠死亡。设置触发器放在角色停止位置
///成就25：蝙蝠来袭。设置触发器放在过桥蝙蝠飞出的位置附近。
///成就26：佛系过关.触发器位于关卡最后终点线.
///成就27：当架起的水车滚回桥上.触发器位于水车机关开始部分
///成就28：撞到水母.设置触发器放在角色停止位置。
///成就29：死于沉船.触发器放在游到水面之后的位置。
///成就30：阵亡于智子代言短信.触发器放置于失败画面处。
///</summary>
public class TriggerAchievement : BaseTriggerBox {

    [SerializeField]
    private TriggerAchievementData data;

    public override void Initialize()
    {
        base.Initialize();
    }

    public override void Read(string info)
    {
        data = JsonUtility.FromJson<TriggerAchievementData>(info);
    }

    public override string Write()
    {
        return JsonUtility.ToJson(data);
    }

    /// <summary>
    /// Every entry reports again. The event id 27 comes with the achievement data loaded from the
    /// level JSON.
    /// </summary>
    public override void TriggerEnter(Ball ball)
    {
        base.TriggerEnter(ball);
        Singleton<EventSystem>.GetSingleton().DispatchEvent(new EventObject(EventID.TRIGGER_ACHIEVEMENT, data));
    }

}
