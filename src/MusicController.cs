/*
 * Plays music and sound effects through two static AudioSource references, each found by scene
 * object name on first use and then cached. Music loads asynchronously from "Pack/Music/" onto the
 * "AudioSource" object, which the pause, stop, resume and volume methods control. Effects load
 * synchronously from "Pack/audio/" and play on the "MusicSource" object.
 */
using UnityEngine;

public class MusicController
{
    private static AudioSource m_bgMusicSource;
    private static AudioSource m_bgAudioSource;

    //背景声音
    public static AudioSource BgMusicSource
    {
        get
        {
            // A destroyed source also compares equal to null in Unity, so it is looked up again by
            // name.
            if (m_bgMusicSource == null)
            {
                m_bgMusicSource = GameObject.Find("MusicSource").GetComponent<AudioSource>();

            }
            return m_bgMusicSource;
        }
        set
        {
            m_bgMusicSource = value;
        }
    }

    /// <summary>
    /// 背景音乐
    /// </summary>
    /// <value>The background audio source.</value>
    public static AudioSource BgAudioSource
    {
        get
        {
            if (m_bgAudioSource == null)
            {
                m_bgAudioSource = GameObject.Find("AudioSource").GetComponent<AudioSource>();

            }
            return m_bgAudioSource;
        }
        set
        {
            m_bgAudioSource = value;
        }
    }

    //播放音乐
    public static void PlayMusic(string id)
    {
        ResourcesManager.LoadAsync<AudioClip>("Pack/Music/" + id, delegate(string path, Object clip)
        {
            BgAudioSource.clip = clip as AudioClip;
            BgAudioSource.Play();
        });
    }
    public static void PlayMusic(string id, bool isLoop)
    {
        ResourcesManager.LoadAsync<AudioClip>("Pack/Music/" + id, delegate(string path, Object clip)
        {
            BgAudioSource.loop = isLoop;
            // Asking again for the track that is already assigned does not restart it, though the
            // loop flag is still updated.
            if (BgAudioSource.clip != clip)
            {
                BgAudioSource.clip = clip as AudioClip;
                BgAudioSource.Play();
            }
        });

    }
    /// <summary>
    /// 设置音量大小
    /// </summary>
    public static void setVolumeValue(float fVolumeValue)
    {
        BgAudioSource.volume = fVolumeValue;
    }
    /// <summary>
    /// 播放声音
    /// </summary>
    public static void PlayAudio(string id)
    {

        AudioClip clip = ResourcesManager.Load<AudioClip>("Pack/audio/" + id);

        if (clip != null)
        {
            // PlayOneShot lets effects overlap without replacing this source's clip.
            BgMusicSource.PlayOneShot(clip);
        }
    }

    //暂停音乐
    public static void PauseMusic()
    {
        BgAudioSource.Pause();
    }

    //停掉音乐
    public static void StopMusic()
    {
        BgAudioSource.Stop();
    }

    //继续播放
    public static void ContinuePlay()
    {
        // Play resumes from the paused position after PauseMusic, but starts from the beginning
        // after StopMusic.
        BgAudioSource.Play();
    }


}
