/*
 * Keeps an in-game leaderboard of player size percentages and writes rank components back onto the
 * player entities. Players are tracked in playersInfoDic, keyed by entity id. A startGame event
 * subscribes handlers for players added, HoldSize updates and AIDied updates, and gotoMainUI
 * removes them again. Each handler edits the dictionary and then calls SortDic, which reorders it
 * by size, redraws the rows and updates the ranks. UpdateChartUi fills the fixed chartList rows in
 * order and sizes each row relative to the leader. When the local player falls below the visible
 * rows, a separate playerChart row shows them instead. Visibility follows the global game mode and
 * firstPlayer values.
 */
using System.Collections.Generic;
using Entitas;
using UnityEngine;
using System;
using UnityEngine.UI;
using System.Linq;
using System.Collections;
using UniRx;

public class ChartCtrl : MonoBehaviour
{
    public static ChartCtrl Instance;
    public List<ChartItemCtrl> chartList;
    public List<Sprite> HeadSprits;
    public List<Sprite> BodySprits;
    public ChartItemCtrl playerChart;
    Contexts ctx;
    IGroup<GameEntity> players;
    public CanvasScaler scaler;
    /// <summary>
    /// The canvas reference width, read in Awake so that Start can derive the row widths from it.
    /// </summary>
    float Length;
    public CanvasGroup canvasGroup;

    public List<Sprite> vipHeadSprits;
    public List<Sprite> vipBodySprits;

    public RectTransform[] textTFs;

    /// <summary>
    /// Replaced by a freshly built dictionary in every SortDic call. The display and the ranks rely
    /// on its enumeration following that sorted insertion order.
    /// </summary>
    public Dictionary<int, PlayersChartInfo> playersInfoDic = new Dictionary<int, PlayersChartInfo>();
    Vector2 sizeV2 = Vector2.zero;
    public void initDic()
    {
        playersInfoDic.Clear();
    }

    /// <summary>
    /// Start overwrites these defaults with half and a quarter of the reference width; a 1080
    /// reference width gives 540 and 270.
    /// </summary>
    float maxBodyWidth = 450f;
    float minBodyWidth = 150f;

    void Awake()
    {
        // Only the first instance claims the static Instance.
        if (Instance == null)
        {
            Instance = this;
        }
        Length = scaler.referenceResolution.x;
    }

    bool hasMyPlayer;
    void Start()
    {
        maxBodyWidth = Length * 0.5f;
        minBodyWidth = maxBodyWidth / 2;
        ctx = Contexts.sharedInstance;

        iPhoneXShow();

        // Player entities that have both ID and NoHealth; init, waitAddListener and UpdateRank
        // read from this group.
        players = ctx.game.GetGroup(GameMatcher.AllOf(GameMatcher.Player, GameMatcher.ID, GameMatcher.NoHealth));

        GlobalPersistanceData.Instance.CurrentGameModel.Subscribe(x =>
        {
            // Battlegrounds mode hides the chart through alpha only; interactable and raycast
            // blocking are left unchanged.
            if (x == GameModel.Battlegrounds)
            {
                canvasGroup.alpha = 0;
            }
            else
            {
                canvasGroup.alpha = 1;
            }
        });

        GlobalPersistanceData.Instance.firstPlayer.Subscribe(x =>
        {
            if (!x)
            {
                Show();
            }
            else
            {
                Hide();
            }
        });
        if (GlobalPersistanceData.Instance.firstPlayer.Value)
        {
            Hide();
        }

        GameEvent.evtGameCtrl.AddListener(gameCtrl);
    }

    /// <summary>
    /// startGame subscribes and gotoMainUI unsubscribes and clears; other statuses are ignored.
    /// Each startGame needs a matching gotoMainUI, because addListener adds the handlers again on
    /// every call.
    /// </summary>
    private void gameCtrl(GameStatusType type)
    {
        if (type == GameStatusType.startGame)
        {
            addListener();
        }
        else if (type == GameStatusType.gotoMainUI)
        {
            RemoveListener();
        }
    }

    void iPhoneXShow()
    {
    }

    /// <summary>
    /// Checks every third frame until the local player, whose id matches MyinfoData.ID, has a
    /// non-zero sizePercent. It then calls addListener once and exits.
    /// </summary>
    IEnumerator waitAddListener()
    {
        hasMyPlayer = false;
        while (true)
        {
            foreach (GameEntity item in players.GetEntities())
            {
                if (item.iD.id == MyinfoData.ID && item.sizePercent.value != 0)
                {
                    hasMyPlayer = true;
                    addListener();
                    break;
                }
            }
            if (hasMyPlayer)
            {
                break;
            }
            yield return null;
            yield return null;
            yield return null;
        }

        yield return null;
    }

    public void addListener()
    {
        // Seeds the dictionary from the current group before subscribing, so players who already
        // exist appear in the chart.
        init();
        ctx.game.GetGroup(GameMatcher.AllOf(GameMatcher.Player, GameMatcher.PlayerUpdateCapture)).OnEntityAdded += AddPlayer;
        ctx.game.GetGroup(GameMatcher.AllOf(GameMatcher.Player, GameMatcher.HoldSize)).OnEntityUpdated += UpdateChart;
        ctx.game.GetGroup(GameMatcher.AllOf(GameMatcher.Player, GameMatcher.AIDied)).OnEntityUpdated += updateDied;
    }

    public void RemoveListener()
    {
        ctx.game.GetGroup(GameMatcher.AllOf(GameMatcher.Player, GameMatcher.PlayerUpdateCapture)).OnEntityAdded -= AddPlayer;
        ctx.game.GetGroup(GameMatcher.AllOf(GameMatcher.Player, GameMatcher.HoldSize)).OnEntityUpdated -= UpdateChart;
        ctx.game.GetGroup(GameMatcher.AllOf(GameMatcher.Player, GameMatcher.AIDied)).OnEntityUpdated -= updateDied;
        // Clearing the dictionary here means the next game starts with an empty chart.
        initDic();
    }


    private void init()
    {
        initDic();
        foreach (var item in players.GetEntities())
        {
            // Both the head id and the body id take pathColor.id. Dictionary.Add throws if two
            // entities share an id. SortDic runs inside the loop, so the chart is re-sorted and
            // redrawn after each player is added.
            playersInfoDic.Add(item.iD.id, new PlayersChartInfo(item, item.iD.id, item.name.name, item.pathColor.id, item.pathColor.id, item.sizePercent.value));
            SortDic(playersInfoDic);
        }

    }

    private void updateDied(IGroup<GameEntity> group, GameEntity entity, int index, IComponent previousComponent, IComponent newComponent)
    {
        // Removes a player only when the died flag is set and the player is still listed; repeated
        // death updates are ignored.
        if (entity.aIDied.died && playersInfoDic.ContainsKey(entity.iD.id))
        {
            playersInfoDic.Remove(entity.iD.id);
            SortDic(playersInfoDic);
        }
    }

    private void UpdateChart(IGroup<GameEntity> group, GameEntity entity, int index, IComponent previousComponent, IComponent newComponent)
    {
        if (playersInfoDic.ContainsKey(entity.iD.id))
        {
            // The held size as a percentage of MapSetting.maxCount, rounded to two decimals.
            playersInfoDic[entity.iD.id].sizePercent = (float)Math.Round(entity.holdSize.size / MapSetting.maxCount * 100, 2);
            playersInfoDic[entity.iD.id].updateTag = true;
            SortDic(playersInfoDic);
        }
    }

    private void AddPlayer(IGroup<GameEntity> group, GameEntity entity, int index, IComponent component)
    {
        // A second capture event for an id already listed is ignored.
        if (!playersInfoDic.ContainsKey(entity.iD.id))
        {
            playersInfoDic.Add(entity.iD.id, new PlayersChartInfo(entity, entity.iD.id,
            entity.name.name, entity.pathColor.id, entity.pathColor.id,
             entity.sizePercent.value));
            SortDic(playersInfoDic);
        }
    }

    private void SortDic(Dictionary<int, PlayersChartInfo> dic)
    {

        // entry : KeyValuePair<int,PlayersChartInfo>  sizepercent 
        playersInfoDic = dic.OrderByDescending(entry => entry.Value.sizePercent)
                         .ToDictionary(pair => pair.Key, pair => pair.Value);
        UpdateChartUi();
        UpdateRank();
    }

    /// <summary>
    /// i counts filled rows and index counts every entry. realValueRank starts at 20 and is
    /// replaced with the local player's zero-based position wherever they appear in the sorted
    /// order.
    /// </summary>
    void UpdateChartUi()
    {
        int i = 0;
        bool isMyPlayerOffList = true;
        PlayersChartInfo myPlayChart = null;
        int realValueRank = 20;
        int index = 0;
        foreach (var item in playersInfoDic)
        {
            if (i < chartList.Count)
            {
                if (item.Value.id == MyinfoData.ID)
                {
                    isMyPlayerOffList = false;
                    myPlayChart = item.Value;
                    realValueRank = index;
                }

                // Players with zero size keep their row but are drawn fully transparent.
                if (item.Value.sizePercent == 0)
                {
                    chartList[i].canvasGroup.alpha = 0;
                }
                else
                {
                    chartList[i].canvasGroup.alpha = 1;
                }

                chartList[i].Rect.gameObject.SetActive(true);

                if (item.Value.id == MyinfoData.ID)
                {
                    chartList[i].NameText.text = MyinfoData.getText(113, GlobalPersistanceData.Instance.CurrentLanguage.Value);
                }
                else
                {
                    chartList[i].NameText.text = item.Value.name;
                }

                chartList[i].SizeText.text = item.Value.sizePercent.ToString() + "%";
                // VIP sprites are used only when the entity has a head transform and a
                // vipSuitIndex below 4.
                if (item.Value.entity.isHeadTransform && item.Value.entity.vipSuitIndex.value < 4)
                {
                    chartList[i].InfoImage.sprite = GetBodySprite(item.Value.bodyID, true, item.Value.entity.vipSuitIndex.value);
                    chartList[i].RankImage.sprite = GetHeadSprite(item.Value.headID, true, item.Value.entity.vipSuitIndex.value);
                }
                else
                {
                    chartList[i].InfoImage.sprite = GetBodySprite(item.Value.bodyID, false, 0);
                    chartList[i].RankImage.sprite = GetHeadSprite(item.Value.headID, false, 0);
                }
                item.Value.targetLength = CaculeBodyWidth(item.Value.sizePercent, i);
                // Rows at or below 1.8 times the minimum width cut names to their first five
                // characters. Substring throws for shorter names, and the empty catch keeps the
                // full name. The local player keeps the localized label.
                if (item.Value.targetLength <= 1.8f * minBodyWidth)
                {
                    try
                    {
                        if(item.Value.id == MyinfoData.ID)
                        {
                            chartList[i].NameText.text = MyinfoData.getText(113, GlobalPersistanceData.Instance.CurrentLanguage.Value);
                        }
                        else
                        {
                            chartList[i].NameText.text = item.Value.name.Substring(0, 5);
                        }
                        
                    }
                    catch (Exception)
                    {
                    }
                }
                i++;
            }
            else
            {
                // Entries past the visible rows are still scanned so that the local player's rank
                // can be found.
                if (item.Value.id == MyinfoData.ID)
                {
                    myPlayChart = item.Value;
                    realValueRank = index;
                }
            }
            index++;
        }

        // isMyPlayerOffList stays true only when the local player is not among the visible rows.
        if (isMyPlayerOffList && myPlayChart != null)
        {
            playerChart.canvasGroup.alpha = 1;
            playerChart.Rect.gameObject.SetActive(true);
            playerChart.SizeText.text = myPlayChart.sizePercent.ToString() + "%";
            // The rank is shown 1-based, so position 7 displays as "8".
            playerChart.RankText.text = (realValueRank + 1) + "";

            if (myPlayChart.entity.isHeadTransform && myPlayChart.entity.vipSuitIndex.value < 4)
            {
                playerChart.InfoImage.sprite = GetBodySprite(myPlayChart.bodyID, true, myPlayChart.entity.vipSuitIndex.value);
                playerChart.RankImage.sprite = GetHeadSprite(myPlayChart.headID, true, myPlayChart.entity.vipSuitIndex.value);
            }
            else
            {
                playerChart.InfoImage.sprite = GetBodySprite(myPlayChart.bodyID, false, 0);
                playerChart.RankImage.sprite = GetHeadSprite(myPlayChart.headID, false, 0);
            }

            // Passes the number of rows filled as the rank, so the width scales against the
            // leader's firstSizePer rather than resetting it.
            myPlayChart.targetLength = CaculeBodyWidth(myPlayChart.sizePercent, i);
            if (myPlayChart.targetLength <= 1.8f * minBodyWidth)
            {
                try
                {
                    playerChart.NameText.text = myPlayChart.name.Substring(0, 5);
                }
                catch (Exception)
                {
                }
            }
        }
        else
        {
            playerChart.canvasGroup.alpha = 0;
        }

        // Hides any rows left unused by this pass.
        for (int j = i; j < chartList.Count; j++)
        {
            chartList[j].Rect.gameObject.SetActive(false);
        }

    }

    public Sprite GetBodySprite(int id, bool isvip, int vipindex)
    {
        Sprite sprite;

        if (isvip)
        {
            sprite = vipBodySprits[vipindex];
        }
        else
        {
            // The index is the last two digits minus one, so id 203 gives index 2. Id 100 gives
            // -1, which is caught here, logged and returned as a null sprite.
            int index = (id % 100) - 1;
            try
            {
                sprite = BodySprits[index];
            }
            catch (Exception)
            {
                Debug.LogError("index ------- " + index);
                sprite = null;
            }
        }
        return sprite;
    }

    public Sprite GetHeadSprite(int id, bool isvip, int vipindex)
    {
        Sprite sprite;
        if (isvip)
        {
            sprite = vipHeadSprits[vipindex];
        }
        else
        {
            // Same index rule as GetBodySprite, but with no catch, so an out-of-range index throws
            // to the caller.
            int index = (id % 100) - 1;
            sprite = HeadSprits[index];
        }
        return sprite;
    }


    /// <summary>
    /// In Battlegrounds, every living player's rank is set to the number of living players. In
    /// other modes, ranks are the 1-based positions in the sorted dictionary. An existing rank is
    /// replaced only when it changes and the entity is still alive.
    /// </summary>
    void UpdateRank()
    {
        int i = 0;
        int livePlayersCount = 0;
        //只有一场多人竞技时，更新rank采用下面方法
        if (GlobalPersistanceData.Instance.CurrentGameModel.Value == GameModel.Battlegrounds)
        {
            livePlayersCount = 0;
            foreach (GameEntity item in players.GetEntities())
            {
                // 存活玩家数目
                if (!item.noHealth.noHealth)
                {
                    livePlayersCount++;
                }
            }
            foreach (GameEntity item in players.GetEntities())
            {
                if (!item.noHealth.noHealth)
                {
                    if (!item.hasRank)
                    {
                        item.AddRank(livePlayersCount);
                    }
                    else
                    {
                        item.ReplaceRank(livePlayersCount);
                    }
                }
            }

            return;
        }
        else
        {
            foreach (var item in playersInfoDic)
            {
                {
                    i++;
                    foreach (GameEntity entity in players.GetEntities())
                    {
                        if (entity.iD.id == item.Value.id)
                        {
                            if (!entity.hasRank)
                            {
                                entity.AddRank(i);
                            }
                            else
                            {
                                if (i != entity.rank.rank && !entity.noHealth.noHealth)
                                    entity.ReplaceRank(i);
                            }
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// The leader's size, cached when the rank 0 row is computed. Later rows divide by it, so the
    /// leader must be processed first in each pass.
    /// </summary>
    float firstSizePer;
    float CaculeBodyWidth(float sizePer, int rank)
    {
        if (rank == 0)
        {
            firstSizePer = sizePer;
            return maxBodyWidth;
        }
        else
        {
            // With a 540 maximum, a 270 minimum and a leader at 40%, a player at 30% gets 405. A
            // player at 10% gets 135, which is raised to 270. If the leader's size is 0, the
            // division gives NaN and the minimum is returned.
            if ((maxBodyWidth * sizePer / firstSizePer) > minBodyWidth)
            {
                return (maxBodyWidth * sizePer / firstSizePer);
            }
            else
            {
                return minBodyWidth;
            }
        }
    }

    void OnDestroy()
    {
        // Only the game-status listener is removed here; the entity group handlers are removed by
        // RemoveListener.
        GameEvent.evtGameCtrl.RemoveListener(gameCtrl);
    }

    void LateUpdate()
    {
    }

    /// <summary>
    /// Show and Hide switch alpha and input together, unlike the game-mode subscription, which
    /// changes only alpha.
    /// </summary>
    void Show()
    {
        canvasGroup.alpha = 1;
        canvasGroup.interactable = true;
        canvasGroup.blocksRaycasts = true;
    }

    void Hide()
    {
        canvasGroup.alpha = 0;
        canvasGroup.interactable = false;
        canvasGroup.blocksRaycasts = false;
    }
}
