/*
 * A countdown that createTimer builds on its own new GameObject; startTiming arms it and Update
 * advances it each frame. Progress is the elapsed time over the target, clamped to 0..1. At the
 * target it either restarts from zero or stops, then calls onEnd and may destroy its object.
 * Pausing only halts Update, and changeTargetTime moves the end while the timer runs.
 */
using System;
using UnityEngine;

namespace Local
{
    /// <summary>
    /// A countdown on its own object: reports its progress (0 to 1) every frame and calls back at
    /// the end. It can be paused, continued, shortened or lengthened while it runs.
    /// </summary>
    public class Timer : MonoBehaviour
    {
        private float m_targetTime;
        private float m_time;
        private Action m_onEnd;
        private Action<float> m_onProgress;
        private bool m_ignoreTimeScale;
        private bool m_loop;
        private bool m_destroyOnEnd;
        private bool m_running;
        private bool m_paused;
        private bool m_destroyed;

        public static Timer createTimer(string name)
        {
            return new GameObject(name).AddComponent<Timer>();
        }

        public bool IsTimering
        {
            // False before startTiming, while paused, and after a non-looping end or a call to
            // destory.
            get { return m_running && !m_paused; }
        }

        public void startTiming(float time, Action onEnd, Action<float> onProgress, bool ignoreTimeScale, bool loop, bool destroyOnEnd)
        {
            m_targetTime = time;
            m_time = 0f;
            m_onEnd = onEnd;
            m_onProgress = onProgress;
            m_ignoreTimeScale = ignoreTimeScale;
            m_loop = loop;
            m_destroyOnEnd = destroyOnEnd;
            m_running = true;
            m_paused = false;
        }

        public void pauseTimer()
        {
            m_paused = true;
        }

        public void connitueTimer()
        {
            m_paused = false;
        }

        public void changeTargetTime(float delta)
        {
            // The delta is added, so a negative value shortens the timer; a target that drops
            // below the elapsed time ends it on the next Update.
            m_targetTime += delta;
        }

        // May be called again on a timer that is already gone.
        public void destory()
        {
            m_running = false;
            // The flag stops a second Destroy when destory is called again, for example from onEnd
            // and then by Update's own end handling.
            if (!m_destroyed)
            {
                m_destroyed = true;
                Destroy(gameObject);
            }
        }

        void Update()
        {
            if (!IsTimering)
            {
                return;
            }
            // With unscaled time the timer keeps running while Time.timeScale is 0.
            m_time += m_ignoreTimeScale ? Time.unscaledDeltaTime : Time.deltaTime;
            if (m_onProgress != null)
            {
                // For example, a 2 s target with 0.5 s elapsed reports 0.25.
                m_onProgress(Mathf.Clamp01(m_time / m_targetTime));
            }
            if (m_time < m_targetTime)
            {
                return;
            }
            if (m_loop)
            {
                // Looping restarts from zero and drops whatever overshoot passed the target.
                m_time = 0f;
            }
            else
            {
                m_running = false;
            }
            if (m_onEnd != null)
            {
                m_onEnd();
            }
            // Checked after onEnd, so a callback that calls startTiming again sets m_running and
            // keeps the object alive.
            if (!m_running && m_destroyOnEnd)
            {
                destory();
            }
        }
    }
}
