// Stand-in for the Bugly crash-report service SDK (BuglyAgent): accepts its setup calls and drops
// them; no crash is reported.
public static class BuglyAgent
{
    public static void ConfigDebugMode(bool enable)
    {
    }

    public static void InitWithAppId(string appId)
    {
    }

    public static void EnableExceptionHandler()
    {
    }
}
