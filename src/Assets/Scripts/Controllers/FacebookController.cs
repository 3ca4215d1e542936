/*
 * Sends analytics events through the Facebook SDK, including events requested before the SDK is
 * ready. Awake, or any send made while uninitialized, starts FB.Init. Until initialization
 * finishes, calls are stored in static queues. InitCallback activates the app and drains events
 * first, then purchases. Each stored event replays its original SendAnalytics overload, which now
 * logs directly. OnHideUnity pauses and resumes the game through Time.timeScale while the SDK
 * hides it.
 */
using Facebook.Unity;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class FacebookController : MonoBehaviour
{
    /// <summary>
    /// Holds one deferred call. Each constructor adds its callback to only one of the two
    /// delegates. The other delegate keeps its no-op lambda, so Call can invoke both and only the
    /// set one has an effect.
    /// </summary>
    private class LogEvent
    {
        public string EventKey;
        public string Key;
        public string Value;

        private Action<string, string, string> _callbackMany = (e, k, v) => { };
        private Action<string> _callbackOne = (e) => { };

        public LogEvent(string eventKey, string key, string value, Action<string, string, string> callback)
        {
            EventKey = eventKey;
            Key = key;
            Value = value;
            _callbackMany += callback;
        }

        public LogEvent(string eventKey, Action<string> callback)
        {
            EventKey = eventKey;
            _callbackOne += callback;
        }

        public void Call()
        {
            _callbackOne?.Invoke(EventKey);
            _callbackMany?.Invoke(EventKey, Key, Value);
        }
    }

    /// <summary>
    /// Holds a deferred purchase report; SendAllSavedAnalytics replays it after the queued events.
    /// </summary>
    private class LogPurchase
    {
        public float Price;
        public string Currency;
        public int ProductId;

        private Action<float, string, int> _callback;

        public LogPurchase(float price, string currency, int productId, Action<float, string, int> callback)
        {
            Price = price;
            Currency = currency;
            ProductId = productId;
            _callback = callback;
        }

        public void Call()
        {
            _callback.Invoke(Price, Currency, ProductId);
        }
    }

    private const string releaseAppId = "YOUR_FACEBOOK_APP_ID";

    // Awake function from Unity's MonoBehavior
    void Awake()
    {
        Init();
    }

    /// <summary>
    /// Does nothing once the SDK reports initialized. Otherwise it registers OnHideUnity and
    /// InitCallback as the SDK hooks.
    /// </summary>
    private static void Init()
    {
        if (!FB.IsInitialized)
        {           
            FB.Init(releaseAppId, null, true, true, true, false, true, null, "en_US", OnHideUnity, InitCallback);
        }
    }

    /// <summary>
    /// These static queues are shared by every instance and are filled only while FB.IsInitialized
    /// is false.
    /// </summary>
    static Queue<LogEvent> _logEvents = new Queue<LogEvent>();
    static Queue<LogPurchase> _logPurchases = new Queue<LogPurchase>();

    private static void InitCallback()
    {
        if (FB.IsInitialized)
        {
            // Signal an app activation App Event
            FB.ActivateApp();
            // IsInitialized is now true, so replayed SendAnalytics calls log immediately instead
            // of queueing again.
            SendAllSavedAnalytics();
        }
        else
        {
            // Queued items stay in place on failure and are replayed by a later successful
            // initialization.
            Debug.Log("---- Failed to Initialize the Facebook SDK");
        }
    }

    private static void OnHideUnity(bool isGameShown)
    {
        if (!isGameShown)
        {
            // Pause the game - we will need to hide
            Time.timeScale = 0;
        }
        else
        {
            // Resume the game - we're getting focus again
            Time.timeScale = 1;
        }
    }

    private static void SendAllSavedAnalytics()
    {
        while (_logEvents.Count > 0)
        {
            _logEvents.Dequeue().Call();
        }

        while (_logPurchases.Count > 0)
        {
            _logPurchases.Dequeue().Call();
        }
    }

    public static void SendAnalytics(string eventKey)
    {
        if (!FB.IsInitialized)
        {
            // The stored callback is this same overload, so the replay re-enters it with the saved
            // key.
            _logEvents.Enqueue(new LogEvent(eventKey, SendAnalytics));
            Init();
            return;
        }

        FB.LogAppEvent(eventKey);
    }

    public static void SendAnalytics(string eventKey, string key, string value)
    {
        if (!FB.IsInitialized)
        {
            _logEvents.Enqueue(new LogEvent(eventKey, key, value, SendAnalytics));
            Init();
            return;
        }

        // The event is sent with exactly one parameter: the given key with its value.
        var dictionary = new Dictionary<string, object> { { key, value } };

        FB.LogAppEvent(eventKey, parameters: dictionary);
    }
}
