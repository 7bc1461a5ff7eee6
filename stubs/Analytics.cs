// Stand-in for Unity Analytics: every event is written to the console.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.Analytics {

public static class Analytics {
    public static void LogEvent(string customEventName, IDictionary<string, object> eventData) {
        Console.WriteLine("Analytics: " + customEventName + (eventData == null ? "" : " " + string.Join(", ", eventData.Select(p => p.Key + "=" + p.Value))));
    }
}
}
