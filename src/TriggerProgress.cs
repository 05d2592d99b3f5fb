/*
 * Marks a point of progress along a level path. On ball entry it broadcasts its progress value to
 * PathProgress listeners. For levels 5, 23, 0, 1, 2 and 3 it also sends an analytics event, but
 * only the first time that level and progress pair is reached on this device. Read and Write move
 * the progress data to and from JSON.
 */
using UnityEngine;

public class TriggerProgress : BaseTriggerBox
{
    public Trigger_ProgressData progress;
    public override void Initialize()
    {
        base.Initialize();
    }
    public override void Read(string info)
    {
        progress = JsonUtility.FromJson<Trigger_ProgressData>(info);
    }
    public override string Write()
    {
        return JsonUtility.ToJson(progress);
    }

    public override void TriggerEnter(Ball ball)
    {
        base.TriggerEnter(ball);
        EventDispatcher.Instance.InvokeTrigger(EventNameList.PathProgress, progress.progress);
        if(RevertMap.GetCurrLevelID() == 5)
        {
            // The key joins the level and progress, so each level and progress pair reports only
            // once per device.
            if (IsCounter("GA_5_" + progress.progress))
                UmengUtils.m_builder.SendMessageByID(GAEventType.Progress_Map_05, progress.progress.ToString());
        }
        else if (RevertMap.GetCurrLevelID() == 23)
        {
            if (IsCounter("GA_23_" + progress.progress))
                UmengUtils.m_builder.SendMessageByID(GAEventType.M3_Guide23 + ((int)(progress.progress*10)).ToString());
        }
        else if (RevertMap.GetCurrLevelID() == 0)
        {
            if (IsCounter("GA_0_" + progress.progress))
                UmengUtils.m_builder.SendMessageByID(GAEventType.M3_Guide00 + ((int)(progress.progress*10)).ToString());
        }
        else if (RevertMap.GetCurrLevelID() == 1)
        {
            if (IsCounter("GA_1_" + progress.progress))
                UmengUtils.m_builder.SendMessageByID(GAEventType.M3_Guide01, progress.progress.ToString());
        }
        else if (RevertMap.GetCurrLevelID() == 2)
        {
            if (IsCounter("GA_2_" + progress.progress))
                UmengUtils.m_builder.SendMessageByID(GAEventType.M3_Guide02, progress.progress.ToString());
        }
        else if (RevertMap.GetCurrLevelID() == 3)
        {
            if (IsCounter("GA_3_" + progress.progress))
                UmengUtils.m_builder.SendMessageByID(GAEventType.M3_Guide03, progress.progress.ToString());
        }
    }
    private bool IsCounter(string key)
    {
        // A stored PlayerPrefs key acts as a persistent once-only flag: the first call stores it
        // and returns true, and later calls return false.
        if (!PlayerPrefs.HasKey(key))
        {
            PlayerPrefs.SetInt(key, 1);
            return true;
        }
        return false;
    }
}
