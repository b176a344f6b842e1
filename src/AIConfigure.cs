/// <summary>
/// Row of the AI count table (SnakeGameData._AiCountConfigure): for one difficulty, how many AIs
/// use each profile AI_1 ... AI_10.
/// </summary>
[System.Serializable]
public class AiCountConfigure
{
	/// <summary>
	/// Row key, "config1", "config2"...
	/// </summary>
	public string config;
	public string AI_1;
	public string AI_2;
	public string AI_3;
	public string AI_4;
	public string AI_5;
	public string AI_6;
	public string AI_7;
	public string AI_8;
	public string AI_9;
	public string AI_10;
};
/// <summary>
/// Row of the AI profile table (SnakeGameData._AIConfigure1), in the field order of
/// AINewConfigComponent. gotoPlayer holds "True" or "False"; the rest are numbers.
/// </summary>
[System.Serializable]
public class AIConfigure1
{
	/// <summary>
	/// Profile name, "AI_1" ... "AI_10".
	/// </summary>
	public string level;
	public string signCount;
	public string signAttackDistance;
	public string signMoveBack;
	public string captureDistance;
	public string captureEscapeDistance;
	public string captureMoveBack;
	public string moveMinDistance;
	public string moveMaxDistance;
	public string waitTime;
	public string gotoPlayer;
	public string size;
	public string aiSignDistance;
	public string aiSignAngle;
};
