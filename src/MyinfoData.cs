/*
 * Serves game tuning values and text from one data asset. The asset is loaded from Resources and
 * cached in a static field, so every caller shares the same in-memory instance. The static getters
 * come in three kinds: those that return the first entry of a single-row table, those that scan a
 * table for the first entry whose string key equals a formatted int or a given string, and those
 * that pick a row by a clamped or fallback index. A few also read persisted player state from
 * GlobalPersistanceData, such as the current language, egg score and unlocked items, and some make
 * random choices. AddMissionOrder changes an array on the cached asset, and later lookups see that
 * change.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 玩家信息数据
/// </summary>
public class MyinfoData : MonoBehaviour
{

	/// <summary>
	/// Cache for the loaded asset. It stays null until the first successful load through gameData.
	/// </summary>
	private static SnakeGameData _gameData;
	//获得游戏数据文件实例
	public static SnakeGameData gameData {
		get {
			// Resources.Load returns null when no "GameData" asset is found, and the as cast
			// yields null for any other type. A failed load therefore leaves the cache null, and
			// the next access tries again.
			if (_gameData == null) {
				_gameData = Resources.Load ("GameData") as SnakeGameData;
			}
			return _gameData;
		}
	}

   /// <summary>
   /// All the single-row getters follow this pattern: they return null when the asset failed to
   /// load, and entry 0 otherwise. An empty table throws IndexOutOfRangeException.
   /// </summary>
   public static MinRotaRadiusConfigure getMinRotaRadiusConfigure ()
	{
		return gameData != null ? gameData._MinRotaRadiusConfigure [0] : null;
	}

   public static OutSizeConfigure getOutSizeConfigure () {
		return gameData != null ? gameData._OutSizeConfigure [0] : null;
	}

   /// <summary>
   /// Keys are stored as "map" plus a number, so id 2 matches "map2". The result is null when no
   /// entry matches. Unlike the single-row getters, this method and the other scans read gameData
   /// without a null check.
   /// </summary>
   public static MapInfoConfigure getMapInfoConfigure (int id = 1)
	{
		MapInfoConfigure configure = null;
		for (int i = 0; i < gameData._MapInfoConfigure.Length; i++) {
			if (gameData._MapInfoConfigure [i].id == "map" + id) {
				configure = gameData._MapInfoConfigure [i];
				break;
			}
		}
		return configure;
	}

   /// <summary>
   /// Accepts either the full key or the bare number. "map3" matches directly, and "3" matches
   /// through the added "map" prefix.
   /// </summary>
   public static MapInfoConfigure getMapInfoConfigure (string id = "map1")
	{
		MapInfoConfigure configure = null;
		for (int i = 0; i < gameData._MapInfoConfigure.Length; i++) {
			if (gameData._MapInfoConfigure [i].id == id || gameData._MapInfoConfigure [i].id == "map" + id) {
				configure = gameData._MapInfoConfigure [i];
				break;
			}
		}
		return configure;
	}

	public static CreatPlayerConfigure getCreatPlayerConfigure () {
		return gameData != null ? gameData._CreatPlayerConfigure [0] : null;
	}

   public static CreatPropConfigure getCreatPropConfigure () {
		return gameData != null ? gameData._CreatPropConfigure [0] : null;
	}

	/// <summary>
	/// Levels are stored as strings, so the int is formatted before comparing; level 2 matches "2".
	/// The first match wins, and null means there is no row for that level. The four prop getters
	/// below use the same scan.
	/// </summary>
	public static PlayerPropertyConfigure getPlayerPropertyConfigure (int level = 1)
	{
		PlayerPropertyConfigure configure = null;
		for (int i = 0; i < gameData._PlayerPropertyConfigure.Length; i++) {
			if (gameData._PlayerPropertyConfigure [i].level == level.ToString ()) {
				configure = gameData._PlayerPropertyConfigure [i];
				break;
			}
		}
		return configure;
	}

	public static SpeedUpPropConfigure getSpeedUpPropConfigure (int level = 1)
	{
		SpeedUpPropConfigure configure = null;
		for (int i = 0; i < gameData._SpeedUpPropConfigure.Length; i++) {
			if (gameData._SpeedUpPropConfigure [i].level == level.ToString ()) {
				configure = gameData._SpeedUpPropConfigure [i];
				break;
			}
		}
		return configure;
	}

	public static ShieldPropConfigure getShieldPropConfigure (int level = 1)
	{
		ShieldPropConfigure configure = null;
		for (int i = 0; i < gameData._ShieldPropConfigure.Length; i++) {
			if (gameData._ShieldPropConfigure [i].level == level.ToString ()) {
				configure = gameData._ShieldPropConfigure [i];
				break;
			}
		}
		return configure;
	}

	public static BigerPropConfigure getBigerPropConfigure (int level = 1)
	{
		BigerPropConfigure configure = null;
		for (int i = 0; i < gameData._BigerPropConfigure.Length; i++) {
			if (gameData._BigerPropConfigure [i].level == level.ToString ()) {
				configure = gameData._BigerPropConfigure [i];
				break;
			}
		}
		return configure;
	}

	public static SpeedDownPropConfigure getSpeedDownPropConfigure (int level = 1)
	{
		SpeedDownPropConfigure configure = null;
		for (int i = 0; i < gameData._SpeedDownPropConfigure.Length; i++) {
			if (gameData._SpeedDownPropConfigure [i].level == level.ToString ()) {
				configure = gameData._SpeedDownPropConfigure [i];
				break;
			}
		}
		return configure;
	}

   public static CameraConfigure getCameraConfigure () {
		return gameData != null ? gameData._CameraConfigure [0] : null;
	}

   public static CameraTimeOfDeathConfigure getCameraTimeOfDeathConfigure () {
		return gameData != null ? gameData._CameraTimeOfDeathConfigure [0] : null;
	}

   public static ChaosBattleModelConfigure getChaosBattleModelConfigure () {
		return gameData != null ? gameData._ChaosBattleModelConfigure [0] : null;
	}

   public static TeamBattleModelConfigure getTeamBattleModelConfigure () {
		return gameData != null ? gameData._TeamBattleModelConfigure [0] : null;
	}

   public static LimitTimeModelConfigure getLimitTimeModelConfigure () {
		return gameData != null ? gameData._LimitTimeModelConfigure [0] : null;
	}

   public static EscapeModelConfigure getEscapeModelConfigure () {
		return gameData != null ? gameData._EscapeModelConfigure [0] : null;
	}

	public static KillCountAwardConfigure getKillCountAwardConfigure () {
		return gameData != null ? gameData._KillCountAwardConfigure [0] : null;
	}

	public static AreaCountAwardConfigure getAreaCountAwardConfigure () {
		return gameData != null ? gameData._AreaCountAwardConfigure [0] : null;
	}

	/// <summary>
	/// Award amounts stay strings here. The result is "0" when the asset failed to load, and
	/// otherwise the first row's victory or defeat value.
	/// </summary>
	public static string getVictoryOrDefeatAwaradConfigure (bool isVictory)
	{
		string award = "0";
		if (gameData != null) {
			if (isVictory) {
				award = gameData._VictoryOrDefeatAwaradConfigure [0].victoryAward;
			} else {
				award = gameData._VictoryOrDefeatAwaradConfigure [0].defeatAward;
			}
		}
		return award;
	}

	public static LeadboardAwardConfigure getLeadboardAwardConfigure (int rank)
	{
		// Ranks past the table length get the last row, so with 10 rows rank 15 returns row 9.
		// Ranks within range are matched by the rank string rather than by position, so a rank
		// with no matching row gives null.
		if (rank > gameData._LeadboardAwardConfigure.Length) {
			return gameData._LeadboardAwardConfigure [gameData._LeadboardAwardConfigure.Length - 1];
		}
		LeadboardAwardConfigure configure = null;
		for (int i = 0; i < gameData._LeadboardAwardConfigure.Length; i++) {
			if (gameData._LeadboardAwardConfigure [i].rank == rank.ToString ()) {
				configure = gameData._LeadboardAwardConfigure [i];
				break;
			}
		}
		return configure;
	}

	public static AiPropertyConfigure getAiPropertyConfigure (string level)
	{
		AiPropertyConfigure configure = null;
		for (int i = 0; i < gameData._AiPropertyConfigure.Length; i++) {
			// Takes either the stored key, such as "AI_2", or the bare "2", which gets the "AI_"
			// prefix added.
			if (gameData._AiPropertyConfigure [i].level == level || gameData._AiPropertyConfigure [i].level == "AI_" + level) {
				configure = gameData._AiPropertyConfigure [i];
				break;
			}
		}
		return configure;
	}

	public static AiPropertyConfigure getAiPropertyConfigure (int level = 1)
	{
		AiPropertyConfigure configure = null;
		for (int i = 0; i < gameData._AiPropertyConfigure.Length; i++) {
			// The int overload only tries the prefixed form, so level 4 matches "AI_4".
			if (gameData._AiPropertyConfigure [i].level == "AI_" + level) {
				configure = gameData._AiPropertyConfigure [i];
				break;
			}
		}
		return configure;
	}

	public static AiCountConfigure getAiCountConfigure (string cfLevel)
	{
		AiCountConfigure configure = null;
		for (int i = 0; i < gameData._AiCountConfigure.Length; i++) {
			// Uses the same two-form match with the "config" prefix, so "config1" and "1" find the
			// same row.
			if (gameData._AiCountConfigure [i].config == cfLevel || gameData._AiCountConfigure [i].config == "config" + cfLevel) {
				configure = gameData._AiCountConfigure [i];
				break;
			}
		}
		return configure;
	}

	public static AiCountConfigure GetAiRankConfigure (int rank)
	{
		// Here rank is a position, not a key as in getAiCountConfigure. It is clamped to the table
		// bounds, so with 6 rows rank -2 gives row 0 and rank 9 gives row 5.
		if (rank < 0) {
			rank = 0;
		}
		if (rank > gameData._AiCountConfigure.Length - 1) {
			rank = gameData._AiCountConfigure.Length - 1;
		}
		return gameData._AiCountConfigure [rank];
	}

	public static AiCountConfigure getAiCountConfigure (int cfLevel)
	{
		AiCountConfigure configure = null;
		for (int i = 0; i < gameData._AiCountConfigure.Length; i++) {
			if (gameData._AiCountConfigure [i].config == "config" + cfLevel) {
				configure = gameData._AiCountConfigure [i];
				break;
			}
		}
		return configure;
	}

	public static AIConfigure1 getAIConfigure1 (string level)
	{
		AIConfigure1 configure = null;
		// There is no break, so when several rows share the level, the last one is returned.
		for (int i = 0; i < gameData._AIConfigure1.Length; i++) {
			if (gameData._AIConfigure1 [i].level == level) {
				configure = gameData._AIConfigure1 [i];
			}
		}
		return configure;
	}

	public static MissionOrder getMissionOrder (int order)
	{
		// Orders at or past the table length fall back to row 0. For example, with 3 rows order 5
		// returns row 0.
		MissionOrder configure = gameData._MissionOrder [0];
		if (order < gameData._MissionOrder.Length) {
			configure = gameData._MissionOrder [order];
		}
		return configure;
	}

	public static void AddMissionOrder (string order)
	{
		MissionOrder missionOrder = new MissionOrder ();
		missionOrder.Order = order;
		MissionOrder[] orders = new MissionOrder[gameData._MissionOrder.Length + 1];
		System.Array.Copy (gameData._MissionOrder, orders, gameData._MissionOrder.Length);
		orders [gameData._MissionOrder.Length] = missionOrder;
		gameData._MissionOrder = orders;
	}

	public static Mission_1_Configure getMission_1_Configure (int i)
	{
		// All twelve mission getters share the fallback of getMissionOrder: an index at or past
		// the table length returns row 0.
		Mission_1_Configure configure = gameData._Mission_1_Configure [0];
		if (i < gameData._Mission_1_Configure.Length) {
			configure = gameData._Mission_1_Configure [i];
		}
		return configure;
	}

	public static Mission_2_Configure getMission_2_Configure (int i)
	{
		Mission_2_Configure configure = gameData._Mission_2_Configure [0];
		if (i < gameData._Mission_2_Configure.Length) {
			configure = gameData._Mission_2_Configure [i];
		}
		return configure;
	}

	public static Mission_3_Configure getMission_3_Configure (int i)
	{
		Mission_3_Configure configure = gameData._Mission_3_Configure [0];
		if (i < gameData._Mission_3_Configure.Length) {
			configure = gameData._Mission_3_Configure [i];
		}
		return configure;
	}

	public static Mission_4_Configure getMission_4_Configure (int i)
	{
		Mission_4_Configure configure = gameData._Mission_4_Configure [0];
		if (i < gameData._Mission_4_Configure.Length) {
			configure = gameData._Mission_4_Configure [i];
		}
		return configure;
	}

	public static Mission_5_Configure getMission_5_Configure (int i)
	{
		Mission_5_Configure configure = gameData._Mission_5_Configure [0];
		if (i < gameData._Mission_5_Configure.Length) {
			configure = gameData._Mission_5_Configure [i];
		}
		return configure;
	}

	public static Mission_6_Configure getMission_6_Configure (int i)
	{
		Mission_6_Configure configure = gameData._Mission_6_Configure [0];
		if (i < gameData._Mission_6_Configure.Length) {
			configure = gameData._Mission_6_Configure [i];
		}
		return configure;
	}

	public static Mission_7_Configure getMission_7_Configure (int i)
	{
		Mission_7_Configure configure = gameData._Mission_7_Configure [0];
		if (i < gameData._Mission_7_Configure.Length) {
			configure = gameData._Mission_7_Configure [i];
		}
		return configure;
	}

	public static Mission_8_Configure getMission_8_Configure (int i)
	{
		Mission_8_Configure configure = gameData._Mission_8_Configure [0];
		if (i < gameData._Mission_8_Configure.Length) {
			configure = gameData._Mission_8_Configure [i];
		}
		return configure;
	}

	public static Mission_9_Configure getMission_9_Configure (int i)
	{
		Mission_9_Configure configure = gameData._Mission_9_Configure [0];
		if (i < gameData._Mission_9_Configure.Length) {
			configure = gameData._Mission_9_Configure [i];
		}
		return configure;
	}

	public static Mission_10_Configure getMission_10_Configure (int i)
	{
		Mission_10_Configure configure = gameData._Mission_10_Configure [0];
		if (i < gameData._Mission_10_Configure.Length) {
			configure = gameData._Mission_10_Configure [i];
		}
		return configure;
	}

	public static Mission_11_Configure getMission_11_Configure (int i)
	{
		Mission_11_Configure configure = gameData._Mission_11_Configure [0];
		if (i < gameData._Mission_11_Configure.Length) {
			configure = gameData._Mission_11_Configure [i];
		}
		return configure;
	}

	public static Mission_12_Configure getMission_12_Configure (int i)
	{
		Mission_12_Configure configure = gameData._Mission_12_Configure [0];
		if (i < gameData._Mission_12_Configure.Length) {
			configure = gameData._Mission_12_Configure [i];
		}
		return configure;
	}

	public static TextConfig getTextConfigure (int id)
	{
		TextConfig configure = null;
		for (int i = 0; i < gameData._TextConfig.Length; i++) {
			// The int id is compared in its decimal string form against ID, so 7 matches "7". The
			// string overload below compares the id as given.
			if (id.ToString () == gameData._TextConfig [i].ID) {
				configure = gameData._TextConfig [i];
				break;
			}
		}
		return configure;
	}

	public static TextConfig getTextConfigure (string id)
	{
		TextConfig configure = null;
		for (int i = 0; i < gameData._TextConfig.Length; i++) {
			if (id == gameData._TextConfig [i].ID) {
				configure = gameData._TextConfig [i];
				break;
			}
		}
		return configure;
	}

	public static string getText (int id, Languege language)
	{
		// Stays empty when no text row has the id, or when the language is None or has no case.
		// Otherwise it takes the column for that language.
		string text = string.Empty;
		TextConfig configure = getTextConfigure (id);
		if (configure != null) {
			switch (language) {
			case Languege.None:                 
				break;
			case Languege.Chinese:                 
				text = configure.Chinese;
				break;
			case Languege.English:                 
				text = configure.English;
				break;
			case Languege.ChineseTraditional:                 
				text = configure.ChineseTraditional;
				break;
			case Languege.Portugues:                 
				text = configure.Portugues;
				break;
			case Languege.Deutsch:                 
				text = configure.Deutsch;
				break;
			case Languege.Svenska:                 
				text = configure.Svenska;
				break;
			case Languege.Pyccknn:                 
				text = configure.Pyccknn;
				break;
			case Languege.Korean:                 
				text = configure.Korean;
				break;
			case Languege.French:                 
				text = configure.French;
				break;
			case Languege.Japanese:                 
				text = configure.Japanese;
				break;
			case Languege.Vietnamese:                 
				text = configure.Vietnamese;
				break;
			case Languege.Thai:                 
				text = configure.Thai;
				break;
			default:                 
				break;
			}
		} 
		return text;
	}

	public static SignAwardConfig getSignAwardConfigure (int day)
	{
		SignAwardConfig configure = null;
		for (int i = 0; i < gameData._SignAwardConfig.Length; i++) {
			// Matches the day as a string against Day. Days with no row give null.
			if (day.ToString () == gameData._SignAwardConfig [i].Day) {
				configure = gameData._SignAwardConfig [i];
				break;
			}
		}
		return configure;
	}

	public static EggAwardConfigure getEggAwardConfigure (string id)
	{
		EggAwardConfigure configure = null;
		for (int i = 0; i < gameData._EggAwardConfigure.Length; i++) {
			if (id == gameData._EggAwardConfigure [i].EggID) {
				configure = gameData._EggAwardConfigure [i];
				break;
			}
		}
		return configure;
	}

	public static EggAwardCostConfigure getEggAwardCostConfigure (string type = "金币")
	{
		EggAwardCostConfigure configure = null;
		for (int i = 0; i < gameData._EggAwardCostConfigure.Length; i++) {
			// GetType here is a string field of the row, compared with type. When no argument is
			// given, the default type picks that cost row.
			if (type == gameData._EggAwardCostConfigure [i].GetType) {
				configure = gameData._EggAwardCostConfigure [i];
				break;
			}
		}
		return configure;
	}

	public static EggAwardPercentConfigure getEggAwardPercentConfigure ()
	{
		EggAwardPercentConfigure configure = null;
		for (int i = 0; i < gameData._EggAwardPercentConfigure.Length; i++) {
			// Picks the first row whose range holds the current egg score, with both bounds
			// inclusive: a score of 200 matches a 100 to 200 row. The bounds are parsed on each
			// pass, and a non-numeric bound throws FormatException. The result is null when no
			// range holds the score.
			if (GlobalPersistanceData.Instance.EggScore.Value >= int.Parse (gameData._EggAwardPercentConfigure [i].minScore) && GlobalPersistanceData.Instance.EggScore.Value <= int.Parse (gameData._EggAwardPercentConfigure [i].maxScore)) {
				configure = gameData._EggAwardPercentConfigure [i];
				break;
			}
		}
		return configure;
	}

	public static EggScoreConfigure getEggScoreConfigure () {
		return gameData != null ? gameData._EggScoreConfigure [0] : null;
	}

	public static int getEggLevelScore (SkinQuality skinQuality)
	{
		// Maps skin quality to its score column in the single-row egg score table. None and any
		// other value give 0. Each case parses with int.Parse, so a non-numeric cell throws.
		int score = 0;
		switch (skinQuality) {
		case SkinQuality.None:
			                
			break;
		case SkinQuality.General:
			score = int.Parse (getEggScoreConfigure ().generalSocre);                
			break;
		case SkinQuality.High:
			score = int.Parse (getEggScoreConfigure ().highScore);                
			break;
		case SkinQuality.Rare:
			score = int.Parse (getEggScoreConfigure ().rareScore);                
			break;
		case SkinQuality.Epic:
			score = int.Parse (getEggScoreConfigure ().epicScore);                
			break;
		default:
			score = 0;                
			break;
		}
		return score;
	}

	/// <summary>
	/// Head, area and path skins each have a string and an int overload. The int overload formats
	/// the id as a string, so 12 and "12" find the same row.
	/// </summary>
	public static HeadSkinConfigure getHeadSkinConfigure (string id)
	{
		HeadSkinConfigure configure = null;
		for (int i = 0; i < gameData._HeadSkinConfigure.Length; i++) {
			if (gameData._HeadSkinConfigure [i].headID == id) {
				configure = gameData._HeadSkinConfigure [i];
				break;
			}
		}
		return configure;
	}

	public static HeadSkinConfigure getHeadSkinConfigure (int id)
	{
		HeadSkinConfigure configure = null;
		for (int i = 0; i < gameData._HeadSkinConfigure.Length; i++) {
			if (gameData._HeadSkinConfigure [i].headID == id.ToString ()) {
				configure = gameData._HeadSkinConfigure [i];
				break;
			}
		}
		return configure;
	}

	public static AreaSkinConfigure getAreaSkinConfigure (string id)
	{
		AreaSkinConfigure configure = null;
		for (int i = 0; i < gameData._AreaSkinConfigure.Length; i++) {
			if (gameData._AreaSkinConfigure [i].areaID == id) {
				configure = gameData._AreaSkinConfigure [i];
				break;
			}
		}
		return configure;
	}

	public static AreaSkinConfigure getAreaSkinConfigure (int id)
	{
		AreaSkinConfigure configure = null;
		for (int i = 0; i < gameData._AreaSkinConfigure.Length; i++) {
			if (gameData._AreaSkinConfigure [i].areaID == id.ToString ()) {
				configure = gameData._AreaSkinConfigure [i];
				break;
			}
		}
		return configure;
	}

	public static PathSkinConfigure getPathSkinConfigure (string id)
	{
		PathSkinConfigure configure = null;
		for (int i = 0; i < gameData._PathSkinConfigure.Length; i++) {
			if (gameData._PathSkinConfigure [i].pathID == id) {
				configure = gameData._PathSkinConfigure [i];
				break;
			}
		}
		return configure;
	}

	public static PathSkinConfigure getPathSkinConfigure (int id)
	{
		PathSkinConfigure configure = null;
		for (int i = 0; i < gameData._PathSkinConfigure.Length; i++) {
			if (gameData._PathSkinConfigure [i].pathID == id.ToString ()) {
				configure = gameData._PathSkinConfigure [i];
				break;
			}
		}
		return configure;
	}

	public static GiftpackageConfigure getGiftpackageConfigure () {
		return gameData != null ? gameData._GiftpackageConfigure [0] : null;
	}

	/// <summary>
	/// Unity's int Random.Range excludes the upper bound, so one is added to it. For example, min 10
	/// and max 20 yields 10 to 20.
	/// </summary>
	public static int getGiftCoinCount ()
	{
		return Random.Range (int.Parse (getGiftpackageConfigure ().minCoin), int.Parse (getGiftpackageConfigure ().maxCoin) + 1);
	}

	/// <summary>
	/// Names already handed out by getNameConfigure. The list only grows, so no name is returned
	/// twice while the process runs.
	/// </summary>
	public static List<string> nameList = new List<string> ();
	public static int ID = 101;
	public static int GameCount_SkipMission = 5;

	public static UserInfo getNameConfigure()
	{
		// Reads the name column for the current language: RangeName1 for Chinese, RangeName2 for
		// traditional Chinese and RangeName otherwise. The country index comes from the same row
		// of _CountryConfigure, so the two tables are read row by row in step.
		switch (GlobalPersistanceData.Instance.CurrentLanguage.Value) {
		case Languege.Chinese:
			while (true) {
				// Unity's int Random.Range excludes its upper bound, so rows 1 to Length - 2 are
				// drawn and the first and last rows are never picked. Drawing repeats until a name
				// not yet in nameList comes up.
				int index = Random.Range (1, gameData._NameConfigure.Length - 1);
				if (!nameList.Contains (gameData._NameConfigure [index].RangeName1)) {
					nameList.Add (gameData._NameConfigure [index].RangeName1);
					string userName = gameData != null ? gameData._NameConfigure [index].RangeName1 : string.Empty;
					// The country is parsed from the matching language column, and a non-numeric
					// cell throws FormatException.
					int coutryIndex = gameData != null ? int.Parse (gameData._CountryConfigure [index].RangeName1) : 0;
					return new UserInfo (userName, coutryIndex);
				}
			}
		case Languege.ChineseTraditional:
			while (true) {
				int index = Random.Range (1, gameData._NameConfigure.Length - 1);
				if (!nameList.Contains (gameData._NameConfigure [index].RangeName2)) {
					nameList.Add (gameData._NameConfigure [index].RangeName2);
					string userName = gameData != null ? gameData._NameConfigure [index].RangeName2 : string.Empty;
					int coutryIndex = gameData != null ? int.Parse (gameData._CountryConfigure [index].RangeName2) : 0;
					return new UserInfo (userName, coutryIndex);
				}
			}
		default:
			while (true) {
				int index = Random.Range (1, gameData._NameConfigure.Length - 1);
				if (!nameList.Contains (gameData._NameConfigure [index].RangeName)) {
					nameList.Add (gameData._NameConfigure [index].RangeName);
					string userName = gameData != null ? gameData._NameConfigure [index].RangeName : string.Empty;
					int coutryIndex = gameData != null ? int.Parse (gameData._CountryConfigure [index].RangeName) : 0;
					return new UserInfo (userName, coutryIndex);
				}
			}
		}

	}

	public static GameOverGetCoinConfigure getGameOverGetCoinConfigure () {
		return gameData != null ? gameData._GameOverGetCoinConfigure [0] : null;
	}

	public static SizeToReviveConfigure getSizeToReviveConfiguree () {
		return gameData != null ? gameData._SizeToReviveConfigure [0] : null;
	}

	public static ShopConfigure getShopConfigure (string index)
	{
		// Returns the first row whose index equals the argument, or null. The gift, gas and gas
		// count lookups below work the same way on their own keys.
		foreach (ShopConfigure configure in gameData._ShopConfigure) {
			if (configure.index == index) {
				return configure;
			}
		}
		return null;
	}

	public static GiftConfigure getGiftConfigure (string id)
	{
		foreach (GiftConfigure configure in gameData._GiftConfigure) {
			if (configure.id == id) {
				return configure;
			}
		}
		return null;
	}

	public static GasConfigure getGasConfigure (string index)
	{
		foreach (GasConfigure configure in gameData._GasConfigure) {
			if (configure.index == index) {
				return configure;
			}
		}
		return null;
	}

	public static GasCountConfigure getGasCountConfigure (string index = "1")
	{
		foreach (GasCountConfigure configure in gameData._GasCountConfigure) {
			if (configure.index == index) {
				return configure;
			}
		}
		return null;
	}

	public static int GetInvincibleTime ()
	{
		// Parses the single row's value, and a non-numeric value throws FormatException.
		return int.Parse (gameData._InvincibleTimeConfigure [0].time);
	}

	public static int GetInvincibleEffect ()
	{
		return int.Parse (gameData._InvincibleEffectConfigure [0].interval);
	}

	//5分钟皮肤体验
	public static int GetSkinDemoRandom ()
	{
		// Returns an index into _VideoSuitConfigure, not a skin id. The first pass starts at a
		// random row from 52 to 56 and checks five rows in turn, so a draw of 3 checks rows 55 to
		// 59.
		int lockedSkinNumber = Random.Range (0, 5);
		int skinIndex = 52 + lockedSkinNumber;
		for (int i = 0; i < 5; i++) {
			int skinID = int.Parse (gameData._VideoSuitConfigure [skinIndex].id);
			if (!GlobalPersistanceData.Instance.UnlockTaskList.Contains (skinID)) {
				return skinIndex;
			}

			skinIndex++;
			// Walking past the end of the table wraps back to row 52, so the first pass only looks
			// at rows from 52 on.
			if (skinIndex >= gameData._VideoSuitConfigure.Length) {
				skinIndex = 52;
			}
		}

		//如果5分钟结束后,还有未解锁的皮肤，优先解锁
		int totalSkinNumber = gameData._VideoSuitConfigure.Length;
		// The second pass covers the whole table. It starts at a random row and steps with modulo,
		// so each row is visited once; with 10 rows and a start of 8, it checks 8, 9, 0, 1 and
		// onward to 7.
		int randomStartIndex = Random.Range (0, totalSkinNumber);
		for (int i = 0; i < totalSkinNumber; i++) {
			int skinID = int.Parse (gameData._VideoSuitConfigure [randomStartIndex].id);
			if (!GlobalPersistanceData.Instance.UnlockTaskList.Contains (skinID)) {
				return randomStartIndex;
			}
			randomStartIndex = (randomStartIndex + 1) % totalSkinNumber;
		}

		// -1 means every id in the table is already in UnlockTaskList.
		return -1;
	}

	//AI 暂停配置
	public static AISwitchConfigure GetAISwitch (int rank)
	{
		// Clamps rank into the table the same way GetAiRankConfigure does, so out-of-range ranks
		// take the first or last row.
		if (rank < 0) {
			rank = 0;
		}
		if (rank > gameData._AISwitchConfigure.Length - 1) {
			rank = gameData._AISwitchConfigure.Length - 1;
		}
		return gameData._AISwitchConfigure [rank];
	}
	//push 提示语
	public  static string GetPushText()
	{
		int length = gameData._PushTextConfigure.Length;
		// System.Random.Next excludes its upper bound, so index lies from 0 to length - 1, and the
		// clamp below keeps it under length.
		int index = new System.Random ().Next(0,length);
		if (index >= length) {
			index = length - 1;
		}
		// Chinese reads pushtext2, traditional Chinese reads pushtext3 and every other language
		// reads pushtext1.
		switch (GlobalPersistanceData.Instance.CurrentLanguage.Value) {
		case Languege.Chinese:
			return gameData._PushTextConfigure[index].pushtext2;
		case Languege.ChineseTraditional:
			return gameData._PushTextConfigure[index].pushtext3;
		default:
			return gameData._PushTextConfigure[index].pushtext1;
		}
	} 

	//任务描述文本
	public static string[] GetTaskDescriptionText()
	{
		// Collects 25 texts at consecutive ids starting from 119, in the current language. An id
		// with no row leaves an empty string in its slot.
		int iD = 119;
		int length = 25;
		string[] text = new string[length];
		for (int i = 0; i < length;i++)
		{
			text[i] = getText (iD + i, GlobalPersistanceData.Instance.CurrentLanguage.Value);
		}
		return text;
	}
}
