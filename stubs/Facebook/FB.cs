// Stand-in for the Facebook SDK (a social and analytics service, not rebuilt): it logs the app events it is given.
using System.Collections.Generic;

namespace Facebook.Unity
{
    public static class AppEventName
    {
        public const string AddedToCart = "fb_mobile_add_to_cart";
    }

    public static class FB
    {
        public static void LogAppEvent(string logEvent, float? valueToSum = null, Dictionary<string, object> parameters = null)
        {
            UnityEngine.Debug.Log("FB.LogAppEvent: " + logEvent);
        }
    }
}
