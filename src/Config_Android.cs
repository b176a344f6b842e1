using System;

/// <summary>
/// Build settings of the Android version: ad unit and app ids, and the config server address.
/// </summary>
public static class Config_Android
{
	/// <summary>
	/// Config server address, already carrying a query string (AdMgr appends "&amp;country=...").
	/// Taken from the GAME_SERVER_URL setting; by default the stand-in server on this machine.
	/// </summary>
	public static readonly string SERVER_URL = Environment.GetEnvironmentVariable("GAME_SERVER_URL") ?? "http://127.0.0.1:8765/config?os=android";

	public const string APP_ID = "app-id";
	public const string BUGLY_ID = "bugly-id";
	public const string FB_NATIVE_ID = "fb-native-id";

	public const string BANNER_ID_MOPUB = "banner-id";
	public const string INTER_ID_MOPUB = "inter-id";
	public const string REWARD_ID_MOPUB = "reward-id";

	public const string UPLTV_BANNER_ID = "upltv-banner-id";
	public const string UPLTV_INTER_ID = "upltv-inter-id";
	public const string UPLTV_REWARD_ID = "upltv-reward-id";
}
