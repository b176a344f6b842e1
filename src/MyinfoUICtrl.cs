/*
 * Shows the local player's kill count, size percentage, best endless-mode record and a progress
 * bar, plus short-lived popups for gains and for skins unlocked by tasks. Start hooks Entitas
 * group events for Player entities with HoldSize or KillCount, and every handler acts only on the
 * entity whose id equals MyinfoData.ID. It also subscribes to the persisted first-player flag and
 * best-size record. The canvas group alpha doubles as visibility state: Show and Hide set it, and
 * NewTaskUnlocked skips work while it is zero.
 */
using System;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using Entitas;
using UnityEngine.Events;
using UnityEngine.UI;
using UniRx;
using StatisticSystem;


public class MyinfoUICtrl : MonoBehaviour {

    public Text bestRecordText;
    public Text mySizePerText;
    public Text MyKillCountText;
    private Contexts ctx;
    public RectTransform sizeTF;
    public RectTransform killTF;
    private GameObject gameFeedBack;

    public RectTransform dataChangePos;

    public Transform parentTrans;

    public Image curProgress;

    public RectTransform skinUnlockHintPos;
    private GameObject goSkinHint;

    public CanvasGroup canvasGroup;
    /// <summary>
    /// Seconds value from ToolsUtil.GetSecondsByCurrentTime, stamped each time Show makes the panel
    /// visible.
    /// </summary>
    public int singleStartTime;
    private IDisposable firstPlayerSubscription;
    private IDisposable bestSizeSubscription;
    void Start () {
        // Both prefabs come from a Resources folder and must be loaded before the handlers
        // registered below can instantiate them.
        gameFeedBack = Resources.Load<GameObject>("HoldSizeUp");
        goSkinHint = Resources.Load<GameObject>("skinunlockhint");
        ctx = Contexts.sharedInstance;
        // These four handlers are removed in OnDestroy with the same matchers, as are the two
        // subscriptions and the listener below; any handler added here needs a matching removal
        // there.
        ctx.game.GetGroup(GameMatcher.AllOf(GameMatcher.Player, GameMatcher.HoldSize)).OnEntityAdded += AddSizePercent;
        ctx.game.GetGroup(GameMatcher.AllOf(GameMatcher.Player, GameMatcher.KillCount)).OnEntityAdded += AddKillCount;
        ctx.game.GetGroup(GameMatcher.AllOf(GameMatcher.Player, GameMatcher.HoldSize)).OnEntityUpdated += UpdateSizePercent;
        ctx.game.GetGroup(GameMatcher.AllOf(GameMatcher.Player, GameMatcher.KillCount)).OnEntityUpdated += UpdateKillCount;

        // The panel shows when the flag is false and hides while it is true, so it stays hidden
        // for as long as NewNoviceUICtrl shows its first-time panel.
        firstPlayerSubscription = GlobalPersistanceData.Instance.firstPlayer.Subscribe(x =>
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
         
        // Rewrites the record label on every change: the text with id 115 in the current language,
        // then the value and a percent sign, e.g. value 12.5 ends in 12.5%.
        bestSizeSubscription = GlobalPersistanceData.Instance.BestSizePercent_Endless.Subscribe(value => bestRecordText.text = MyinfoData.getText(115, GlobalPersistanceData.Instance.CurrentLanguage.Value) + value + "%");
        iPhoneXShow();
        GameEvent.evtUnlockTaskCtrl.AddListener(NewTaskUnlocked);
    }

    /// <summary>
    /// Shows the skin unlocked by a task. taskid is 1-based: task 3 reads entry 2 of
    /// _TaskSuitConfigure. A dynamicid of 0 falls back to the suitid, and both are parsed with
    /// int.Parse, so non-numeric config text throws.
    /// </summary>
    private void NewTaskUnlocked(int taskid)
    {
        //如果自己已死亡
        if (canvasGroup.alpha == 0)
        {
            return;
        }
        //skinunlockhint
        GameObject goItem = Instantiate<GameObject>(goSkinHint);
        Image imgHead = goItem.transform.Find("item/head").GetComponent<Image>();
        SkinItem skinItem = goItem.GetComponent<SkinItem>();
        int dynamicId = int.Parse(MyinfoData.gameData._TaskSuitConfigure[taskid - 1].dynamicid);
        if (dynamicId == 0)
        {
            int commonId = int.Parse(MyinfoData.gameData._TaskSuitConfigure[taskid - 1].suitid);
            skinItem.UpdateCommonHeadItemById(commonId);
        }
        else
        {
            skinItem.UpdateCommonHeadItemById(dynamicId);
        }
        // Parented keeping world position, then scale and local position are reset so the hint
        // lands at skinUnlockHintPos whatever the prefab's own transform.
        goItem.transform.SetParent(parentTrans, true);
        goItem.transform.localScale = Vector3.one;
        goItem.transform.localPosition = skinUnlockHintPos.localPosition;
        StartCoroutine(PlayUnlockTaskAnim(goItem));
    }

    private IEnumerator PlayUnlockTaskAnim(GameObject go)
    {
        yield return new WaitForSeconds(2);
        DestroyObject(go);
    }

    private void iPhoneXShow()
    {
    }

    /// <summary>
    /// Runs when the local entity first gains KillCount: the label reads X plus the count, e.g. X0,
    /// and the count goes to SetBestKillCount.
    /// </summary>
    private void AddKillCount(IGroup<GameEntity> group, GameEntity entity, int index, IComponent component)
    {
        if (entity.iD.id == MyinfoData.ID)
        {
            MyKillCountText.text = "X" + entity.killCount.value.ToString();
            GlobalPersistanceData.SetBestKillCount(entity.killCount.value);
        }
    }

    void AddSizePercent(IGroup<GameEntity> group, GameEntity entity, int index, IComponent component)
    {

        if (entity.iD.id == MyinfoData.ID)
        {
   
        }
    }

   
    /// <summary>
    /// Later kill changes only refresh the label and float a Kill popup.
    /// </summary>
    void UpdateKillCount(IGroup<GameEntity> group, GameEntity entity, int index, IComponent previousComponent, IComponent newComponent)
    {
        if (entity.iD.id == MyinfoData.ID)
        {
            MyKillCountText.text =  "X" + entity.killCount.value.ToString() ;
            ShowFeedBack("Kill");
        }
    }

    /// <summary>
    /// Turns the new held size into a percentage, floats the gain and tweens the progress bar over
    /// 0.2 seconds.
    /// </summary>
    void UpdateSizePercent(IGroup<GameEntity> group, GameEntity entity, int index, IComponent previousComponent, IComponent newComponent)
    {
        if (entity.iD.id == MyinfoData.ID)
        {
            // Reads the previous value back from the label by dropping its last character, the
            // percent sign written below; the label must hold a number plus one suffix character
            // or float.Parse throws.
            string percent = mySizePerText.text.Substring(0, mySizePerText.text.Length - 1);
            float percentF = float.Parse(percent);
            // Example: label 1.5%, size 300 with maxCount 10000 gives 3, a gain of 1.5 and a popup
            // of +1.5%.
            float currentPercent = (float)Math.Round(entity.holdSize.size / MapSetting.maxCount * 100.0f, 2);
            mySizePerText.text =  currentPercent + "%";
            double valueAdd = Math.Round(currentPercent - percentF, 2);
            // The 0.09 floor keeps the first jump from a near-zero label silent; drops in size
            // never show.
            if (percentF > 0.09 && valueAdd > 0)
            {
                ShowFeedBack("+" + valueAdd + "%");
            }

            // Fill is current size over the endless record, floored at 0.45: with record 20, a
            // current 5 gives 0.25 and the bar shows 0.45.
            float localCurrentPercent = currentPercent / GlobalPersistanceData.Instance.BestSizePercent_Endless.Value;
            if (localCurrentPercent < 0.45f)
            {
                localCurrentPercent = 0.45f;
            }
            DOTween.To(() => curProgress.fillAmount, x => curProgress.fillAmount = x, localCurrentPercent, 0.2f);

            switch (GlobalPersistanceData.Instance.CurrentGameModel.Value)
            {
                case GameModel.None:
                {
                }
                    break;
                case GameModel.Endless:
                {
                        if (Math.Round(entity.holdSize.size / MapSetting.maxCount * 100.0f, 2) > GlobalPersistanceData.Instance.BestSizePercent_Endless.Value)
                        {
                        }
                }
                    break;
                case GameModel.Battlegrounds:
                {
                }
                    break;
                case GameModel.Props:
                {
                }
                    break;
                default:
                {
                }
                    break;
            }


        }
    }

    /// <summary>
    /// The HoldSizeUp prefab needs a child named Text with a Text component; the clone sits at
    /// dataChangePos and is destroyed after one second.
    /// </summary>
    void ShowFeedBack(string data)
    {
        GameObject clone = Instantiate<GameObject>(gameFeedBack);
        clone.transform.SetParent(parentTrans, true);
        clone.transform.localScale = Vector3.one;
        clone.transform.localPosition = dataChangePos.localPosition;
        clone.transform.Find("Text").GetComponent<Text>().text = data;
        StartCoroutine(PlayDataChangeAnim(clone));
    }

    private IEnumerator PlayDataChangeAnim(GameObject go)
    {
        yield return new WaitForSeconds(1);
        DestroyObject(go);
    }

    /// <summary>
    /// Relies on Start having run, since ctx and both subscriptions are assigned only there.
    /// </summary>
    void OnDestroy()
    {
        ctx.game.GetGroup(GameMatcher.AllOf(GameMatcher.Player, GameMatcher.HoldSize)).OnEntityAdded -= AddSizePercent;
        ctx.game.GetGroup(GameMatcher.AllOf(GameMatcher.Player, GameMatcher.KillCount)).OnEntityAdded -= AddKillCount;
        ctx.game.GetGroup(GameMatcher.AllOf(GameMatcher.Player, GameMatcher.HoldSize)).OnEntityUpdated -= UpdateSizePercent;
        ctx.game.GetGroup(GameMatcher.AllOf(GameMatcher.Player, GameMatcher.KillCount)).OnEntityUpdated -= UpdateKillCount;
        firstPlayerSubscription.Dispose();
        bestSizeSubscription.Dispose();
        GameEvent.evtUnlockTaskCtrl.RemoveListener(NewTaskUnlocked);
    }

    #region myget

    private void Show()
    {
        singleStartTime = ToolsUtil.GetSecondsByCurrentTime();
        canvasGroup.alpha = 1;
        canvasGroup.interactable = true;
        canvasGroup.blocksRaycasts = true;
    }

    /// <summary>
    /// Hides without deactivating the object, so the subscriptions and handlers keep running;
    /// NewTaskUnlocked reads alpha 0 as hidden.
    /// </summary>
    private void Hide()
    {
        canvasGroup.alpha = 0;
        canvasGroup.interactable = false;
        canvasGroup.blocksRaycasts = false;
    }

    #endregion
}
