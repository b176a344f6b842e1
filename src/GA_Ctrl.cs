/*
 * Static helpers that turn analytics arguments into three strings and pass them to
 * AnalyticsCtrl.PostEvent. Ints go through ToString, bools become fixed literal text, and the
 * two-argument overloads fill in a default third value. GA_EVENT_GAME_FLOW is the only gated path
 * and posts nothing while AdMgr.Gameflow_Switch is 0.
 */
using ZALNERIO;
using UnityEngine;

public class GA_Ctrl
{
    public static void GA_EVENT_GAME_FLOW(string location, string Type, string State)
    {
        // Only an exact 0 suppresses the event; any other switch value lets it through.
        if (AdMgr.Gameflow_Switch == 0)
        {
            return;
        }

        AnalyticsCtrl.PostEvent(location, Type, State);
    }

    #region Post Event
    public static void GA_EVENT(string location, string Type, string State)
    {
        AnalyticsCtrl.PostEvent(location, Type, State);
    }

    /// <summary>
    /// A bool State becomes one of two fixed strings, so GA_EVENT("Shop","buy",true) posts
    /// ("Shop","buy","successs").
    /// </summary>
    public static void GA_EVENT(string location, string Type, bool State)
    {
        if (State)
            AnalyticsCtrl.PostEvent(location, Type, "successs");
        else
            AnalyticsCtrl.PostEvent(location, Type, "false");
    }

    public static void GA_EVENT(string location, string Type, int State)
    {
        AnalyticsCtrl.PostEvent(location, Type, State.ToString());
    }

    public static void GA_EVENT(string location, int Type, bool State)
    {
        if (State)
            AnalyticsCtrl.PostEvent(location, Type.ToString(), "successs");
        else
            AnalyticsCtrl.PostEvent(location, Type.ToString(), "false");
    }

    public static void GA_EVENT(string location, int Type, int State)
    {
        AnalyticsCtrl.PostEvent(location, Type.ToString(), State.ToString());
    }

    public static void GA_EVENT(string location, int Type, string State)
    {
        AnalyticsCtrl.PostEvent(location, Type.ToString(), State);
    }
    #endregion

    #region Defult Post Event
    /// <summary>
    /// With only two arguments the third slot is always "Click"; for the int overload, 5 is sent as
    /// "5".
    /// </summary>
    public static void GA_EVENT(string location, string Type)
    {
        AnalyticsCtrl.PostEvent(location, Type, "Click");
    }

    public static void GA_EVENT(string location, int Type)
    {
        AnalyticsCtrl.PostEvent(location, Type.ToString(), "Click");
    }

    /// <summary>
    /// Here the bool fills the Type slot and the third slot is always "Click".
    /// </summary>
    public static void GA_EVENT(string location, bool State)
    {
        if (State)
            AnalyticsCtrl.PostEvent(location, "success", "Click");
        else
            AnalyticsCtrl.PostEvent(location, "false", "Click");
    }
    #endregion
}
