/*
 * Runs the egg-draw panel, where a player spends coins or watches a rewarded video to draw a
 * random egg; the draw unlocks a skin, adds egg score and plays an opening animation. Start hides
 * the panel, shows the coin cost, and subscribes to the coin count and to video availability to
 * refresh the red-point badge. The video path goes through the ad callback and then the static
 * evtTwistEggVideo event, whose listener here does the draw and counts it toward the daily limit
 * of three. The coin path draws directly. Both paths end in EggAnim, which calls EggInit to reset
 * the visuals and pick the visible action button again.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using System.Collections;
using System.Collections.Generic;
using DarkTonic.MasterAudio;
using UniRx;


public class EggAwardCtrl : MonoBehaviour
{
    public Button CloseBtn;
    public Button OpenBtn;
    public Button GetBtn;
    public Image EggImage;
    public Image GoodImage;

    public Text numText;
    public Image iconImage;

    public CanvasGroup cg;

    public Image pointImage;

    public Sprite EggOpen;
    public Sprite EggRestart;

    public RectTransform OpenEggRect;
    public CanvasGroup OpenEggCG;
    public RectTransform OpenEggEndPos;
    public RectTransform OpenEggStartPos;

    /// <summary>
    /// Prize sprites, looked up by an asset name equal to the awarded skin ID.
    /// </summary>
    public List<Sprite> SkinList;

    public Button videoBtn;
    public Button coinLackBtn;
    public Transform hint;
    public Text hintText;

    public Button skinCloseBtn;

    bool isGeting;
    Tweener tweener;
    /// <summary>
    /// Held so OnDestroy can end the coin-count subscription that refreshes the red point.
    /// </summary>
    System.IDisposable coinSubscription;
    System.IDisposable videoSubscription;

    void Start()
    {
        init();

        // The cost config value is parsed to an int and back, so the label and the hint show the
        // same cost that a purchase deducts.
        hintText.text = int.Parse(MyinfoData.getEggAwardCostConfigure("金币").GetValue).ToString();
        numText.text = int.Parse(MyinfoData.getEggAwardCostConfigure("金币").GetValue).ToString();

        CloseBtn.onClick.AddListener(Hide);
        OpenBtn.onClick.AddListener(Show);

        skinCloseBtn.onClick.AddListener(ShowFromSkin);

        // Each change of the coin count re-evaluates the badge, so coins earned or spent elsewhere
        // update it even while the panel is closed.
        coinSubscription = GlobalPersistanceData.Instance.CoinCount.Subscribe(x =>
        {
            UpdatePointImageStatu();
        });

        videoSubscription = IAP_Ad.IsVideoADPlayable.Subscribe(value =>
        {
            UpdatePointImageStatu();
        });

        GetBtn.onClick.AddListener(OnGetBtnClick);
        videoBtn.onClick.AddListener(OnVideoBtnClick);
        // The event is static; clearing it first keeps a single draw listener even if this
        // component starts more than once.
        UIEvent.evtTwistEggVideo.RemoveAllListeners();
        UIEvent.evtTwistEggVideo.AddListener(delegate (bool x)
        {
            // Stops the yoyo pulse that UpdateUIShow put on the video button and restores its
            // size.
            videoBtn.GetComponent<RectTransform>().DOKill();
            videoBtn.GetComponent<RectTransform>().localScale = Vector3.one;

            if (x)
            {
                GA_Ctrl.GA_EVENT("Twisted eggs", "video", "success");
                GoodImage.sprite = GetAwardSprite(GetEggAwardID());
                StopAllCoroutines();
                StartCoroutine(EggAnim());
                MasterAudio.PlaySound3DAtVector3AndForget("Egg", Vector3.zero, GlobalPersistanceData.Instance.AudioValue.Value);
                // Only a successful video draw raises the daily count; coin draws do not, so the
                // limit of three applies to video draws alone.
                GlobalPersistanceData.SeteggCountEveryDay(GlobalPersistanceData.Instance.eggCountEveryDay.Value + 1);

            }
            else
            {
                GA_Ctrl.GA_EVENT("Twisted eggs", "video", "failed");
            }
        });
    }

    /// <summary>
    /// Shows the red point when a video draw is left today (under 3, a video ready and eggs left)
    /// or coins cover the cost with eggs left.
    /// </summary>
    void UpdatePointImageStatu()
    {
        // The stored day is compared with today. On a new day the method resets the stored day and
        // the count, then calls itself once more, which now takes the same-day branch.
        if (System.DateTime.Today == GlobalPersistanceData.Instance.eggGetDay.Value)
        {
            // Example: with two video draws today, a video ready and eggs left, the badge lights;
            // after a third draw the count is 3, and only the coin test can light it.
            if (GlobalPersistanceData.Instance.eggCountEveryDay.Value < 3 && IAP_Ad.IsVideoADPlayable.Value && GlobalPersistanceData.Instance.EggList.Count > 0)
            {
                if (pointImage)
                {
                    pointImage.enabled = true;
                }
            }
            else if (GlobalPersistanceData.Instance.CoinCount.Value >= int.Parse(MyinfoData.getEggAwardCostConfigure("金币").GetValue) && GlobalPersistanceData.Instance.EggList.Count > 0)
            {
                pointImage.enabled = true;
            }
            else
            {
                pointImage.enabled = false;
            }
        }
        else
        {
            GlobalPersistanceData.SetEggGetDay(System.DateTime.Today);
            GlobalPersistanceData.SeteggCountEveryDay(0);
            UpdatePointImageStatu();
        }
    }

    void init()
    {
        // The panel starts hidden and ignores input until Show or ShowFromSkin fades it in.
        cg.alpha = 0;
        cg.interactable = false;
        cg.blocksRaycasts = false;
        pointImage.enabled = false;
    }

    /// <summary>
    /// Returns the panel to its pre-draw state: stops the pulses, any running EggAnim and its
    /// tweens, restores the whole egg, hides the opened egg and moves it back, and shrinks the
    /// prize to zero so EggAnim can grow it.
    /// </summary>
    void Reset()
    {
        GetBtn.GetComponent<RectTransform>().DOKill();
        GetBtn.GetComponent<RectTransform>().localScale = Vector3.one;
        videoBtn.GetComponent<RectTransform>().DOKill();
        videoBtn.GetComponent<RectTransform>().localScale = Vector3.one;

        // Stopping the coroutine first keeps a half-run EggAnim from hiding the egg after it is
        // restored.
        StopAllCoroutines();
        EggImage.rectTransform.DOKill();
        EggImage.rectTransform.localScale = Vector3.one;
        EggImage.rectTransform.localRotation = Quaternion.identity;
        EggImage.enabled = true;

        OpenEggCG.DOKill();
        OpenEggCG.alpha = 0;

        OpenEggRect.DOKill();
        OpenEggRect.position = OpenEggStartPos.position;
        GoodImage.rectTransform.localScale = Vector3.zero;

        videoBtn.interactable = true;
        GetBtn.interactable = true;
    }

    void Show()
    {
        cg.DOFade(1f, 0.5f);
        cg.interactable = true;
        cg.blocksRaycasts = true;
        videoBtn.interactable = true;
        GetBtn.interactable = true;
        // EggInit resets the visuals and picks which action button to show for the current day,
        // coins and eggs.
        EggInit();

    }

    void ShowFromSkin()
    {
        // Opens only when a video can play, skinToEggDay is clear and fewer than three video draws
        // happened today. Setting the flag keeps later closes of the skin screen from reopening
        // the panel while it stays set.
        if (IAP_Ad.IsVideoADPlayable.Value)
        {
            if (!GlobalPersistanceData.Instance.skinToEggDay.Value && GlobalPersistanceData.Instance.eggCountEveryDay.Value < 3)
            {
                cg.DOFade(1f, 0.5f);
                cg.interactable = true;
                cg.blocksRaycasts = true;
                GlobalPersistanceData.SetSkinToEggDay(true);
                EggInit();
            }
        }
    }

    /// <summary>
    /// Picks one visible action: video button first while daily video draws and eggs remain, else
    /// the coin button if affordable with eggs left, else the coin-lack button.
    /// </summary>
    void UpdateUIShow()
    {
        // Same daily rollover as UpdatePointImageStatu, applied before the button is picked.
        if (System.DateTime.Today == GlobalPersistanceData.Instance.eggGetDay.Value)
        {
            if (GlobalPersistanceData.Instance.eggCountEveryDay.Value < 3 && IAP_Ad.IsVideoADPlayable.Value && GlobalPersistanceData.Instance.EggList.Count > 0)
            {
                videoBtn.gameObject.SetActive(true);
                hint.gameObject.SetActive(true);
                GetBtn.gameObject.SetActive(false);
                coinLackBtn.gameObject.SetActive(false);
                // The pulse loops forever, so Reset must kill it before the next call starts
                // another one; otherwise tweens stack on the same transform.
                videoBtn.GetComponent<RectTransform>().DOScale(1.2f, 0.5f).SetLoops(-1, LoopType.Yoyo);
            }
            else if (GlobalPersistanceData.Instance.CoinCount.Value >= int.Parse(MyinfoData.getEggAwardCostConfigure("金币").GetValue) && GlobalPersistanceData.Instance.EggList.Count > 0)
            {
                videoBtn.gameObject.SetActive(false);
                hint.gameObject.SetActive(false);
                GetBtn.gameObject.SetActive(true);
                coinLackBtn.gameObject.SetActive(false);
                GetBtn.GetComponent<RectTransform>().DOScale(1.2f, 0.5f).SetLoops(-1, LoopType.Yoyo);
            }
            else
            {
                videoBtn.gameObject.SetActive(false);
                hint.gameObject.SetActive(false);
                GetBtn.gameObject.SetActive(false);
                coinLackBtn.gameObject.SetActive(true);
            }
        }
        else
        {
            GlobalPersistanceData.SetEggGetDay(System.DateTime.Today);
            GlobalPersistanceData.SeteggCountEveryDay(0);
            UpdateUIShow();
        }


    }
    void EggInit()
    {
        Reset();
        UpdateUIShow();
    }

    void SetGetStatu(bool canGet)
    {
        if (canGet)
        {
            GetBtn.interactable = true;
            GetBtn.GetComponent<RectTransform>().DOScale(1.2f, 0.5f).SetLoops(-1, LoopType.Yoyo);
            GetBtn.onClick.RemoveListener(OnGetBtnClick);
        }
        else
        {
            GetBtn.interactable = false;
        }
    }

    void OnGetBtnClick()
    {
        GA_Ctrl.GA_EVENT("Twisted eggs", "coin", "success");
        // Disabling the button at once blocks a second purchase while the animation runs; Reset
        // enables it again.
        GetBtn.interactable = false;
        GetBtn.GetComponent<RectTransform>().DOKill();
        GetBtn.GetComponent<RectTransform>().localScale = Vector3.one;
        // Coins are deducted before the draw, using the same configured cost shown on the label.
        GlobalPersistanceData.CostCoin(int.Parse(MyinfoData.getEggAwardCostConfigure("金币").GetValue));
        GoodImage.sprite = GetAwardSprite(GetEggAwardID());
        // Stopping coroutines first ends any earlier EggAnim, so two animations never drive the
        // egg at once.
        StopAllCoroutines();
        StartCoroutine(EggAnim());
        MasterAudio.PlaySound3DAtVector3AndForget("Egg", Vector3.zero, GlobalPersistanceData.Instance.AudioValue.Value);
    }


    void OnVideoBtnClick()
    {
        // The button stays disabled until the ad callback returns, so one click starts at most one
        // ad.
        videoBtn.interactable = false;
        Debug.LogError("video click");
        GA_Ctrl.GA_EVENT("Twisted eggs", "video", "click");
        if (IAP_Ad.IsVideoADPlayable.Value)
        {
            Debug.Log("show video");
            // The callback only forwards the result to the static event; the draw itself happens
            // in the listener added in Start.
            AdMgr.Instance.ShowReward((ret) =>
            {
                videoBtn.interactable = true;
                if (ret)
                {
                    UIEvent.evtTwistEggVideo.Invoke(true);
                    Debug.LogError("可以试用皮肤成功");
                }
                else
                {
                    UIEvent.evtTwistEggVideo.Invoke(false);
                    Debug.LogError("试用皮肤失败");
                }
            });
        }
        else
        {
            Debug.Log("no video can show");
        }
    }

    /// <summary>
    /// 获得随机出来的蛋种类
    /// 然后获得这个蛋的皮肤ID
    /// </summary>
    /// <returns></returns>
    string GetEggAwardID()
    {
        string skinId = string.Empty;
        // With no eggs left, an empty ID is returned and nothing is recorded, unlocked or scored.
        if (GlobalPersistanceData.Instance.EggList.Count == 0)
        {
            Debug.LogError("没蛋了");
            return skinId;
        }
        string eggId = GetRandomEggID();
        Debug.LogError(eggId);
        // Records the drawn egg, unlocks the skin it awards and adds score by that skin's quality.
        GlobalPersistanceData.AddEggBuyList(eggId);
        skinId = MyinfoData.getEggAwardConfigure(eggId).AwardID;
        Debug.LogError("skinId" + skinId);
        GlobalPersistanceData.UnLockSkin(int.Parse(skinId));
        AddEggScore(int.Parse(skinId));

        // Indexes the mission order list by the current mission value; the egg-count mission event
        // fires only when that entry's order is mission9.
        if (GlobalPersistanceData.Instance.MissionOrderList[GlobalPersistanceData.Instance.CurrentMission.Value].Order == "mission9")
        {
            EventMission.evtAddEggCount.Invoke(1);
        }
        return skinId;
    }

    string GetRandomEggID()
    {
        string id = string.Empty;
        // Random.Range with int arguments excludes the upper bound, so the roll runs from 1 to 100
        // inclusive.
        int roll = UnityEngine.Random.Range(1, 101);
        int generalPer = int.Parse(MyinfoData.getEggAwardPercentConfigure().generalAwardPer);
        int highPer = int.Parse(MyinfoData.getEggAwardPercentConfigure().highAwardPer);
        int rarePer = int.Parse(MyinfoData.getEggAwardPercentConfigure().rareAwardPer);
        int epicPer = int.Parse(MyinfoData.getEggAwardPercentConfigure().epicAwardPer);

        // The four percentages form consecutive bands. Example with 60, 25, 10 and 5: a roll of 70
        // is above 60 and at most 85, so it falls in the high band, and rolls from 96 to 100 fall
        // in the epic band.
        if (roll > 0 && roll <= generalPer)
        {
            Debug.LogError(1);
            // An empty tier falls back to the other tiers in a fixed order; the ID stays empty
            // only if all four tier lists are empty.
            if (GlobalPersistanceData.Instance.EggGeneralList.Count > 0)
            {
                id = GlobalPersistanceData.Instance.EggGeneralList[UnityEngine.Random.Range(0, GlobalPersistanceData.Instance.EggGeneralList.Count)];
            }
            else if (GlobalPersistanceData.Instance.EggHighList.Count > 0)
            {
                id = GlobalPersistanceData.Instance.EggHighList[UnityEngine.Random.Range(0, GlobalPersistanceData.Instance.EggHighList.Count)];
            }
            else if (GlobalPersistanceData.Instance.EggRareList.Count > 0)
            {
                id = GlobalPersistanceData.Instance.EggRareList[UnityEngine.Random.Range(0, GlobalPersistanceData.Instance.EggRareList.Count)];
            }
            else if (GlobalPersistanceData.Instance.EggEpicList.Count > 0)
            {
                id = GlobalPersistanceData.Instance.EggEpicList[UnityEngine.Random.Range(0, GlobalPersistanceData.Instance.EggEpicList.Count)];
            }

        }
        else if (roll > generalPer && roll <= generalPer + highPer)
        {
            Debug.LogError(2);
            if (GlobalPersistanceData.Instance.EggHighList.Count > 0)
            {
                id = GlobalPersistanceData.Instance.EggHighList[UnityEngine.Random.Range(0, GlobalPersistanceData.Instance.EggHighList.Count)];
            }
            else if (GlobalPersistanceData.Instance.EggGeneralList.Count > 0)
            {
                id = GlobalPersistanceData.Instance.EggGeneralList[UnityEngine.Random.Range(0, GlobalPersistanceData.Instance.EggGeneralList.Count)];
            }
            else if (GlobalPersistanceData.Instance.EggRareList.Count > 0)
            {
                id = GlobalPersistanceData.Instance.EggRareList[UnityEngine.Random.Range(0, GlobalPersistanceData.Instance.EggRareList.Count)];
            }
            else if (GlobalPersistanceData.Instance.EggEpicList.Count > 0)
            {
                id = GlobalPersistanceData.Instance.EggEpicList[UnityEngine.Random.Range(0, GlobalPersistanceData.Instance.EggEpicList.Count)];
            }

        }
        else if (roll > generalPer + highPer && roll <= generalPer + highPer + rarePer)
        {
            Debug.LogError(3);
            if (GlobalPersistanceData.Instance.EggRareList.Count > 0)
            {
                id = GlobalPersistanceData.Instance.EggRareList[UnityEngine.Random.Range(0, GlobalPersistanceData.Instance.EggRareList.Count)];
            }
            else if (GlobalPersistanceData.Instance.EggHighList.Count > 0)
            {
                id = GlobalPersistanceData.Instance.EggHighList[UnityEngine.Random.Range(0, GlobalPersistanceData.Instance.EggHighList.Count)];
            }
            else if (GlobalPersistanceData.Instance.EggGeneralList.Count > 0)
            {
                id = GlobalPersistanceData.Instance.EggGeneralList[UnityEngine.Random.Range(0, GlobalPersistanceData.Instance.EggGeneralList.Count)];
            }
            else if (GlobalPersistanceData.Instance.EggEpicList.Count > 0)
            {
                id = GlobalPersistanceData.Instance.EggEpicList[UnityEngine.Random.Range(0, GlobalPersistanceData.Instance.EggEpicList.Count)];
            }

        }
        else if (roll > generalPer + highPer + rarePer && roll <= generalPer + highPer + rarePer + epicPer)
        {
            Debug.LogError(4);
            if (GlobalPersistanceData.Instance.EggEpicList.Count > 0)
            {
                id = GlobalPersistanceData.Instance.EggEpicList[UnityEngine.Random.Range(0, GlobalPersistanceData.Instance.EggEpicList.Count)];
            }
            else if (GlobalPersistanceData.Instance.EggRareList.Count > 0)
            {
                id = GlobalPersistanceData.Instance.EggRareList[UnityEngine.Random.Range(0, GlobalPersistanceData.Instance.EggRareList.Count)];
            }
            else if (GlobalPersistanceData.Instance.EggHighList.Count > 0)
            {
                id = GlobalPersistanceData.Instance.EggHighList[UnityEngine.Random.Range(0, GlobalPersistanceData.Instance.EggHighList.Count)];
            }
            else if (GlobalPersistanceData.Instance.EggGeneralList.Count > 0)
            {
                id = GlobalPersistanceData.Instance.EggGeneralList[UnityEngine.Random.Range(0, GlobalPersistanceData.Instance.EggGeneralList.Count)];
            }

        }

        // A roll above the sum of all four percentages matches no band and returns an empty ID.
        return id;
    }

    /// <summary>
    /// 根据不同的品质，加上不同的星星数
    /// </summary>
    /// <param name="skinId">Skin identifier</param>
    void AddEggScore(int skinId)
    {
        SkinQuality skinQuality = SkinQuality.None;
        // The leading digit of the skin ID picks the table: 1 for head, 2 for area, 3 for path.
        // For example, 2015 is looked up as an area skin, and any other leading digit leaves the
        // quality None for the score lookup.
        if (skinId.ToString().Substring(0, 1) == "1")
        {
            skinQuality = GlobalPersistanceData.GetHeadSkin(skinId).skinQuality;
        }
        else if (skinId.ToString().Substring(0, 1) == "2")
        {
            skinQuality = GlobalPersistanceData.GetAreaSkin(skinId).skinQuality;
        }
        else if (skinId.ToString().Substring(0, 1) == "3")
        {
            skinQuality = GlobalPersistanceData.GetPathSkin(skinId).skinQuality;
        }

        GlobalPersistanceData.AddEggScore(MyinfoData.getEggLevelScore(skinQuality));
    }

    /// <summary>
    /// Matches by sprite asset name; with no match null is returned.
    /// </summary>
    Sprite GetAwardSprite(string id)
    {
        Sprite spriteGetted = null;
        // A linear scan returns the first sprite whose name equals the ID.
        for (int i = 0; i < SkinList.Count; i++)
        {
            if (SkinList[i].name == id)
            {
                spriteGetted = SkinList[i];
                break;
            }
        }
        return spriteGetted;
    }

    IEnumerator EggAnim()
    {
        // After 0.1 s the egg shakes and shrinks to 0.8 over 1.6 s, then is hidden as the opened
        // egg appears. 0.2 s later the opened egg fades and slides to its end point over 0.8 s
        // while the prize grows to full size over 1 s. 3 s after that EggInit resets the panel,
        // about 4.9 s in all.
        yield return new WaitForSeconds(0.1f);

        // The punch rotation loops without end, so the DOKill after the wait is what stops it.
        EggImage.rectTransform.DOPunchRotation(Vector3.one * 25f, 3f, 10, 1).SetLoops(-1, LoopType.Restart);
        EggImage.rectTransform.DOScale(0.8f, 1.6f);
        yield return new WaitForSeconds(1.6f);
        EggImage.rectTransform.DOKill();
        EggImage.rectTransform.localScale = Vector3.one;
        EggImage.enabled = false;
        OpenEggCG.alpha = 1;

        yield return new WaitForSeconds(0.2f);
        OpenEggCG.DOFade(0, 0.8f);
        OpenEggRect.DOMove(OpenEggEndPos.position, 0.8f);
        GoodImage.rectTransform.DOScale(1f, 1f);

        yield return new WaitForSeconds(3f);
        EggInit();

    }
    void Hide()
    {
        // Killing the fade first keeps an unfinished fade-in from raising alpha after it is set to
        // zero; Reset then clears any draw in progress.
        cg.DOKill();
        cg.alpha = 0;
        cg.interactable = false;
        cg.blocksRaycasts = false;
        Reset();
    }

    void OnDestroy()
    {
        // The event is static, so the listener capturing this panel must go when the panel is
        // destroyed; so must the subscriptions that update its red point.
        UIEvent.evtTwistEggVideo.RemoveAllListeners();
        coinSubscription?.Dispose();
        videoSubscription?.Dispose();
    }

}
