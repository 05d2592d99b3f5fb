using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The settings popup: the music and sound switches of the start data, and a close button.
/// </summary>
public class SettingViewModule : EventObserver , Module , ViewModule
{
    private GameObject m_gameObject;
    private UIToggle musicToggle;
    private UIToggle soundToggle;

    public string GetName()
    {
        return ViewNames.SETTING;
    }

    public void HandleEvent(EventObject eventObject)
    {
    }

    public GameObject OnCreate()
    {
        m_gameObject = GameObject.Instantiate(ResourcesManager.Load<GameObject>(CommonDefine.ResourcesPath_UI + "SettingUI"));
        Dictionary<string, GameObject> viewPool = ViewTools.collectAllGameObjects(m_gameObject);
        musicToggle = viewPool["tog_Music"].GetComponent<UIToggle>();
        soundToggle = viewPool["tog_Sound"].GetComponent<UIToggle>();
        musicToggle.onChange.Add(new EventDelegate(() => MusicController.setVolumeValue(musicToggle.value ? 1f : 0f)));
        // The sounds (MusicController.PlayAudio) play through BgMusicSource.
        soundToggle.onChange.Add(new EventDelegate(() => MusicController.BgMusicSource.volume = soundToggle.value ? 1f : 0f));
        ViewTools.subscribeButtonEvent(viewPool["CloseBtn"], new EventDelegate(() => Singleton<ViewModuleManager>.GetSingleton().CloseView(ViewNames.SETTING)));
        return m_gameObject;
    }

    // The start data is null until a result has been shown; the switches then stay as they are.
    public void SetData(GameStartData data)
    {
        if (data != null)
        {
            musicToggle.value = data.isOpenMusic;
            soundToggle.value = data.isOpenSound;
        }
    }

    public void OnOpen()
    {
    }

    public void OnClose()
    {
    }

    public void SubscribeEvents(EventSystem eventSystem)
    {
    }
}
