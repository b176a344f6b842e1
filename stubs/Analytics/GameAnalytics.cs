// Stand-in for the GameAnalytics analytics service SDK (GameAnalyticsSDK): accepts the design
// events and drops them; nothing is sent.
namespace GameAnalyticsSDK
{
    public static class GameAnalytics
    {
        public static void NewDesignEvent(string eventName)
        {
        }
    }
}
