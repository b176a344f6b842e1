/// <summary>
/// Declares serializable row types whose public string fields each hold one column of a
/// configuration table, and SnakeGameData, a ScriptableObject that keeps one array of rows per
/// table so Unity stores every table in a single asset. Nothing here parses or validates anything:
/// numbers, ids, flags and cross-table references are all text. Each reader converts them and
/// handles empty, malformed or duplicate values itself. Unity serializes fields of custom classes
/// only when they are marked [Serializable], which is why each row class carries the attribute.
/// LogicData is a MonoBehaviour with no members.
/// </summary>
[System.Serializable]
public class LogicData : UnityEngine.MonoBehaviour
{
};
/// <summary>
/// Single-column row whose value is a string, so there is no numeric default; a reader must parse
/// it and decide what an empty or non-numeric value means.
/// </summary>
[System.Serializable]
public class MinRotaRadiusConfigure
{
	public string MinRadius;
};
[System.Serializable]
public class OutSizeConfigure
{
	public string OutSize;
};
[System.Serializable]
public class MapInfoConfigure
{
	/// <summary>
	/// id is text, so matching rows compares strings; "01" and "1" are different ids unless the
	/// reader parses both first.
	/// </summary>
	public string id;
	public string bg_length;
	public string bg_width;
	public string length;
	public string ai;
};
/// <summary>
/// Dis_Other_Min and Dis_Other_Max are separate strings, and nothing here keeps the minimum at or
/// below the maximum; code that picks a value between them has to handle a reversed pair.
/// </summary>
[System.Serializable]
public class CreatPlayerConfigure
{
	public string Dis_Edge;
	public string Dis_Other_Min;
	public string Dis_Other_Max;
	public string PlayerCount;
};
[System.Serializable]
public class CreatPropConfigure
{
	public string newPropTimer;
	public string speed;
	public string changeDirTimer;
	public string length;
};
[System.Serializable]
public class PlayerPropertyConfigure
{
	/// <summary>
	/// level is a string, and nothing in this type or its array stops two rows from sharing a
	/// level; a reader that looks rows up by level decides how to treat repeats.
	/// </summary>
	public string level;
	public string moveSpeed;
	public string headSize;
	public string pathWidth;
};
/// <summary>
/// The SpeedUp, Shield, Biger and SpeedDown rows each carry level and holdTime beside their own
/// effect columns. The four arrays in SnakeGameData are independent, so a level present in one
/// table may be absent from another.
/// </summary>
[System.Serializable]
public class SpeedUpPropConfigure
{
	public string level;
	public string speed;
	public string holdTime;
};
[System.Serializable]
public class ShieldPropConfigure
{
	public string level;
	public string invincibleTime;
	public string holdTime;
};
[System.Serializable]
public class BigerPropConfigure
{
	public string level;
	public string headScale;
	public string pathScale;
	public string holdTime;
};
[System.Serializable]
public class SpeedDownPropConfigure
{
	public string level;
	public string radius;
	public string speedDown;
	public string holdTime;
};
[System.Serializable]
public class CameraConfigure
{
	public string minValue;
	public string maxValue;
	public string A;
	public string deathValue;
};
[System.Serializable]
public class CameraTimeOfDeathConfigure
{
	public string TimeOfDeath;
};
[System.Serializable]
public class ChaosBattleModelConfigure
{
	public string playerCount;
	public string invincibleTime;
	/// <summary>
	/// mapConfig is text, so a link from a mode row to another table is not checked here; a value
	/// with no matching row only surfaces in the code that resolves it.
	/// </summary>
	public string mapConfig;
};
[System.Serializable]
public class TeamBattleModelConfigure
{
	public string time;
	public string reliveValue;
	public string sizePercent;
	public string mapConfig;
};
[System.Serializable]
public class LimitTimeModelConfigure
{
	public string playerCount;
	public string mapConfig;
};
[System.Serializable]
public class EscapeModelConfigure
{
	public string playerCount;
	public string spaceTime;
	public string holdTime;
	public string mapConfig;
};
[System.Serializable]
public class KillCountAwardConfigure
{
	public string value;
};
[System.Serializable]
public class AreaCountAwardConfigure
{
	public string value;
};
[System.Serializable]
public class VictoryOrDefeatAwaradConfigure
{
	public string victoryAward;
	public string defeatAward;
};
[System.Serializable]
public class LeadboardAwardConfigure
{
	/// <summary>
	/// rank is a string, so sorting rows by it as text puts "10" before "2"; parse it to a number
	/// before ordering or range checks.
	/// </summary>
	public string rank;
	public string value;
};
[System.Serializable]
public class AiPropertyConfigure
{
	public string level;
	public string a_radius;
	public string b_radius;
	public string c_radius;
	public string d_radius;
	public string x;
	public string y;
	public string z;
	public string o;
	public string n;
	public string l;
	public string a_time;
	public string b_time;
	public string c_time;
	public string d_time;
	public string moveAngle;
	public string greenAngle;
	public string blueAngleA;
	public string blueAngleB;
	public string redAngle;
};
[System.Serializable]
public class MissionOrder
{
	public string Order;
};
/// <summary>
/// Mission_1 to Mission_12 share the mission, RewardType and Reward columns and differ only in
/// their condition columns. They declare no common base type or interface, so generic handling must
/// switch on the concrete class.
/// </summary>
[System.Serializable]
public class Mission_1_Configure
{
	public string mission;
	public string killCount;
	public string RewardType;
	public string Reward;
};
[System.Serializable]
public class Mission_2_Configure
{
	public string mission;
	public string sizePercent;
	public string RewardType;
	public string Reward;
};
[System.Serializable]
public class Mission_3_Configure
{
	public string mission;
	public string sizePercent;
	public string killCount;
	public string RewardType;
	public string Reward;
};
[System.Serializable]
public class Mission_4_Configure
{
	public string mission;
	public string rank;
	public string RewardType;
	public string Reward;
};
[System.Serializable]
public class Mission_5_Configure
{
	public string mission;
	public string getPropCount;
	public string propType;
	public string RewardType;
	public string Reward;
};
[System.Serializable]
public class Mission_6_Configure
{
	public string mission;
	public string gameCount;
	public string gameModel;
	public string RewardType;
	public string Reward;
};
[System.Serializable]
public class Mission_7_Configure
{
	public string mission;
	public string aliveTime;
	public string RewardType;
	public string Reward;
};
[System.Serializable]
public class Mission_8_Configure
{
	public string mission;
	public string getCoin;
	public string RewardType;
	public string Reward;
};
[System.Serializable]
public class Mission_9_Configure
{
	public string mission;
	public string eggCount;
	public string RewardType;
	public string Reward;
};
[System.Serializable]
public class Mission_10_Configure
{
	public string mission;
	public string games;
	public string RewardType;
	public string Reward;
};
[System.Serializable]
public class Mission_11_Configure
{
	public string mission;
	public string login;
	public string RewardType;
	public string Reward;
};
[System.Serializable]
public class Mission_12_Configure
{
	public string mission;
	public string getCount;
	public string Skintype;
	public string SkinRarity;
	public string RewardType;
	public string Reward;
};
/// <summary>
/// Each language is a fixed field rather than a keyed map, so supporting another language means
/// adding a field, and rows already stored in an asset carry no saved text for it until the data is
/// rebuilt.
/// </summary>
[System.Serializable]
public class TextConfig
{
	public string ID;
	public string Chinese;
	public string English;
	public string ChineseTraditional;
	public string Portugues;
	public string Deutsch;
	public string Svenska;
	public string Pyccknn;
	public string Korean;
	public string French;
	public string Japanese;
	public string Vietnamese;
	public string Thai;
};
[System.Serializable]
public class SignAwardConfig
{
	/// <summary>
	/// Day is text, so ordering by it as a string would place "10" ahead of "9"; parse it before
	/// sorting rows.
	/// </summary>
	public string Day;
	public string AwardType;
	public string AwardNum;
};
[System.Serializable]
public class EggAwardConfigure
{
	public string EggID;
	public string AwardType;
	public string AwardID;
	public string AwardValue;
};
[System.Serializable]
public class EggAwardCostConfigure
{
	public string GetType;
	public string GetValue;
};
/// <summary>
/// The head, area, path and path-color skin rows share the same columns apart from the name of
/// their id field, yet they are unrelated types, so a change to the shared layout has to be
/// repeated in each.
/// </summary>
[System.Serializable]
public class HeadSkinConfigure
{
	public string headID;
	public string describe;
	public string priceType;
	public string priceValue;
	/// <summary>
	/// given is stored as text rather than bool, so the reader decides which strings count as true.
	/// </summary>
	public string given;
	public string rarity;
};
[System.Serializable]
public class AreaSkinConfigure
{
	public string areaID;
	public string describe;
	public string priceType;
	public string priceValue;
	public string given;
	public string rarity;
};
[System.Serializable]
public class PathSkinConfigure
{
	public string pathID;
	public string describe;
	public string priceType;
	public string priceValue;
	public string given;
	public string rarity;
};
[System.Serializable]
public class PathColorConfigure
{
	public string pathColorID;
	public string describe;
	public string priceType;
	public string priceValue;
	public string given;
	public string rarity;
};
/// <summary>
/// The four AwardPer columns are independent strings, so nothing makes them sum to a fixed total;
/// code that draws an award from them must cope with any sum, including zero. minScore and maxScore
/// are likewise not checked against each other.
/// </summary>
[System.Serializable]
public class EggAwardPercentConfigure
{
	public string level;
	public string minScore;
	public string maxScore;
	public string generalAwardPer;
	public string highAwardPer;
	public string rareAwardPer;
	public string epicAwardPer;
};
[System.Serializable]
public class EggScoreConfigure
{
	public string generalSocre;
	public string highScore;
	public string rareScore;
	public string epicScore;
};
[System.Serializable]
public class GiftpackageConfigure
{
	public string minCoin;
	public string maxCoin;
};
[System.Serializable]
public class CountryConfigure
{
	/// <summary>
	/// RangeName plus RangeName1 to RangeName13 make fourteen fixed columns with no array, so a
	/// reader that chooses a column by index maps 0 to RangeName and n from 1 to 13 to RangeNamen;
	/// index 14 has no column.
	/// </summary>
	public string RangeName;
	public string RangeName1;
	public string RangeName2;
	public string RangeName3;
	public string RangeName4;
	public string RangeName5;
	public string RangeName6;
	public string RangeName7;
	public string RangeName8;
	public string RangeName9;
	public string RangeName10;
	public string RangeName11;
	public string RangeName12;
	public string RangeName13;
};
/// <summary>
/// Same fourteen-column layout as CountryConfigure, but a separate type, so any index-to-field
/// mapping has to be kept in step for both.
/// </summary>
[System.Serializable]
public class NameConfigure
{
	public string RangeName;
	public string RangeName1;
	public string RangeName2;
	public string RangeName3;
	public string RangeName4;
	public string RangeName5;
	public string RangeName6;
	public string RangeName7;
	public string RangeName8;
	public string RangeName9;
	public string RangeName10;
	public string RangeName11;
	public string RangeName12;
	public string RangeName13;
};
[System.Serializable]
public class GameOverGetCoinConfigure
{
	public string A;
	public string B;
	public string minCoin;
};
[System.Serializable]
public class SizeToReviveConfigure
{
	public string sizeToRevive;
};
[System.Serializable]
public class ShopConfigure
{
	public string index;
	public string type;
	public string count;
	public string HowMuch;
};
[System.Serializable]
public class GiftConfigure
{
	public string id;
	/// <summary>
	/// gift is a List&lt;string&gt;, so one row can carry any number of entries, unlike the
	/// single-value columns elsewhere; an empty list is still a valid row.
	/// </summary>
	public System.Collections.Generic.List<string> gift;
};
[System.Serializable]
public class GasConfigure
{
	public string index;
	public string staticTime;
	public string moveTime;
	public string scale_min;
	public string scale_max;
};
[System.Serializable]
public class GasCountConfigure
{
	public string index;
	/// <summary>
	/// gasCountList has a variable length per index, and nothing ties that length to the number of
	/// GasConfigure rows.
	/// </summary>
	public System.Collections.Generic.List<string> gasCountList;
};
[System.Serializable]
public class InvincibleTimeConfigure
{
	public string time;
};
[System.Serializable]
public class InvincibleEffectConfigure
{
	public string interval;
};
[System.Serializable]
public class SkinDemoConfigure
{
	public string id;
	public string headid;
	public string landid;
	public string effectid;
	public string videoid;
	public string pathid;
};
[System.Serializable]
public class AISwitchConfigure
{
	public string currank;
	public string upsize;
	public string upkillnum;
	public string downsize;
};
[System.Serializable]
public class SkinDemoTimeConfigure
{
	public string demotime;
};
[System.Serializable]
public class LianShaConfigure
{
	public string time;
};
[System.Serializable]
public class PushTextConfigure
{
	public string pushtext1;
	public string pushtext2;
	public string pushtext3;
};
[System.Serializable]
public class TaskInfoConfigure
{
	public string id;
	public string type;
	public string target;
};
[System.Serializable]
public class SkinSuitConfigure
{
	public string id;
	public string head;
	public string land;
	public string pathcolor;
	public string effectid;
	/// <summary>
	/// isdynamic is a string, not a bool. bool.Parse accepts only "True" or "False", ignoring case,
	/// so a value such as "1" would throw FormatException if parsed that way.
	/// </summary>
	public string isdynamic;
};
[System.Serializable]
public class DefaultSuitConfigure
{
	public string id;
	public string head;
	public string land;
	public string pathcolor;
};
[System.Serializable]
public class TaskSuitConfigure
{
	public string id;
	/// <summary>
	/// dynamicid and suitid are plain strings; nothing here checks that they match an id in another
	/// table.
	/// </summary>
	public string dynamicid;
	public string suitid;
};
[System.Serializable]
public class VideoSuitConfigure
{
	public string id;
	public string suitid;
};
/// <summary>
/// Unity matches saved data to these fields by name, so renaming a field here, or a field of a row
/// class, drops the stored rows in existing assets unless the old name is kept with
/// FormerlySerializedAs.
/// </summary>
public class SnakeGameData : UnityEngine.ScriptableObject 
{
	/// <summary>
	/// Any of these arrays may be empty, and reading element 0 of an empty array throws
	/// IndexOutOfRangeException, so a reader that expects a one-row table should check Length
	/// first.
	/// </summary>
	public MinRotaRadiusConfigure[] _MinRotaRadiusConfigure;
	public OutSizeConfigure[] _OutSizeConfigure;
	public MapInfoConfigure[] _MapInfoConfigure;
	public CreatPlayerConfigure[] _CreatPlayerConfigure;
	public CreatPropConfigure[] _CreatPropConfigure;
	public PlayerPropertyConfigure[] _PlayerPropertyConfigure;
	public SpeedUpPropConfigure[] _SpeedUpPropConfigure;
	public ShieldPropConfigure[] _ShieldPropConfigure;
	public BigerPropConfigure[] _BigerPropConfigure;
	public SpeedDownPropConfigure[] _SpeedDownPropConfigure;
	public CameraConfigure[] _CameraConfigure;
	public ChaosBattleModelConfigure[] _ChaosBattleModelConfigure;
	public TeamBattleModelConfigure[] _TeamBattleModelConfigure;
	public LimitTimeModelConfigure[] _LimitTimeModelConfigure;
	public EscapeModelConfigure[] _EscapeModelConfigure;
	public KillCountAwardConfigure[] _KillCountAwardConfigure;
	public AreaCountAwardConfigure[] _AreaCountAwardConfigure;
	public VictoryOrDefeatAwaradConfigure[] _VictoryOrDefeatAwaradConfigure;
	public LeadboardAwardConfigure[] _LeadboardAwardConfigure;
	public AiPropertyConfigure[] _AiPropertyConfigure;
	public AiCountConfigure[] _AiCountConfigure;
	public MissionOrder[] _MissionOrder;
	public Mission_1_Configure[] _Mission_1_Configure;
	public Mission_2_Configure[] _Mission_2_Configure;
	public Mission_3_Configure[] _Mission_3_Configure;
	public Mission_4_Configure[] _Mission_4_Configure;
	public Mission_5_Configure[] _Mission_5_Configure;
	public Mission_6_Configure[] _Mission_6_Configure;
	public Mission_7_Configure[] _Mission_7_Configure;
	public Mission_8_Configure[] _Mission_8_Configure;
	public Mission_9_Configure[] _Mission_9_Configure;
	public Mission_10_Configure[] _Mission_10_Configure;
	public Mission_11_Configure[] _Mission_11_Configure;
	public Mission_12_Configure[] _Mission_12_Configure;
	public TextConfig[] _TextConfig;
	public SignAwardConfig[] _SignAwardConfig;
	public EggAwardConfigure[] _EggAwardConfigure;
	public EggAwardCostConfigure[] _EggAwardCostConfigure;
	public HeadSkinConfigure[] _HeadSkinConfigure;
	public AreaSkinConfigure[] _AreaSkinConfigure;
	public PathSkinConfigure[] _PathSkinConfigure;
	public PathColorConfigure[] _PathColorConfigure;
	public EggAwardPercentConfigure[] _EggAwardPercentConfigure;
	public EggScoreConfigure[] _EggScoreConfigure;
	public GiftpackageConfigure[] _GiftpackageConfigure;
	public NameConfigure[] _NameConfigure;
	public CountryConfigure[] _CountryConfigure;
	public GameOverGetCoinConfigure[] _GameOverGetCoinConfigure;
	public SizeToReviveConfigure[] _SizeToReviveConfigure;
	public ShopConfigure[] _ShopConfigure;
	public GiftConfigure[] _GiftConfigure;
	public GasConfigure[] _GasConfigure;
	public GasCountConfigure[] _GasCountConfigure;
	public AIConfigure1[] _AIConfigure1;
	public CameraTimeOfDeathConfigure[] _CameraTimeOfDeathConfigure;
	public InvincibleEffectConfigure[] _InvincibleEffectConfigure;
	public InvincibleTimeConfigure[] _InvincibleTimeConfigure;
	public SkinDemoConfigure[] _SkinDemoConfigure;
	public AISwitchConfigure[] _AISwitchConfigure;
	public SkinDemoTimeConfigure[] _SkinDemoTimeConfigure;
	public LianShaConfigure[] _LianShaConfigure;
	public PushTextConfigure[] _PushTextConfigure;
	public TaskInfoConfigure[] _TaskInfoConfigure;
	public SkinSuitConfigure[] _SkinSuitConfigure;
	public DefaultSuitConfigure[] _DefaultSuitConfigure;
	public TaskSuitConfigure[] _TaskSuitConfigure;
	public VideoSuitConfigure[] _VideoSuitConfigure;
};
