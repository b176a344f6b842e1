// Stand-in for the Google Analytics v4 analytics service plugin (GoogleAnalyticsV4,
// EventHitBuilder): the builder keeps nothing and returns itself; there is no tracker instance,
// so no event is logged or sent.
public class GoogleAnalyticsV4
{
    public static GoogleAnalyticsV4 instance;

    public void LogEvent(EventHitBuilder builder)
    {
    }
}

public class EventHitBuilder
{
    public EventHitBuilder SetEventCategory(string eventCategory)
    {
        return this;
    }

    public EventHitBuilder SetEventAction(string eventAction)
    {
        return this;
    }

    public EventHitBuilder SetEventLabel(string eventLabel)
    {
        return this;
    }
}
