// Stand-in for Unity's audio components (no sound here): they keep the values the game sets.
using System;

namespace UnityEngine
{
    // A clip's name and length (0 for a placeholder; a prefab may give "m_Length").
    public class AudioClip : Object
    {
        [SerializeField]
        float m_Length;

        internal AudioClip()
        {
        }

        public float length
        {
            get { return m_Length; }
        }
    }

    public class AudioSource : Behaviour
    {
        [SerializeField]
        AudioClip m_Clip;

        [SerializeField]
        bool m_Loop;

        [SerializeField]
        float m_Volume = 1f;

        [NonSerialized]
        float m_time;

        public AudioClip clip
        {
            get { return m_Clip; }
            set { m_Clip = value; }
        }

        public bool loop
        {
            get { return m_Loop; }
            set { m_Loop = value; }
        }

        public float volume
        {
            get { return m_Volume; }
            set { m_Volume = Mathf.Clamp01(value); }
        }

        public float time
        {
            get { return m_time; }
            set { m_time = value; }
        }

        // Nothing plays; Stop puts the time back to the start.
        public void Play()
        {
        }

        public void Pause()
        {
        }

        public void Stop()
        {
            m_time = 0f;
        }

        // A one-shot leaves the source's own clip and state alone.
        public void PlayOneShot(AudioClip clip)
        {
        }
    }
}
