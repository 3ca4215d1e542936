// Stand-in for the Facebook SDK (Facebook.Unity), which cannot be had here: it initializes at once and
// logs each app event to the console.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Facebook.Unity
{
    public delegate void InitDelegate();

    public delegate void HideUnityDelegate(bool isUnityShown);

    public static class FB
    {
        public static bool IsInitialized { get; private set; }

        public static void Init(string appId, string clientToken, bool cookie, bool logging, bool status, bool xfbml, bool frictionlessRequests, string authResponse, string javascriptSDKLocale, HideUnityDelegate onHideUnity, InitDelegate onInitComplete)
        {
            IsInitialized = true;
            onInitComplete?.Invoke();
        }

        public static void ActivateApp()
        {
            Debug.Log("FB app activated");
        }

        /// <summary>
        /// valueToSum is ignored here, whereas the SDK sends it along with the event.
        /// </summary>
        public static void LogAppEvent(string logEvent, float? valueToSum = null, Dictionary<string, object> parameters = null)
        {
            string text = "FB event " + logEvent;
            if (parameters != null)
            {
                text += string.Concat(parameters.Select(item => " " + item.Key + "=" + item.Value));
            }
            Debug.Log(text);
        }
    }
}
