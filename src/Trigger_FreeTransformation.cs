using UnityEngine;

/// <summary>
/// 自由变换触发器: plays the tweens on itself and its children once when the ball enters
/// (pieces that rise, turn or fall around the path; the die variants carry "death" colliders).
/// </summary>
public class Trigger_FreeTransformation : BaseTriggerBox
{
    //每局开始时重新显示
    public static bool isShow137;

    private bool m_bPlayed;

    public override void Initialize()
    {
        base.Initialize();
        m_bPlayed = false;
        UITweener[] tweens = GetComponentsInChildren<UITweener>(true);
        for (int i = 0; i < tweens.Length; i++)
        {
            tweens[i].ResetToBeginning();
            tweens[i].enabled = false;
        }
    }

    public override void TriggerEnter(Ball ball)
    {
        base.TriggerEnter(ball);
        if (m_bPlayed)
        {
            return;
        }
        m_bPlayed = true;
        UITweener[] tweens = GetComponentsInChildren<UITweener>(true);
        for (int i = 0; i < tweens.Length; i++)
        {
            tweens[i].ResetToBeginning();
            tweens[i].Play(true);
        }
    }
}
