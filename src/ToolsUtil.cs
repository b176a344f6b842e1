using System;

/// <summary>
/// Small helpers for time and numbers.
/// </summary>
public static class ToolsUtil
{
	/// <summary>
	/// Wall-clock time in whole seconds since 1970-01-01 (UTC). Callers use it for intervals and
	/// treat 0 as "not set", so it must stay large and positive.
	/// </summary>
	public static int GetSecondsByCurrentTime()
	{
		return (int)Utilities.TotalSeconds(DateTime.UtcNow);
	}

	/// <summary>
	/// Drops the fraction: 42.86 gives 42, so a target is reached only when it is really reached.
	/// </summary>
	public static int float2Int(float f)
	{
		return (int)f;
	}
}

/// <summary>
/// Date helper used by FlowAnalytics.
/// </summary>
public static class Utilities
{
	/// <summary>
	/// Whole seconds from 1970-01-01 00:00 to the given time, taken as it is (no time-zone
	/// conversion).
	/// </summary>
	public static long TotalSeconds(DateTime dateTime)
	{
		return (long)(dateTime - new DateTime(1970, 1, 1)).TotalSeconds;
	}
}
