// The game's own enums. Where saves, prefabs or config rows hold the numbers, the values below
// are the ones they use; the rest follow the order in which the code lists their cases.

/// <summary>
/// Screen-flow state carried by GameEvent.evtGameCtrl. none must be 0: MissionUICtrl_Game compares
/// a GameOrMenu with (int)GameStatusType.none.
/// </summary>
public enum GameStatusType
{
	none = 0,
	startGame,
	inGaming,
	reviveToGame,
	reStartGame,
	gotoReviveUI,
	gotoGameOverUI,
	gotoMainUI,
	firstGotoMainUI,
	gotoScoreGuide,
	gotoTaskUI,
	gotoSkinUnlock,
	gotoGiftBox,
	gotoSkinBuyUI
}

/// <summary>
/// MissionUICtrl_Game binds its mission handlers only while this equals (int)GameStatusType.none,
/// that is 0, so Game is 0: the in-game handlers bind during play, the menu ones in Menu.
/// </summary>
public enum GameOrMenu
{
	Game = 0,
	Menu = 1
}

/// <summary>
/// The names are sent to analytics.
/// </summary>
public enum GameModel
{
	None,
	Endless,
	Props,
	Battlegrounds,
	tutorial,
	peace
}

public enum PropType
{
	None,
	SpeedUp,
	Shield,
	Bigger,
	SpeedDown
}

/// <summary>
/// The numbers are the type column of the TaskInfoConfigure rows (SnapCharMgr.TaskChange compares
/// (int)taskType with it). video unlocks by id and is not in that table.
/// </summary>
public enum TaskType
{
	serieskill = 0,
	coverarea = 1,
	covernokill = 2,
	killking = 3,
	survivalseconds = 4,
	revivetime = 5,
	seriesdays = 6,
	video = 7
}

public enum VideoDemoType
{
	None,
	Skin,
	Prop
}

/// <summary>
/// Tutorial steps, in the order NoviceSystem walks them.
/// </summary>
public enum NoviceType
{
	none,
	up,
	right,
	down,
	gohome,
	two,
	kill
}

public enum AIActionType
{
	inHome,
	moveForward,
	attackSign,
	attackAiSign,
	attackCapture,
	moveBack
}

public enum AIRandomAngleType
{
	none,
	moveAngle_Clockwise,
	moveAngle_AntiClockwise
}

public enum LayerType
{
	Player,
	Prop,
	Wall
}

/// <summary>
/// Saved with ES2. The order is that of the TextConfig language columns.
/// </summary>
public enum Languege
{
	None,
	Chinese,
	English,
	ChineseTraditional,
	Portugues,
	Deutsch,
	Svenska,
	Pyccknn,
	Korean,
	French,
	Japanese,
	Vietnamese,
	Thai
}

/// <summary>
/// Control scheme, saved with ES2.
/// </summary>
public enum HandleModel
{
	None,
	LeftHand,
	RightHand,
	Swipe
}

public enum PriceType
{
	None,
	Coin,
	PayFor
}

public enum SkinType
{
	None,
	HeadSkin,
	AreaSkin,
	PathSkin
}

/// <summary>
/// Ascending rarity: HeadSkin.CompareTo subtracts two qualities to sort.
/// </summary>
public enum SkinQuality
{
	None,
	General,
	High,
	Rare,
	Epic
}

public enum AwardType
{
	None,
	Coin,
	HeadSkin
}

/// <summary>
/// State of one sign-in day's reward.
/// </summary>
public enum RecieveStatu
{
	None,
	DontFinish,
	Finished,
	Recieved
}

/// <summary>
/// Shop tabs.
/// </summary>
public enum ToggleEnum
{
	HeadToggle,
	AreaToggle,
	PathToggle
}

public enum AdChannel
{
	upltv,
	mopub
}

public enum HwAnalyticEventType
{
	basic
}

/// <summary>
/// The six neighbours of a hex cell (WillCaptureSystem.getNearPosition).
/// </summary>
public enum Direction
{
	up,
	rightUp,
	rightDown,
	down,
	leftUp,
	leftDown
}
