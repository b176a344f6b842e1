/*
 * Drives the revive screen shown after the local player dies, reacting to game-state events on
 * GameEvent.evtGameCtrl by showing itself on gotoReviveUI and hiding on revive, game over and the
 * following screens. While shown, an eight-second heart fill countdown runs, a decline button
 * appears after two seconds, and either the countdown ending or the decline button sends
 * gotoGameOverUI. The revive buttons play a rewarded video and turn its result into reviveToGame
 * or gotoGameOverUI. Entitas group handlers keep the kill count, area percentage and killer name
 * texts in sync with the entity whose id matches MyinfoData.ID.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using DarkTonic.MasterAudio;
using DG.Tweening;
using Entitas;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using UniRx;

public class ReviveUICtrl : MonoBehaviour {
    public CanvasGroup cg;

    public Button NoBtn;
    public Button ReviveBtn;
    public Button heartBtn;
    public Text areaText;
    public Text killText;

    public Image HeartImage;

    public Text reviveText;
    private GameContext gamectx;

    /// <summary>
    /// Guards NoBtnClick so that one showing of the screen sends gotoGameOverUI at most once from
    /// the decline button; Show clears it.
    /// </summary>
    private bool isNoBtnClicked = false;
    float time=5;

    /// <summary>
    /// Holds the rounded area percentage written by the hold-size handlers, e.g. a size/maxCount
    /// ratio of 0.123456 becomes 12.35.
    /// </summary>
    private ReactiveProperty<System.Double> sizetorevive = new ReactiveProperty<double>(0);

    /// <summary>
    /// Most subscriptions made here are undone in OnDestroy, since the shared game context and the
    /// static event outlive this component and would otherwise keep calling into destroyed UI.
    /// </summary>
    void Start() {
        gamectx = Contexts.sharedInstance.game;

        gamectx.GetGroup(GameMatcher.AllOf(GameMatcher.Player, GameMatcher.KillCount)).OnEntityAdded += AddKillCount;
        gamectx.GetGroup(GameMatcher.AllOf(GameMatcher.Player, GameMatcher.KillCount)).OnEntityUpdated += UpdateKillCount;

        gamectx.GetGroup(GameMatcher.AllOf(GameMatcher.Player, GameMatcher.HoldSize)).OnEntityAdded += AddHoldSize;
        gamectx.GetGroup(GameMatcher.AllOf(GameMatcher.Player, GameMatcher.HoldSize)).OnEntityUpdated += UpdateHoldSize;

        gamectx.GetGroup(GameMatcher.AllOf(GameMatcher.Player, GameMatcher.KillByWho)).OnEntityAdded += AddKillName;
        gamectx.GetGroup(GameMatcher.AllOf(GameMatcher.Player, GameMatcher.KillByWho)).OnEntityUpdated += UpdateKillName;

        GameEvent.evtGameCtrl.AddListener(Init);

        NoBtn.onClick.AddListener(NoBtnClick);

        heartBtn.onClick.AddListener(ReviveClicked);
        ReviveBtn.onClick.AddListener(ReviveClicked);
    }

    /// <summary>
    /// Stopping the HeartAnim coroutine first keeps the countdown from sending gotoGameOverUI while
    /// the video plays. When the ad is ready the two revive buttons are disabled against repeat
    /// taps; otherwise the loading screen gets the same callback and the buttons stay enabled.
    /// </summary>
    private void ReviveClicked() {
        StopCoroutine("HeartAnim");
        GA_Ctrl.GA_EVENT_GAME_FLOW("GameFlow", "fuhuoye", "yes");
        if (AdMgr.Instance.IsRewardVideoAdLoaded) {
            AdMgr.Instance.ShowReward(CallbackReviveVideo);

            GA_Ctrl.GA_EVENT("ReviveScreen", "ReviveBtn");
            ReviveBtn.interactable = false;
            heartBtn.interactable = false;
        } else {
            AdsLoadingUICtrl.Instance.Show(CallbackReviveVideo);
        }
    }

    /// <summary>
    /// A true ret means the video counts as watched, and reviveToGame makes Init hide this screen;
    /// any other result goes to game over, which also hides it.
    /// </summary>
    private void CallbackReviveVideo(bool ret) {
        if (ret) {
            GameEvent.evtGameCtrl.Invoke(GameStatusType.reviveToGame);

            GA_Ctrl.GA_EVENT("ReviveScreen", "ReviveVideo", "Success");
            GA_Ctrl.GA_EVENT("RV", "ReviveVideo", "Success");
            Debug.LogError("复活成功");
            FlowAnalytics.Instance.GA_EVENT_GAME_FLOW("bg");
        } else {
            GameEvent.evtGameCtrl.Invoke(GameStatusType.gotoGameOverUI);
            Debug.LogError("复活失败");
            GA_Ctrl.GA_EVENT("ReviveScreen", "ReviveVideo", "False");
            FlowAnalytics.Instance.GA_EVENT_GAME_FLOW("bh");
        }
    }


    /// <summary>
    /// Reacts only for the local player, and only once the entity has a NoHealth component whose
    /// flag is false; entities without that component return early. The label is the configured
    /// prefix text plus the share of MapSetting.maxCount held, as a percentage rounded to two
    /// decimals.
    /// </summary>
    private void AddHoldSize(IGroup<GameEntity> group, GameEntity entity, int index, IComponent component) {
        if (entity.iD.id == MyinfoData.ID) {
            if (!entity.hasNoHealth) {
                return;
            }
            if (!entity.noHealth.noHealth) {
                sizetorevive.Value = Math.Round((entity.holdSize.size / MapSetting.maxCount) * 100, 2);
                areaText.text = areaText.GetComponent<TextViewCtrl>().GetConfigString() + Math.Round((entity.holdSize.size / MapSetting.maxCount) * 100, 2) + "%";
            }
        }
    }

    /// <summary>
    /// Same computation as AddHoldSize, run when the HoldSize component is replaced.
    /// </summary>
    private void UpdateHoldSize(IGroup<GameEntity> group, GameEntity entity, int index, IComponent previousComponent, IComponent newComponent) {
        if (entity.iD.id == MyinfoData.ID) {
            if (!entity.hasNoHealth) {
                return;
            }
            if (!entity.noHealth.noHealth) {
                sizetorevive.Value = Math.Round((entity.holdSize.size / MapSetting.maxCount) * 100, 2);
                areaText.text = areaText.GetComponent<TextViewCtrl>().GetConfigString() + Math.Round((entity.holdSize.size / MapSetting.maxCount) * 100, 2) + "%";
            }
        }
    }

    /// <summary>
    /// The label is the configured prefix plus the raw kill count; UpdateKillCount repeats this on
    /// replacement.
    /// </summary>
    private void AddKillCount(IGroup<GameEntity> group, GameEntity entity, int index, IComponent component) {
        if (entity.iD.id == MyinfoData.ID) {
            killText.text = killText.GetComponent<TextViewCtrl>().GetConfigString() + entity.killCount.value.ToString();
        }
    }

    private void UpdateKillCount(IGroup<GameEntity> group, GameEntity entity, int index, IComponent previousComponent, IComponent newComponent) {
        if (entity.iD.id == MyinfoData.ID) {
            killText.text = killText.GetComponent<TextViewCtrl>().GetConfigString() + entity.killCount.value.ToString();
        }
    }

    private void AddKillName(IGroup<GameEntity> group, GameEntity entity, int index, IComponent component) {
        if (entity.iD.id == MyinfoData.ID) {
        }
    }

    /// <summary>
    /// Replace only changes the text while it still contains the ### placeholder, so after the
    /// first substitution later killer updates leave it as is until Hide calls SetID on its
    /// TextViewCtrl.
    /// </summary>
    private void UpdateKillName(IGroup<GameEntity> group, GameEntity entity, int index, IComponent previousComponent, IComponent newComponent) {
        if (entity.iD.id == MyinfoData.ID) {

            reviveText.text = reviveText.text.Replace("###", entity.killByWho.killerName);
        }
    }

    void OnDestroy() {
        gamectx.GetGroup(GameMatcher.AllOf(GameMatcher.Player, GameMatcher.KillCount)).OnEntityAdded -= AddKillCount;
        gamectx.GetGroup(GameMatcher.AllOf(GameMatcher.Player, GameMatcher.KillCount)).OnEntityUpdated -= UpdateKillCount;

        gamectx.GetGroup(GameMatcher.AllOf(GameMatcher.Player, GameMatcher.HoldSize)).OnEntityAdded -= AddHoldSize;
        gamectx.GetGroup(GameMatcher.AllOf(GameMatcher.Player, GameMatcher.HoldSize)).OnEntityUpdated -= UpdateHoldSize;

        gamectx.GetGroup(GameMatcher.AllOf(GameMatcher.Player, GameMatcher.KillByWho)).OnEntityAdded -= AddKillName;
        gamectx.GetGroup(GameMatcher.AllOf(GameMatcher.Player, GameMatcher.KillByWho)).OnEntityUpdated -= UpdateKillName;

        GameEvent.evtGameCtrl.RemoveListener(Init);

        NoBtn.onClick.RemoveListener(NoBtnClick);

        ReviveBtn.onClick.RemoveAllListeners();
    }

    /// <summary>
    /// Maps game-state events to visibility; states not listed leave the screen as it is.
    /// </summary>
    void Init(GameStatusType gameType) {
        switch (gameType) {
            case GameStatusType.none:
                break;
            case GameStatusType.startGame:
                break;
            case GameStatusType.inGaming:
                break;
            case GameStatusType.reviveToGame:
                Hide();
                break;
            case GameStatusType.reStartGame:
                break;
            case GameStatusType.gotoReviveUI:
                Show();
                break;
            case GameStatusType.gotoGameOverUI:
            case GameStatusType.gotoSkinBuyUI:
            case GameStatusType.gotoScoreGuide:
                Hide();
                break;
            default:
                break;
        }
    }

    private void NoBtnClick() {
        if (isNoBtnClicked) return;
        isNoBtnClicked = true;
        GA_Ctrl.GA_EVENT_GAME_FLOW("GameFlow", "fuhuoye", "no");
        // This event also reaches Init on this component, which hides the screen.
        GameEvent.evtGameCtrl.Invoke(GameStatusType.gotoGameOverUI);
        GA_Ctrl.GA_EVENT("ReviveScreen", "NoBtn");
        GA_Ctrl.GA_EVENT_GAME_FLOW("GameFlow", "fuhuoye", "show");
        FlowAnalytics.Instance.GA_EVENT_GAME_FLOW("bi");
    }

    private void TimeOver(float value) {
        if (value >= 0.99f) {
            GameEvent.evtGameCtrl.Invoke(GameStatusType.gotoGameOverUI);
        }
    }
    /// <summary>
    /// Resets per-showing state: the decline button stays hidden until ShowNoBtn reveals it two
    /// seconds later, and the revive buttons, possibly disabled by an earlier ReviveClicked, are
    /// enabled again.
    /// </summary>
    private void Show() {

        cg.alpha = 1;
        cg.blocksRaycasts = true;
        cg.interactable = true;

        isNoBtnClicked = false;
        NoBtn.gameObject.SetActive(false);
        PlayHeartAnim();
        ReviveBtn.interactable = true;
        heartBtn.interactable = true;

        GA_Ctrl.GA_EVENT_GAME_FLOW("GameFlow", "fuhuoye", "show");
        FlowAnalytics.Instance.GA_EVENT_GAME_FLOW("bf");
    }

    /// <summary>
    /// StopHeartAnim stops every coroutine on this component, so a pending ShowNoBtn or countdown
    /// from this showing can no longer fire after hiding.
    /// </summary>
    private void Hide() {

        cg.alpha = 0;
        cg.blocksRaycasts = false;
        cg.interactable = false;

        reviveText.GetComponent<TextViewCtrl>().SetID(63);

        StopHeartAnim();
    }

    private void StopHeartAnim() {
        StopAllCoroutines();
        HeartImage.DOKill();
        MasterAudio.StopAllOfSound("revive");
    }

    /// <summary>
    /// Stopping all coroutines first keeps a repeated Show from running two countdowns. The
    /// coroutines are started by name so ReviveClicked can stop HeartAnim by that name.
    /// </summary>
    private void PlayHeartAnim() {
        StopAllCoroutines();

        StartCoroutine("HeartAnim");
        StartCoroutine("ShowNoBtn");
        MasterAudio.PlaySound3DAtVector3AndForget("revive", Vector3.zero, GlobalPersistanceData.Instance.AudioValue.Value);

    }

    IEnumerator ShowNoBtn() {
        yield return new WaitForSeconds(2);
        NoBtn.gameObject.SetActive(true);

    }

    /// <summary>
    /// The tween empties the heart over 8 seconds while the coroutine waits the same time, then
    /// forces the fill to exactly 0 and, after a further 0.2 seconds, sends gotoGameOverUI, about
    /// 8.2 seconds after Show.
    /// </summary>
    IEnumerator HeartAnim() {
        HeartImage.DOKill();
        HeartImage.fillAmount = 1;
        HeartImage.DOFillAmount(0, 8);

        yield return new WaitForSeconds(8);
        HeartImage.fillAmount = 0;

        yield return new WaitForSeconds(0.2f);

        GameEvent.evtGameCtrl.Invoke(GameStatusType.gotoGameOverUI);
    }
}
