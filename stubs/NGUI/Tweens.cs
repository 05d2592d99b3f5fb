// Stand-in for NGUI's tweens: they really run, moving a value from `from` to `to` over `duration`
// seconds after `delay`, shaped by animationCurve, once, looping or ping-ponging, and run onFinished
// when a one-off play ends. Prefab field names: style, animationCurve, ignoreTimeScale, delay,
// duration, from, to.
using System.Collections.Generic;
using UnityEngine;

public abstract class UITweener : MonoBehaviour
{
    public enum Style
    {
        Once,
        Loop,
        PingPong
    }

    public Style style = Style.Once;
    public AnimationCurve animationCurve = new AnimationCurve(new Keyframe(0f, 0f, 0f, 1f), new Keyframe(1f, 1f, 1f, 0f));

    // Runs on real time, so a paused game (timeScale 0) still animates its interface.
    public bool ignoreTimeScale = true;
    public float delay;
    public float duration = 1f;

    // Run when a Once tween reaches its end; one-shot delegates are dropped after they ran.
    public List<EventDelegate> onFinished = new List<EventDelegate>();

    // Progress from the start (0) to the end (1); the direction of play.
    float m_factor;
    bool m_forward = true;
    bool m_started;
    float m_startTime;

    // A tween that is enabled when it starts plays from its current factor.
    void Start()
    {
        Step(0f);
    }

    void Update()
    {
        Step(ignoreTimeScale ? Time.unscaledDeltaTime : Time.deltaTime);
    }

    // A tween that is switched off and on again waits out its delay again.
    void OnDisable()
    {
        m_started = false;
    }

    void Step(float delta)
    {
        float now = ignoreTimeScale ? Time.unscaledTime : Time.time;
        if (!m_started)
        {
            m_started = true;
            m_startTime = now + delay;
            delta = 0f;
        }
        if (now < m_startTime)
        {
            return;
        }
        float sign = m_forward ? 1f : -1f;
        m_factor += duration > 0f ? sign * delta / duration : sign;

        if (style == Style.Loop)
        {
            if (m_factor > 1f || m_factor < 0f)
            {
                m_factor -= Mathf.FloorToInt(m_factor);
            }
        }
        else if (style == Style.PingPong)
        {
            if (m_factor > 1f)
            {
                m_factor = 1f - (m_factor - Mathf.FloorToInt(m_factor));
                m_forward = !m_forward;
            }
            else if (m_factor < 0f)
            {
                m_factor = -m_factor;
                m_factor -= Mathf.FloorToInt(m_factor);
                m_forward = !m_forward;
            }
        }

        // The end counts as reached within a tiny margin, so that a duration's worth of frames
        // ends the tween on its last frame despite rounding.
        const float Margin = 1e-4f;
        bool ended = duration <= 0f || m_factor > 1f || m_factor < 0f
            || (delta > 0f && (m_forward ? m_factor >= 1f - Margin : m_factor <= Margin));
        if (style == Style.Once && ended)
        {
            m_factor = m_forward ? 1f : 0f;
            Sample(m_factor);
            enabled = false;
            EventDelegate.Execute(onFinished);
        }
        else
        {
            Sample(m_factor);
        }
    }

    void Sample(float factor)
    {
        float t = Mathf.Clamp01(factor);
        OnUpdate(animationCurve != null ? animationCurve.Evaluate(t) : t);
    }

    // Applies the value for the shaped factor (may leave 0..1 when the curve overshoots).
    protected abstract void OnUpdate(float factor);

    // Plays towards `to` (forward) or back towards `from`, from the current factor.
    public void Play(bool forward)
    {
        m_forward = forward;
        if (!enabled)
        {
            enabled = true;
            m_started = false;
        }
        Step(0f);
    }

    public void Play()
    {
        Play(true);
    }

    public void PlayForward()
    {
        Play(true);
    }

    public void PlayReverse()
    {
        Play(false);
    }

    // Back to the start of the current direction of play (`from` forward, `to` in reverse), delay
    // included, and shows that value.
    public void ResetToBeginning()
    {
        m_started = false;
        m_factor = m_forward ? 0f : 1f;
        Sample(m_factor);
    }

    public void AddOnFinished(EventDelegate.Callback del)
    {
        EventDelegate.Add(onFinished, del);
    }

    public void AddOnFinished(EventDelegate del)
    {
        EventDelegate.Add(onFinished, del);
    }

    // Replaces every onFinished delegate with this one.
    public void SetOnFinished(EventDelegate.Callback del)
    {
        EventDelegate.Set(onFinished, new EventDelegate(del));
    }

    protected static float Lerp(float from, float to, float t)
    {
        return from + (to - from) * t;
    }

    protected static Vector3 Lerp(Vector3 from, Vector3 to, float t)
    {
        return from + (to - from) * t;
    }
}

// Tweens the local position.
public class TweenPosition : UITweener
{
    public Vector3 from;
    public Vector3 to;

    protected override void OnUpdate(float factor)
    {
        transform.localPosition = Lerp(from, to, factor);
    }

    public void SetStartToCurrentValue()
    {
        from = transform.localPosition;
    }

    public void SetEndToCurrentValue()
    {
        to = transform.localPosition;
    }
}

// Tweens the local scale.
public class TweenScale : UITweener
{
    public Vector3 from = Vector3.one;
    public Vector3 to = Vector3.one;

    protected override void OnUpdate(float factor)
    {
        transform.localScale = Lerp(from, to, factor);
    }
}

// Tweens the local rotation through euler angles, so that 0 to 360 is a whole turn.
public class TweenRotation : UITweener
{
    public Vector3 from;
    public Vector3 to;

    protected override void OnUpdate(float factor)
    {
        transform.localRotation = Quaternion.Euler(Lerp(from, to, factor));
    }
}

// Tweens the alpha of the object's widget or panel; without one, of its renderer's material, and
// failing that of the first widget below it.
public class TweenAlpha : UITweener
{
    public float from = 1f;
    public float to = 1f;

    protected override void OnUpdate(float factor)
    {
        float value = Mathf.Clamp01(Lerp(from, to, factor));
        UIRect rect = GetComponent<UIRect>();
        if (rect != null)
        {
            rect.alpha = value;
            return;
        }
        Renderer ren = GetComponent<Renderer>();
        if (ren != null)
        {
            Color c = ren.material.color;
            c.a = value;
            ren.material.color = c;
            return;
        }
        rect = GetComponentInChildren<UIRect>(true);
        if (rect != null)
        {
            rect.alpha = value;
        }
    }
}

// Tweens the colour of the object's widget, or else of its renderer's material.
public class TweenColor : UITweener
{
    public Color from = Color.white;
    public Color to = Color.white;

    protected override void OnUpdate(float factor)
    {
        Color value = new Color(Lerp(from.r, to.r, factor), Lerp(from.g, to.g, factor), Lerp(from.b, to.b, factor), Lerp(from.a, to.a, factor));
        UIWidget widget = GetComponent<UIWidget>();
        if (widget != null)
        {
            widget.color = value;
            return;
        }
        Renderer ren = GetComponent<Renderer>();
        if (ren != null)
        {
            ren.material.color = value;
        }
    }
}
