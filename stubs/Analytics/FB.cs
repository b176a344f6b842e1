// Stand-in for the Facebook analytics service SDK (Facebook.Unity.FB): never initialised, and
// app events are accepted and dropped; nothing is sent.
using System.Collections.Generic;

namespace Facebook.Unity
{
    public static class FB
    {
        public static bool IsInitialized
        {
            get { return false; }
        }

        public static void LogAppEvent(string logEvent, float? valueToSum = null, Dictionary<string, object> parameters = null)
        {
        }
    }
}
