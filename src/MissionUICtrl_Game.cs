/*
 * Tracks progress on the player's current mission during a match and plays a completion banner
 * when that mission's target is reached. Start caches the shared Entitas contexts and listens for
 * game status events. On startGame or reStartGame, Init binds the handlers for the mission that
 * CurrentMission points at, and a ten-second coroutine raises the game-count events. Each
 * completion handler acts only for the local player's entity or for a mission event. It records a
 * best value in GlobalPersistanceData and compares progress with the configured target for the
 * current mission level. On success it fills the banner texts, plays OpenAnim, grants the reward,
 * marks the mission done, resets its counters and advances CurrentMission, which feeds back into
 * Init's subscription.
 */
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using Entitas;
using UnityEngine;
using UnityEngine.UI;
using UniRx;
using UnityEngine.Events;
using System.Globalization;

/// <summary>
/// Holds no mission state of its own apart from the few counters below; targets, best values,
/// completion flags and the current mission index are all read from and written to
/// GlobalPersistanceData.
/// </summary>
public class MissionUICtrl_Game : MonoBehaviour {
	public RectTransform bodyRect;
	public RectTransform hexagonImage;
	public Image gougouImage;
	public Text describeText;
	public Text statuText;
	public CanvasGroup gougouCg;
	public CanvasGroup describeCg;
	public CanvasGroup statuCg;
	public CanvasGroup cg;

	/// <summary>
	/// Width that OpenAnim widens the banner body to, then shrinks it back from to zero.
	/// </summary>
	private float bodyWidth = 500;
	/// <summary>
	/// Count of matching prop pickups for mission 5, compared against the configured getPropCount.
	/// </summary>
	private int getPropCount;
	private Contexts ctx;
	/// <summary>
	/// Kill total sampled by UpdateSizePer_3 when a new best size percent is set; UpdateKill_3
	/// counts only kills beyond this snapshot.
	/// </summary>
	private int killCount;
	/// <summary>
	/// Time.time when the local player was last seen alive for mission 7; endTime minus this gives
	/// the survival length.
	/// </summary>
	private float startTime;
	private float endTime;
	/// <summary>
	/// Survival length in whole seconds, truncated from the float difference.
	/// </summary>
	private int timeOffset;
	/// <summary>
	/// Handle to the running ten-second wait, kept so that a restart can stop it before starting a
	/// new one.
	/// </summary>
	private Coroutine waitSecondCoroutine;
	private System.IDisposable missionSubscription;
	/// <summary>
	/// Subscription that feeds the login count to AccLogin while mission 11 is bound; RemoveEvent
	/// disposes it.
	/// </summary>
	private System.IDisposable accLoginSubscription;
	/// <summary>
	/// Each change of CurrentMission rebinds the handlers for the mission at that index. A value
	/// reaching this while CurrentGameStatu is not none is ignored. The subscription of the last
	/// Init is disposed first, so only one stays.
	/// </summary>
	void Init()
	{
		if(missionSubscription != null) missionSubscription.Dispose();
		missionSubscription = GlobalPersistanceData.Instance.CurrentMission.Subscribe(x=>{
			if(GlobalPersistanceData.Instance.CurrentGameStatu.Value != (int)GameStatusType.none) return;
			// The subscribed value is an index into MissionOrderList, and its Order string picks
			// the case. An unknown string falls to default, which leaves whatever handlers were
			// bound before.
			switch (GlobalPersistanceData.Instance.MissionOrderList[x].Order)
			{
				case "mission1":
					// The handlers are swapped only when the key exists in missionStatuDic.
					// Otherwise RemoveEvent is skipped too, so the earlier handlers stay bound.
					if(GlobalPersistanceData.Instance.MissionStatus.Value.missionStatuDic.ContainsKey("mission1"))
					{
						// C# events and UnityEvents accept the same delegate twice. Clearing every
						// handler first keeps one mission's handlers bound, each only once.
						RemoveEvent();
						ctx.game.GetGroup(GameMatcher.AllOf(GameMatcher.Player,GameMatcher.KillCount)).OnEntityUpdated += UpdateKill_1;
					}
					break;
				case "mission2":
					if(GlobalPersistanceData.Instance.MissionStatus.Value.missionStatuDic.ContainsKey("mission2"))
					{
						RemoveEvent();
						ctx.game.GetGroup(GameMatcher.AllOf(GameMatcher.Player,GameMatcher.HoldSize)).OnEntityUpdated += UpdateSizePer_2;
					}
					break;
				case "mission3":
					if(GlobalPersistanceData.Instance.MissionStatus.Value.missionStatuDic.ContainsKey("mission3"))
					{
						RemoveEvent();
						// Mission 3 needs both groups: the size handler takes the kill snapshot,
						// and the kill handler checks the target against it.
						ctx.game.GetGroup(GameMatcher.AllOf(GameMatcher.Player,GameMatcher.KillCount,GameMatcher.HoldSize)).OnEntityUpdated += UpdateKill_3;
						ctx.game.GetGroup(GameMatcher.AllOf(GameMatcher.Player,GameMatcher.HoldSize)).OnEntityUpdated += UpdateSizePer_3;
					}
					break;
				case "mission4":
					if(GlobalPersistanceData.Instance.MissionStatus.Value.missionStatuDic.ContainsKey("mission4"))
					{
						RemoveEvent();
						ctx.game.GetGroup(GameMatcher.AllOf(GameMatcher.Player,GameMatcher.Rank)).OnEntityUpdated += UpdateRank_4;
					}
					break;
				case "mission5":
					if(GlobalPersistanceData.Instance.MissionStatus.Value.missionStatuDic.ContainsKey("mission5"))
					{
						RemoveEvent();
						ctx.game.GetGroup(GameMatcher.AllOf(GameMatcher.Player,GameMatcher.PropType)).OnEntityUpdated += UpdateEatPropCount_5;
					}
					break;
				case "mission6":
					if(GlobalPersistanceData.Instance.MissionStatus.Value.missionStatuDic.ContainsKey("mission6"))
					{
						RemoveEvent();
						EventMission.evtAddGameCount.AddListener(AddGameCount);
					}
					break;
				case "mission7":
					if(GlobalPersistanceData.Instance.MissionStatus.Value.missionStatuDic.ContainsKey("mission7"))
					{
						RemoveEvent();
						ctx.game.GetGroup(GameMatcher.AllOf(GameMatcher.Player,GameMatcher.NoHealth)).OnEntityUpdated += UpdateAlive_7;
						// OnEntityAdded is also bound so that the start time is captured when the
						// player entity first enters the group, not only when its flag changes.
						ctx.game.GetGroup(GameMatcher.AllOf(GameMatcher.Player,GameMatcher.NoHealth)).OnEntityAdded += AddAlive_7;
					}
					break;
				case "mission8":
					if(GlobalPersistanceData.Instance.MissionStatus.Value.missionStatuDic.ContainsKey("mission8"))
					{
						RemoveEvent();
						EventMission.evtAddGetCoin.AddListener(AddGetCoin);
					}
					break;
				case "mission9":
					if(GlobalPersistanceData.Instance.MissionStatus.Value.missionStatuDic.ContainsKey("mission9"))
					{
						RemoveEvent();
						EventMission.evtAddEggCount.AddListener(AddEggCount);
					}
					break;
				case "mission10":
					if(GlobalPersistanceData.Instance.MissionStatus.Value.missionStatuDic.ContainsKey("mission10"))
					{
						RemoveEvent();
						EventMission.evtAddGames.AddListener(AddGames);
					}
					break;
				case "mission11":
					if(GlobalPersistanceData.Instance.MissionStatus.Value.missionStatuDic.ContainsKey("mission11"))
					{
						RemoveEvent();
						accLoginSubscription = GlobalPersistanceData.Instance.AccLogin_mission.Subscribe(value=>{AccLogin(value);});
					}
					break;
				case "mission12":
					if(GlobalPersistanceData.Instance.MissionStatus.Value.missionStatuDic.ContainsKey("mission12"))
					{
						// Mission 12 binds nothing here; the cleared handlers mean no other
						// mission is tracked while it is current.
						RemoveEvent();
					}
					break;
				default:
					break;
			}
		});
	}


	void Start()
	{
		ctx = Contexts.sharedInstance;
		// Everything else in this class is driven from this listener, so no tracking happens until
		// a game status event arrives.
		GameEvent.evtGameCtrl.AddListener(StartGame);
	}

	/// <summary>
	/// Only startGame and reStartGame do anything: both rebind the mission handlers and restart the
	/// ten-second wait. Every other status is ignored.
	/// </summary>
	void StartGame(GameStatusType type)
	{
		switch (type)
		{
			case GameStatusType.none:
				break;
			case GameStatusType.startGame:
				Init();
				// Stopping the previous wait means a restart within ten seconds does not count the
				// abandoned match as a completed game.
				if(waitSecondCoroutine != null) StopCoroutine(waitSecondCoroutine);
				waitSecondCoroutine = StartCoroutine(WaitSecond());
				break;
			case GameStatusType.inGaming:
				break;
			case GameStatusType.reviveToGame:
				break;
			case GameStatusType.reStartGame:
				Init();
				if(waitSecondCoroutine != null) StopCoroutine(waitSecondCoroutine);
				waitSecondCoroutine = StartCoroutine(WaitSecond());
				break;
			case GameStatusType.gotoReviveUI:
				break;
			case GameStatusType.gotoGameOverUI:
				break;
			case GameStatusType.gotoMainUI:
				break;
			default:
				break;
		}
	}

	IEnumerator WaitSecond()
	{
		// A match counts as played only after it has lasted ten seconds. Both events are raised
		// whatever the current mission is, and only a bound listener reacts.
		yield return new WaitForSeconds(10);
		EventMission.evtAddGames.Invoke(1);
		EventMission.evtAddGameCount.Invoke(1);
	}

	/// <summary>
	/// Removes every handler that Init can bind, so it is safe to call whichever mission was
	/// active. Removing a delegate that was never added does nothing for C# events and
	/// UnityEvent.RemoveListener.
	/// </summary>
	void RemoveEvent()
	{
		ctx.game.GetGroup(GameMatcher.AllOf(GameMatcher.Player,GameMatcher.KillCount)).OnEntityUpdated -= UpdateKill_1;
		ctx.game.GetGroup(GameMatcher.AllOf(GameMatcher.Player,GameMatcher.HoldSize)).OnEntityUpdated -= UpdateSizePer_2;
		ctx.game.GetGroup(GameMatcher.AllOf(GameMatcher.Player,GameMatcher.KillCount,GameMatcher.HoldSize)).OnEntityUpdated -= UpdateKill_3;
		ctx.game.GetGroup(GameMatcher.AllOf(GameMatcher.Player,GameMatcher.HoldSize)).OnEntityUpdated -= UpdateSizePer_3;
		ctx.game.GetGroup(GameMatcher.AllOf(GameMatcher.Player,GameMatcher.Rank)).OnEntityUpdated -= UpdateRank_4;
		ctx.game.GetGroup(GameMatcher.AllOf(GameMatcher.Player,GameMatcher.PropType)).OnEntityUpdated -= UpdateEatPropCount_5;

		EventMission.evtAddGameCount.RemoveListener(AddGameCount);
		ctx.game.GetGroup(GameMatcher.AllOf(GameMatcher.Player,GameMatcher.NoHealth)).OnEntityUpdated -= UpdateAlive_7;
		ctx.game.GetGroup(GameMatcher.AllOf(GameMatcher.Player,GameMatcher.NoHealth)).OnEntityAdded -= AddAlive_7;

		EventMission.evtAddGetCoin.RemoveListener(AddGetCoin);
		EventMission.evtAddEggCount.RemoveListener(AddEggCount);
		EventMission.evtAddGames.RemoveListener(AddGames);
		// Disposing ends the login feed; the field keeps the disposed handle until the next
		// mission 11 bind replaces it.
		if(accLoginSubscription != null) accLoginSubscription.Dispose();
	}

	void GetReward(string rewardType,string rewardValue)
	{
		// Only a reward type equal to this literal adds coins; any other type grants nothing. The
		// value must be an integer string, because int.Parse throws otherwise.
		if(rewardType == "金币")
			GlobalPersistanceData.AddCoin(int.Parse(rewardValue));
	}

	#region  完成任务
	//吃掉%个鱼
	void UpdateKill_1(IGroup<GameEntity> group, GameEntity entity, int index, IComponent previousComponent, IComponent newComponent)
	{
		// The group holds every player entity, so updates for other players are filtered out by
		// comparing with the local ID.
		if(entity.iD.id == MyinfoData.ID)
		{
			// The best kill count is kept even when the target is not reached, so progress
			// survives as a record.
			if(entity.killCount.value > GlobalPersistanceData.Instance.BestKillCount_mission.Value)
				GlobalPersistanceData.SetBestKillCount_mission(entity.killCount.value);
			// The target is a string in the config for the current mission level. The
			// GetMissionStatu check stops a second reward when more kills arrive after completion.
			if(entity.killCount.value >= int.Parse(MyinfoData.getMission_1_Configure(GlobalPersistanceData.GetMissionLevel("mission1")).killCount)
				&& !GlobalPersistanceData.GetMissionStatu("mission1",GlobalPersistanceData.GetMissionLevel("mission1")))
			{
				Mission_1_Configure mission_1_Configure = MyinfoData.getMission_1_Configure(GlobalPersistanceData.GetMissionLevel("mission1"));
				// SetID is called before the Replace calls, so the placeholders are filled in
				// whatever text describeText holds after it.
				describeText.GetComponent<TextViewCtrl>().SetID(1);
				describeText.text = describeText.text.Replace("%",MyinfoData.getMission_1_Configure(GlobalPersistanceData.GetMissionLevel("mission1")).killCount);
				// Shows reached/target, for example 12 kills against a target of 10 gives "12/10".
				statuText.text = entity.killCount.value+"/"+MyinfoData.getMission_1_Configure(GlobalPersistanceData.GetMissionLevel("mission1")).killCount;
				OpenUI();
				GetReward(mission_1_Configure.RewardType,mission_1_Configure.Reward);
				// Marks the mission done before the best value is reset and CurrentMission
				// advances. The advance fires Init's subscription, which can rebind to the next
				// mission.
				GlobalPersistanceData.SetMissionStatus("mission1",true);
				GlobalPersistanceData.SetBestKillCount_mission(0);
				GlobalPersistanceData.AddCurrentMission(1);
			}
		}
	}
	//达到%的体型比
	void UpdateSizePer_2(IGroup<GameEntity> group, GameEntity entity, int index, IComponent previousComponent, IComponent newComponent)
	{
		if(entity.iD.id == MyinfoData.ID)
		{
			// Progress is holdSize.size as a percentage of MapSetting.maxCount, and only a higher
			// value replaces the stored best.
			if(entity.holdSize.size/MapSetting.maxCount*100 > GlobalPersistanceData.Instance.BestSizePercent_mission.Value)
				GlobalPersistanceData.SetBestSizePercent_mission(entity.holdSize.size/MapSetting.maxCount*100);
			// InvariantCulture makes a decimal target such as "12.5" parse the same way on every
			// device locale.
			if(entity.holdSize.size/MapSetting.maxCount*100 >= float.Parse(MyinfoData.getMission_2_Configure(GlobalPersistanceData.GetMissionLevel("mission2")).sizePercent, CultureInfo.InvariantCulture)
				&& !GlobalPersistanceData.GetMissionStatu("mission2",GlobalPersistanceData.GetMissionLevel("mission2")))
			{
				Mission_2_Configure mission_2_Configure = MyinfoData.getMission_2_Configure(GlobalPersistanceData.GetMissionLevel("mission2"));
				describeText.GetComponent<TextViewCtrl>().SetID(2);
				// Any copy of the configured number is first stripped from the text. Then '%'
				// becomes the number followed by a percent sign, so with "20" the text "reach %"
				// ends as "reach 20%".
				describeText.text = describeText.text.Replace(MyinfoData.getMission_2_Configure(GlobalPersistanceData.GetMissionLevel("mission2")).sizePercent,"");
				describeText.text = describeText.text.Replace("%",MyinfoData.getMission_2_Configure(GlobalPersistanceData.GetMissionLevel("mission2")).sizePercent+"%");
				// The int cast truncates the shown percentage, so 19.8 displays as 19.
				statuText.text = (int)(entity.holdSize.size/MapSetting.maxCount*100)+"/"+mission_2_Configure.sizePercent;
				OpenUI();
				GetReward(mission_2_Configure.RewardType,mission_2_Configure.Reward);
				GlobalPersistanceData.SetMissionStatus("mission2",true);
				GlobalPersistanceData.SetBestSizePercent_mission(0);
				GlobalPersistanceData.AddCurrentMission(1);
			}
		}
	}
	//达到%的体型比并且吃掉#个鱼
	void UpdateSizePer_3(IGroup<GameEntity> group, GameEntity entity, int index, IComponent previousComponent, IComponent newComponent)
	{
		if(entity.iD.id == MyinfoData.ID)
		{
			// This handler only records a new best size and, at that moment, the kill total.
			// Mission 3 then counts kills made after the latest best size was reached.
			if(entity.holdSize.size/MapSetting.maxCount*100 > GlobalPersistanceData.Instance.BestSizePercent_mission.Value)
			{
				GlobalPersistanceData.SetBestSizePercent_mission(entity.holdSize.size/MapSetting.maxCount*100);
				killCount = entity.killCount.value;
			}
		}
	}
	void UpdateKill_3(IGroup<GameEntity> group, GameEntity entity, int index, IComponent previousComponent, IComponent newComponent)
	{
		// Kills count toward mission 3 only while the current size percentage is at or above the
		// configured sizePercent.
		if(entity.iD.id == MyinfoData.ID && entity.holdSize.size/MapSetting.maxCount*100 >= float.Parse(MyinfoData.getMission_3_Configure(GlobalPersistanceData.GetMissionLevel("mission3")).sizePercent, CultureInfo.InvariantCulture))
		{
			if(entity.killCount.value - killCount > GlobalPersistanceData.Instance.BestKillCount_mission.Value)
				GlobalPersistanceData.SetBestKillCount_mission(entity.killCount.value);
			// Progress is the kills beyond the snapshot. For example, a snapshot of 5 and a
			// current total of 13 give 8 against the target.
			if(entity.killCount.value - killCount >= int.Parse(MyinfoData.getMission_3_Configure(GlobalPersistanceData.GetMissionLevel("mission3")).killCount)
				&& !GlobalPersistanceData.GetMissionStatu("mission3",GlobalPersistanceData.GetMissionLevel("mission3")))
			{
				Mission_3_Configure mission_3_Configure = MyinfoData.getMission_3_Configure(GlobalPersistanceData.GetMissionLevel("mission3"));
				describeText.GetComponent<TextViewCtrl>().SetID(3);
				describeText.text = describeText.text.Replace(MyinfoData.getMission_3_Configure(GlobalPersistanceData.GetMissionLevel("mission3")).sizePercent,"");
				describeText.text = describeText.text.Replace("%",MyinfoData.getMission_3_Configure(GlobalPersistanceData.GetMissionLevel("mission3")).sizePercent+"%");
				describeText.text = describeText.text.Replace("#",MyinfoData.getMission_3_Configure(GlobalPersistanceData.GetMissionLevel("mission3")).killCount);
				statuText.text = entity.killCount.value+"/"+int.Parse(MyinfoData.getMission_3_Configure(GlobalPersistanceData.GetMissionLevel("mission3")).killCount);
				OpenUI();
				GetReward(mission_3_Configure.RewardType,mission_3_Configure.Reward);
				GlobalPersistanceData.SetMissionStatus("mission3",true);
				GlobalPersistanceData.SetBestKillCount_mission(0);
				GlobalPersistanceData.SetBestSizePercent_mission(0);
				GlobalPersistanceData.AddCurrentMission(1);
				// The snapshot is cleared so that a later mission 3 run starts counting from zero.
				killCount = 0;
			}
		}
	}
	//排名小于等于#
	void UpdateRank_4(IGroup<GameEntity> group, GameEntity entity, int index, IComponent previousComponent, IComponent newComponent)
	{
		if(entity.iD.id == MyinfoData.ID)
		{
			// A lower rank number is better, so the best is kept as a minimum.
			if(entity.rank.rank < GlobalPersistanceData.Instance.BestRank_mission.Value)
				GlobalPersistanceData.SetBestRank_mission(entity.rank.rank);
			if(entity.rank.rank <= int.Parse(MyinfoData.getMission_4_Configure(GlobalPersistanceData.GetMissionLevel("mission4")).rank)
				&& !GlobalPersistanceData.GetMissionStatu("mission4",GlobalPersistanceData.GetMissionLevel("mission4")))
			{
				Mission_4_Configure mission_4_Configure = MyinfoData.getMission_4_Configure(GlobalPersistanceData.GetMissionLevel("mission4"));
				describeText.GetComponent<TextViewCtrl>().SetID(4);
				describeText.text = describeText.text.Replace("#",mission_4_Configure.rank);
				statuText.text = entity.rank.rank+"/"+mission_4_Configure.rank;
				OpenUI();
				GetReward(mission_4_Configure.RewardType,mission_4_Configure.Reward);
				GlobalPersistanceData.SetMissionStatus("mission4",true);
				// Because the best rank is tracked as a minimum, the reset writes a value for
				// later ranks to go below instead of 0.
				GlobalPersistanceData.SetBestRank_mission(30);
				GlobalPersistanceData.AddCurrentMission(1);
			}
		}
	}
	//吃掉%个#道具
	void UpdateEatPropCount_5(IGroup<GameEntity> group, GameEntity entity, int index, IComponent previousComponent, IComponent newComponent)
	{
		// The configured prop label is mapped through GetPropType. An unknown label maps to
		// PropType.None, so only entities whose prop type is None would match.
		if(entity.iD.id == MyinfoData.ID && entity.propType.type == GetPropType(MyinfoData.getMission_5_Configure(GlobalPersistanceData.GetMissionLevel("mission5")).propType))
		{
			// The count rises once per qualifying update of the PropType component.
			getPropCount ++;
			if(getPropCount >GlobalPersistanceData.Instance.EatSpecificProp.Value)
			{
				// Only a count above the stored EatSpecificProp value is written back, so the
				// stored value keeps the highest count reached.
				GlobalPersistanceData.SetEatSpecificProp(getPropCount);
			}
			if(getPropCount >= int.Parse(MyinfoData.getMission_5_Configure(GlobalPersistanceData.GetMissionLevel("mission5")).getPropCount)
				&& !GlobalPersistanceData.GetMissionStatu("mission5",GlobalPersistanceData.GetMissionLevel("mission5")))
			{
				Mission_5_Configure mission_5_Configure = MyinfoData.getMission_5_Configure(GlobalPersistanceData.GetMissionLevel("mission5"));
				describeText.GetComponent<TextViewCtrl>().SetID(5);
				describeText.text = describeText.text.Replace("%",mission_5_Configure.getPropCount);
				describeText.text = describeText.text.Replace("#",GetPropText(MyinfoData.getMission_5_Configure(GlobalPersistanceData.GetMissionLevel("mission5")).propType));
				statuText.text = getPropCount+"/"+mission_5_Configure.getPropCount;
				OpenUI();
				GetReward(mission_5_Configure.RewardType,mission_5_Configure.Reward);
				GlobalPersistanceData.SetMissionStatus("mission5",true);
				GlobalPersistanceData.SetEatSpecificProp(0);
				GlobalPersistanceData.AddCurrentMission(1);
			}
		}
	}

	/// <summary>
	/// Maps a config prop label to the enum; any unmatched label gives PropType.None.
	/// </summary>
	PropType GetPropType(string s)
	{
		PropType propType = PropType.None;
		switch (s)
		{
			case "加速":
				propType = PropType.SpeedUp;
				break;
			case "护盾":
				propType = PropType.Shield;
				break;
			case "变大":
				propType = PropType.Bigger;
				break;
			case "减速":
				propType = PropType.SpeedDown;
				break;
			default:
				break;
		}

		return propType;
	}

	/// <summary>
	/// Returns the localized label for the current language through the text table. An unmatched
	/// label gives an empty string, so '#' in the description is replaced with nothing.
	/// </summary>
	string GetPropText(string s)
	{
		string str = string.Empty;

		switch (s)
		{
			case "加速":
				str = MyinfoData.getText(29,GlobalPersistanceData.Instance.CurrentLanguage.Value);
				break;
			case "护盾":
				str = MyinfoData.getText(30,GlobalPersistanceData.Instance.CurrentLanguage.Value);
				break;
			case "变大":
				str = MyinfoData.getText(31,GlobalPersistanceData.Instance.CurrentLanguage.Value);
				break;
			case "减速":
				str = MyinfoData.getText(32,GlobalPersistanceData.Instance.CurrentLanguage.Value);
				break;
			default:
				break;
		}

		return str;
	}
	//使用#模式完成%次游戏
	void AddGameCount(int i)
	{
		// A game counts only if it was played in the configured mode. The completion check below
		// runs on every call, so a stored count already at target completes even after a game in
		// another mode.
		if(GetGameModel(MyinfoData.getMission_6_Configure(GlobalPersistanceData.GetMissionLevel("mission6")).gameModel) == GlobalPersistanceData.Instance.CurrentGameModel.Value)
		{
			GlobalPersistanceData.AddGameCount_mission(i);
		}
		if(GlobalPersistanceData.Instance.GameCount_mission.Value >= int.Parse(MyinfoData.getMission_6_Configure(GlobalPersistanceData.GetMissionLevel("mission6")).gameCount)
			&& !GlobalPersistanceData.GetMissionStatu("mission6",GlobalPersistanceData.GetMissionLevel("mission6")))
		{
			Mission_6_Configure mission_6_Configure = MyinfoData.getMission_6_Configure(GlobalPersistanceData.GetMissionLevel("mission6"));
			describeText.GetComponent<TextViewCtrl>().SetID(6);
			describeText.text = describeText.text.Replace("%",MyinfoData.getMission_6_Configure(GlobalPersistanceData.GetMissionLevel("mission6")).gameCount);
			describeText.text = describeText.text.Replace("#",GetModelText(MyinfoData.getMission_6_Configure(GlobalPersistanceData.GetMissionLevel("mission6")).gameModel));
			statuText.text = GlobalPersistanceData.Instance.GameCount_mission.Value+"/"+mission_6_Configure.gameCount;
			OpenUI();
			GetReward(mission_6_Configure.RewardType,mission_6_Configure.Reward);
			GlobalPersistanceData.SetMissionStatus("mission6",true);
			// The game counter is reset to zero once the reward is given, so the next level of
			// this mission counts from the start.
			GlobalPersistanceData.SetGameCount_mission(0);
			GlobalPersistanceData.AddCurrentMission(1);
		}
	}

	/// <summary>
	/// Localized name of a configured mode for the '#' placeholder; an unmatched name gives an
	/// empty string.
	/// </summary>
	string GetModelText(string s)
	{
		string str = string.Empty;

		switch (s)
		{
			case "无尽模式":
				str = MyinfoData.getText(33,GlobalPersistanceData.Instance.CurrentLanguage.Value);
				break;
			case "道具模式":
				str = MyinfoData.getText(34,GlobalPersistanceData.Instance.CurrentLanguage.Value);
				break;
			case "大逃杀模式":
				str = MyinfoData.getText(35,GlobalPersistanceData.Instance.CurrentLanguage.Value);
				break;
			default:
				break;
		}
		return str;
	}
	/// <summary>
	/// Maps a config mode label to the enum compared with CurrentGameModel. An unmatched label
	/// gives GameModel.None, so no game counts unless the current model is also None.
	/// </summary>
	GameModel GetGameModel(string s)
	{
		GameModel gameModel = GameModel.None;

		switch (s)
		{
			case "无尽模式":
				gameModel = GameModel.Endless;
				break;
			case "道具模式":
				gameModel = GameModel.Props;
				break;
			case "大逃杀模式":
				gameModel = GameModel.Battlegrounds;
				break;
			default:
				break;
		}
		return gameModel;
	}
	//使存活时长达到#
	void UpdateAlive_7(IGroup<GameEntity> group, GameEntity entity, int index, IComponent previousComponent, IComponent newComponent)
	{
		if(entity.iD.id == MyinfoData.ID)
		{
			// An update with noHealth true marks the end of a life. The time since the last alive
			// update is measured, for example startTime 12.3 and endTime 75.9 give 63 seconds.
			if(entity.noHealth.noHealth)
			{
				endTime = Time.time;

				timeOffset = (int)(endTime - startTime);
				if(timeOffset > GlobalPersistanceData.Instance.BestAlive_mission.Value)
					GlobalPersistanceData.SetBestAlive_mission(timeOffset);
				// The whole-second offset is compared with a float target, so a target of "60.5"
				// needs 61 seconds.
				if(timeOffset >= float.Parse(MyinfoData.getMission_7_Configure(GlobalPersistanceData.GetMissionLevel("mission7")).aliveTime, CultureInfo.InvariantCulture)
					&& !GlobalPersistanceData.GetMissionStatu("mission7",GlobalPersistanceData.GetMissionLevel("mission7")))
				{
					Mission_7_Configure mission_7_Configure = MyinfoData.getMission_7_Configure(GlobalPersistanceData.GetMissionLevel("mission7"));
					describeText.GetComponent<TextViewCtrl>().SetID(7);
					describeText.text = describeText.text.Replace("#",MyinfoData.getMission_7_Configure(GlobalPersistanceData.GetMissionLevel("mission7")).aliveTime);
					statuText.text = timeOffset+"/"+mission_7_Configure.aliveTime;
					OpenUI();
					GetReward(mission_7_Configure.RewardType,mission_7_Configure.Reward);
					GlobalPersistanceData.SetMissionStatus("mission7",true);
					GlobalPersistanceData.SetBestAlive_mission(0);
					GlobalPersistanceData.AddCurrentMission(1);
				}
			}
			else//还活着
			{
				// Each update with the flag false, such as after a revive, restarts the timer, so
				// only the latest life is measured.
				startTime = Time.time;
			}
		}
	}
	/// <summary>
	/// Covers a player entity that joins the group already alive, before any update to its flag.
	/// </summary>
	void AddAlive_7(IGroup<GameEntity> group, GameEntity entity, int index, IComponent component)
	{
		if(entity.iD.id == MyinfoData.ID && !entity.noHealth.noHealth)
		{
			startTime = Time.time;
		}
	}
	//使金币收益达到#
	void AddGetCoin(int coin)
	{
		// Coins are added to the running total first, so a single large gain can reach the target
		// at once.
		GlobalPersistanceData.AddGetCoin_mission(coin);

		if(GlobalPersistanceData.Instance.GetCoin_mission.Value >= int.Parse(MyinfoData.getMission_8_Configure(GlobalPersistanceData.GetMissionLevel("mission8")).getCoin)
			&& !GlobalPersistanceData.GetMissionStatu("mission8",GlobalPersistanceData.GetMissionLevel("mission8")))
		{
			Mission_8_Configure mission_8_Configure = MyinfoData.getMission_8_Configure(GlobalPersistanceData.GetMissionLevel("mission8"));
			describeText.GetComponent<TextViewCtrl>().SetID(8);
			describeText.text = describeText.text.Replace("#",MyinfoData.getMission_8_Configure(GlobalPersistanceData.GetMissionLevel("mission8")).getCoin);
			statuText.text = GlobalPersistanceData.Instance.GetCoin_mission.Value+"/"+mission_8_Configure.getCoin;
			OpenUI();
			// Unlike the other missions, the reward is granted two frames later by WaitGetCoin.
			// The status, the counter reset and the mission advance happen right away.
			StartCoroutine(WaitGetCoin(mission_8_Configure));
			GlobalPersistanceData.SetMissionStatus("mission8",true);
			GlobalPersistanceData.SetGetCoin_mission(0);
			GlobalPersistanceData.AddCurrentMission(1);
		}
	}

	IEnumerator WaitGetCoin(Mission_8_Configure config)
	{
		// The two yields delay the reward by two frames; OpenUI's StopCoroutine does not cancel
		// this coroutine.
		yield return null;
		yield return null;
		GetReward(config.RewardType,config.Reward);
	}
	//收集卵#个
	void AddEggCount(int value)
	{
		// The egg total accumulates in persistent data across matches until completion resets it
		// to zero.
		GlobalPersistanceData.AddEggCount_mission(value);

		if(GlobalPersistanceData.Instance.EggCount_mission.Value >= int.Parse(MyinfoData.getMission_9_Configure(GlobalPersistanceData.GetMissionLevel("mission9")).eggCount)
			&& !GlobalPersistanceData.GetMissionStatu("mission9",GlobalPersistanceData.GetMissionLevel("mission9")))
		{
			Mission_9_Configure mission_9_Configure = MyinfoData.getMission_9_Configure(GlobalPersistanceData.GetMissionLevel("mission9"));
			describeText.GetComponent<TextViewCtrl>().SetID(9);
			describeText.text = describeText.text.Replace("#",MyinfoData.getMission_9_Configure(GlobalPersistanceData.GetMissionLevel("mission9")).eggCount);
			statuText.text = GlobalPersistanceData.Instance.EggCount_mission.Value+"/"+mission_9_Configure.eggCount;
			OpenUI();
			GetReward(mission_9_Configure.RewardType,mission_9_Configure.Reward);
			GlobalPersistanceData.SetMissionStatus("mission9",true);
			GlobalPersistanceData.SetEggCount_mission(0);
			GlobalPersistanceData.AddCurrentMission(1);
		}
	}
	//完成#次对局
	void AddGames(int value)
	{
		// Fed by WaitSecond's event, so each match that lasts ten seconds adds one here.
		GlobalPersistanceData.AddGames_mission(value);

		if(GlobalPersistanceData.Instance.Games_mission.Value >= int.Parse(MyinfoData.getMission_10_Configure(GlobalPersistanceData.GetMissionLevel("mission10")).games)
			&& !GlobalPersistanceData.GetMissionStatu("mission10",GlobalPersistanceData.GetMissionLevel("mission10")))
		{
			Mission_10_Configure mission_10_Configure = MyinfoData.getMission_10_Configure(GlobalPersistanceData.GetMissionLevel("mission10"));
			describeText.GetComponent<TextViewCtrl>().SetID(10);
			describeText.text = describeText.text.Replace("#",MyinfoData.getMission_10_Configure(GlobalPersistanceData.GetMissionLevel("mission10")).games);
			statuText.text = GlobalPersistanceData.Instance.Games_mission.Value+"/"+mission_10_Configure.games;
			OpenUI();
			GetReward(mission_10_Configure.RewardType,mission_10_Configure.Reward);
			GlobalPersistanceData.SetMissionStatus("mission10",true);
			GlobalPersistanceData.SetGames_mission(0);
			GlobalPersistanceData.AddCurrentMission(1);
		}
	}
	//累计登录%天
	void AccLogin(int login)
	{
		// The value comes straight from AccLogin_mission instead of being summed here, so it is
		// compared with the target as given.
		Mission_11_Configure mission_11_Configure = MyinfoData.getMission_11_Configure(GlobalPersistanceData.GetMissionLevel("mission11"));
		if(login >= int.Parse(mission_11_Configure.login)
			&& !GlobalPersistanceData.GetMissionStatu("mission11",GlobalPersistanceData.GetMissionLevel("mission11")))
		{
			describeText.GetComponent<TextViewCtrl>().SetID(11);
			// Both placeholders get the same configured login count, so either form of the text
			// template is filled.
			describeText.text = describeText.text.Replace("#",MyinfoData.getMission_11_Configure(GlobalPersistanceData.GetMissionLevel("mission11")).login);
			describeText.text = describeText.text.Replace("%",MyinfoData.getMission_11_Configure(GlobalPersistanceData.GetMissionLevel("mission11")).login);
			statuText.text = login+"/"+mission_11_Configure.login;
			OpenUI();
			GetReward(mission_11_Configure.RewardType,mission_11_Configure.Reward);
			GlobalPersistanceData.SetMissionStatus("mission11",true);
			// Resets the persisted login counter once the reward is given.
			GlobalPersistanceData.SetaccLogin_mission(0);
			GlobalPersistanceData.AddCurrentMission(1);
		}
	}
	#endregion
	/// <summary>
	/// Called by every completion handler. StopCoroutine with a string stops only coroutines
	/// started by that name, so both calls use the string form.
	/// </summary>
	void OpenUI()
	{
	    // Only a running OpenAnim is stopped, so the match's ten second wait and a pending coin
	    // reward go on, before the banner replays from the start.
	    StopCoroutine("OpenAnim");
		StartCoroutine("OpenAnim");
    }

	/// <summary>
	/// Timeline of about 3.5 seconds: 0.5 s hexagon scale-in, 0.5 s body widen and icon fade-in,
	/// text fade-in with a 1.5 s hold, 0.5 s collapse, then 0.5 s shrink and fade-out.
	/// </summary>
	IEnumerator OpenAnim()
	{
		// Killing the running tweens first stops a replay from fighting a banner that is still
		// animating from an earlier completion.
		hexagonImage.GetComponent<RectTransform>().DOKill();
		bodyRect.DOKill();
		gougouCg.DOKill();
		describeCg.DOKill();
		statuCg.DOKill();

		hexagonImage.GetComponent<RectTransform>().localScale = Vector3.zero;
		// Only the width is collapsed, and the current height is kept, so the body can widen
		// sideways.
		bodyRect.sizeDelta = new Vector2(0,bodyRect.rect.height);
		gougouCg.alpha = 0;
		describeCg.alpha = 0;
		statuCg.alpha = 0;
        // The outer group is made visible here and hidden again only at the end, so the banner
        // cannot be seen between plays.
        cg.alpha = 1;
		hexagonImage.DOScale(1,.5f);
		yield return new WaitForSeconds(.5f);
		bodyRect.DOSizeDelta(new Vector2(bodyWidth,bodyRect.rect.height),.5f);
		gougouCg.DOFade(1,.5f);
		yield return new WaitForSeconds(.5f);
		describeCg.DOFade(1,.5f);
		statuCg.DOFade(1,.5f);
		// The description and status stay fully visible for about one second after their 0.5 s
		// fade-in ends.
		yield return new WaitForSeconds(1.5f);
		// The text fades over 0.2 s while the body collapses over 0.5 s, so the text is gone
		// before the body finishes shrinking.
		bodyRect.DOSizeDelta(new Vector2(0,bodyRect.rect.height),.5f);
		describeCg.DOFade(0,.2f);
		statuCg.DOFade(0,.2f);
		yield return new WaitForSeconds(.5f);
		hexagonImage.DOScale(0,.5f);
		gougouCg.DOFade(0,.5f);
		yield return new WaitForSeconds(.5f);
        cg.alpha = 0;
    }
}
