// Stand-in for the ad SDKs behind the game's ad wrappers (services, not rebuilt): an ad is always ready,
// showing one is logged, and a video is reported as watched to its end through onVideoEnd.
using System;
using UnityEngine;

public class ADUtils
{
    public enum AD_TYPE
    {
        TYPE_AD_VIDEO,
        TYPE_AD_IMAGE,
    }

    public static ADUtils Instance = new ADUtils();

    // The end of a video: true when it was watched to its end.
    public event Action<bool> onVideoEnd;

    public bool isCanShowAd(AD_TYPE type)
    {
        return true;
    }

    public void showAd(AD_TYPE type)
    {
        Debug.Log("ad shown: " + type);
        if (type == AD_TYPE.TYPE_AD_VIDEO && onVideoEnd != null)
        {
            onVideoEnd(true);
        }
    }
}

public class IronSourceEvents
{
    public static IronSourceEvents Instance = new IronSourceEvents();

    public bool isReadyVideoAd()
    {
        return ADUtils.Instance.isCanShowAd(ADUtils.AD_TYPE.TYPE_AD_VIDEO);
    }

    public void showVideoAD()
    {
        ADUtils.Instance.showAd(ADUtils.AD_TYPE.TYPE_AD_VIDEO);
    }
}

public class ADMobManager
{
    public static ADMobManager instance = new ADMobManager();

    public void Init()
    {
        Debug.Log("ADMob: init");
    }
}
