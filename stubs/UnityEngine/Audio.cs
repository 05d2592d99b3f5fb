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

    // Playing is a flag: it stays set until Pause or Stop, and time moves only when set.
    public class AudioSource : Behaviour
    {
        [SerializeField]
        AudioClip m_Clip;

        [SerializeField]
        bool m_Loop;

        [SerializeField]
        float m_Volume = 1f;

        [SerializeField]
        bool m_Mute;

        [NonSerialized]
        bool m_playing;

        [NonSerialized]
        bool m_paused;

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

        public bool mute
        {
            get { return m_Mute; }
            set { m_Mute = value; }
        }

        public bool isPlaying
        {
            get { return m_playing; }
        }

        public float time
        {
            get { return m_time; }
            set { m_time = value; }
        }

        // Without a clip nothing plays.
        public void Play()
        {
            m_playing = m_Clip != null;
            m_paused = false;
        }

        public void Pause()
        {
            if (m_playing)
            {
                m_playing = false;
                m_paused = true;
            }
        }

        public void UnPause()
        {
            if (m_paused)
            {
                m_playing = true;
                m_paused = false;
            }
        }

        public void Stop()
        {
            m_playing = false;
            m_paused = false;
            m_time = 0f;
        }

        // A one-shot leaves the source's own clip and state alone.
        public void PlayOneShot(AudioClip clip)
        {
        }
    }
}
