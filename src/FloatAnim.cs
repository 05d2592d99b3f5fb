using UnityEngine;

/// <summary>
/// A countdown timer for eased moves: the timer starts full and runs down.
/// </summary>
public static class FloatAnim
{
    /// <summary>
    /// Takes this frame's time off timer (scaled time, or unscaled when scaledTime is false);
    /// t is the share of duration elapsed, 0..1. True once the timer has run out.
    /// </summary>
    public static bool AnimElapsed(ref float timer, float duration, out float t, bool scaledTime)
    {
        timer -= scaledTime ? Time.deltaTime : Time.unscaledDeltaTime;
        if (timer < 0)
        {
            timer = 0;
        }
        t = duration > 0 ? 1 - timer / duration : 1;
        return timer <= 0;
    }
}
