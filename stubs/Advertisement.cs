// Stand-in for the maker's ad and analytics wrapper (an outside service): no ad is ever shown.
// A video ad is ready while ads are enabled and calls back at once; the interstitial only writes
// a console line; analytics events go on to Unity's analytics stand-in.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Dordevel.Advertisement {

public class UnityAdvertisments : MonoBehaviour {
    public string GameId;
    bool adEnabled;

    public void SetEnabledAd(bool enabled) { adEnabled = enabled; }
    public bool isReady() { return adEnabled; }
    public void PlayVideoAd(string placement, Action<string> callback) { callback(placement); }
    public void Show(float delay) { Debug.Log("Ad: interstitial (stand-in, nothing shown)"); }
}

public static class Analytics {
    public static void Init() { }
    public static void LogEvent(string name, Dictionary<string, object> eventData) { UnityEngine.Analytics.Analytics.LogEvent(name, eventData); }
}
}
