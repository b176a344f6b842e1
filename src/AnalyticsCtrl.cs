/*
 * Sends one event to up to three analytics libraries: Google Analytics when its instance exists,
 * Facebook app events when that SDK is initialized, and GameAnalytics as a design event on every
 * call.
 */
using Facebook.Unity;
using GameAnalyticsSDK;
using System.Collections.Generic;
using UnityEngine;

public static class AnalyticsCtrl
{
    public static void PostEvent(string category, string action, string label)
    {
        // GA
        var eventHit = new EventHitBuilder();
        eventHit.SetEventCategory(category).SetEventAction(action);
        if (!string.IsNullOrEmpty(label))
        {
            eventHit.SetEventLabel(label);
        }
        if (GoogleAnalyticsV4.instance != null)
        {
            GoogleAnalyticsV4.instance.LogEvent(eventHit);
        }

        // FB
        if (FB.IsInitialized)
        {
            var eventParams = new Dictionary<string, object>();
            // The action name is used as a parameter key with the label as its value.
            eventParams.Add(action, label);
            eventParams.Add("ACTION_EVENT", action);
            FB.LogAppEvent(category, 0f, eventParams);
        }

        // The parts are joined with colons, so category "Level", action "Win" and an empty label
        // give "Level:Win:".
        string idStr = category + ":" + action + ":" + label;
        GameAnalytics.NewDesignEvent(idStr);
    }

}
