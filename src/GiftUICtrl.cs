/*
 * Plays a box-opening reward sequence for purchased egg bundles. UIEvent.evtGift delivers the
 * bundle size, and ActionContentImage hides the shop canvas, shows this one and starts GiftAnim
 * for the box matching that size. When the animation ends, Deal draws one random egg award per
 * content image. Each draw records the egg, unlocks its skin, adds egg score and may advance a
 * mission counter, and then the skin's sprite is looked up by name. Reset returns the box images
 * to their resting places, while the drawn contents stay visible until Hide.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class GiftUICtrl : MonoBehaviour
{
    /// <summary>
    /// Shop panel that is hidden while this panel is shown.
    /// </summary>
    public CanvasGroup shopCg;
    public CanvasGroup cg;
    public Button CloseBtn;

    public GameObject main;

    /// <summary>
    /// tips and tipsOpen mark the resting positions that Reset moves the closed and opened box
    /// images back to.
    /// </summary>
    public Image tips;
    public Image gift_1;
    public Image gift_2;
    public Image gift_3;

    public CanvasGroup giftCg_1;
    public CanvasGroup giftCg_2;
    public CanvasGroup giftCg_3;

    public Image tipsOpen;
    public Image giftOpen_1;
    public Image giftOpen_2;
    public Image giftOpen_3;

    public CanvasGroup giftOpenCg_1;
    public CanvasGroup giftOpenCg_2;
    public CanvasGroup giftOpenCg_3;

    public CanvasGroup openCg;

    /// <summary>
    /// Each list holds one image per award in the matching box, so its length sets how many eggs
    /// that box draws.
    /// </summary>
    public List<Image> ContentImage_1;
    public List<Image> ContentImage_2;
    public List<Image> ContentImage_3;

    public CanvasGroup ContentCg_1;
    public CanvasGroup ContentCg_2;
    public CanvasGroup ContentCg_3;

    /// <summary>
    /// Award sprites, matched by sprite name against skin ids.
    /// </summary>
    public List<Sprite> SkinList;

    void Start()
    {
        // Starts hidden; only evtGift makes it visible.
        cg.alpha = 0;
        UIEvent.evtGift.AddListener(ActionContentImage);
        CloseBtn.onClick.AddListener(() =>
        {
            Hide();
        });
    }

    private void ActionContentImage(int bundle)
    {
        shopCg.alpha = 0;
        shopCg.interactable = false;
        shopCg.blocksRaycasts = false;
        cg.alpha = 1;
        cg.interactable = true;
        cg.blocksRaycasts = true;
        // Bundle sizes 3, 10 and 15 map to boxes 1, 2 and 3. Any other size shows the panel with
        // no box and no animation.
        switch (bundle)
        {
            case 3:
                giftCg_1.alpha = 1;
                giftOpenCg_1.alpha = 1;
                // Stops any earlier GiftAnim coroutine before a new one starts.
                StopAllCoroutines();
                StartCoroutine(GiftAnim(1, gift_1, giftOpen_1));
                break;
            case 10:
                giftCg_2.alpha = 1;
                giftOpenCg_2.alpha = 1;
                StopAllCoroutines();
                StartCoroutine(GiftAnim(2, gift_2, giftOpen_2));
                break;
            case 15:
                giftCg_3.alpha = 1;
                giftOpenCg_3.alpha = 1;
                StopAllCoroutines();
                StartCoroutine(GiftAnim(3, gift_3, giftOpen_3));
                break;

            default:
                break;
        }
    }

    /// <summary>
    /// Draws one egg and applies it to saved data. When EggList is empty it returns an empty id and
    /// changes nothing. Otherwise the drawn egg is added to the bought list, its award skin id is
    /// unlocked and scored, and on mission9 the egg counter rises by one.
    /// </summary>
    string GetEggAwardID()
    {
        string skinId = string.Empty;
        if (GlobalPersistanceData.Instance.EggList.Count == 0)
        {
            Debug.LogError("没蛋了");
            return skinId;
        }
        string eggId = GetRandomEggID();
        GlobalPersistanceData.AddEggBuyList(eggId);
        skinId = MyinfoData.getEggAwardConfigure(eggId).AwardID;
        GlobalPersistanceData.UnLockSkin(int.Parse(skinId));
        AddEggScore(int.Parse(skinId));
        // The current mission is looked up in MissionOrderList using the CurrentMission index.
        if (GlobalPersistanceData.Instance.MissionOrderList[GlobalPersistanceData.Instance.CurrentMission.Value].Order == "mission9") {
            EventMission.evtAddEggCount.Invoke(1);
        }
        return skinId;
    }

    string GetRandomEggID()
    {
        string id = string.Empty;
        // The integer overload of Random.Range excludes its maximum, so roll is 1 to 100.
        int roll = UnityEngine.Random.Range(1, 101);
        int generalAwardPer = int.Parse(MyinfoData.getEggAwardPercentConfigure().generalAwardPer);
        int highAwardPer = int.Parse(MyinfoData.getEggAwardPercentConfigure().highAwardPer);
        int rareAwardPer = int.Parse(MyinfoData.getEggAwardPercentConfigure().rareAwardPer);
        int epicAwardPer = int.Parse(MyinfoData.getEggAwardPercentConfigure().epicAwardPer);

        // These are cumulative thresholds. With percentages 60, 25, 10 and 5 the steps are 60, 85,
        // 95 and 100, so a roll of 90 lands in the rare band (86 to 95).
        int step1 = generalAwardPer;
        int step2 = generalAwardPer + highAwardPer;
        int step3 = generalAwardPer + highAwardPer + rareAwardPer;
        int step4 = generalAwardPer + highAwardPer + rareAwardPer + epicAwardPer;

        // Each band prefers its own tier list and falls back to the other tiers in a fixed order
        // when that list is empty. id stays empty if all four lists are empty, or if roll exceeds
        // step4, which happens when the percentages total under 100.
        if (roll > 0 && roll <= step1)
        {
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
        else if (roll > step1 && roll <= step2)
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
        else if (roll > step2 && roll <= step3)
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
        else if (roll > step3 && roll <= step4)
        {
            Debug.LogError(4);
            // The epic band falls back downward through rare, high and general.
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
        return id;
    }

    void AddEggScore(int skinId)
    {
        SkinQuality quality = SkinQuality.None;
        // The leading digit of the skin id picks the table: 1 for head, 2 for area, 3 for path, so
        // 2005 reads the area skin. Any other leading digit leaves quality at None, which is still
        // passed to the score lookup.
        if (skinId.ToString().Substring(0, 1) == "1")
        {
            quality = GlobalPersistanceData.GetHeadSkin(skinId).skinQuality;
        }
        else if (skinId.ToString().Substring(0, 1) == "2")
        {
            quality = GlobalPersistanceData.GetAreaSkin(skinId).skinQuality;
        }
        else if (skinId.ToString().Substring(0, 1) == "3")
        {
            quality = GlobalPersistanceData.GetPathSkin(skinId).skinQuality;
        }
        
        GlobalPersistanceData.AddEggScore(MyinfoData.getEggLevelScore(quality));
    }

    /// <summary>
    /// Linear search by sprite name; with no match, a newly constructed Sprite is returned instead.
    /// </summary>
    Sprite GetAwardSprite(string id)
    {
        Sprite sprite = new Sprite();
        for (int i = 0; i < SkinList.Count; i++)
        {
            if (SkinList[i].name == id)
            {
                sprite = SkinList[i];
                break;
            }
        }
        return sprite;
    }

    /// <summary>
    /// Clears the content groups too, since Reset leaves the last drawn awards visible.
    /// </summary>
    void Hide()
    {
        cg.alpha = 0;
        cg.interactable = false;
        cg.blocksRaycasts = false;
        ContentCg_1.alpha = 0;
        ContentCg_2.alpha = 0;
        ContentCg_3.alpha = 0;
    }

    /// <summary>
    /// The steps run as chained tween callbacks, so the coroutine itself ends after starting the
    /// first tween and the rest proceeds without it.
    /// </summary>
    IEnumerator GiftAnim(int box, Image gift, Image giftOpen)
    {
        // Clears awards left from a previous opening before this one starts.
        ContentCg_1.alpha = 0;
        ContentCg_2.alpha = 0;
        ContentCg_3.alpha = 0;
        yield return new WaitForSeconds(0.1f);
        // Moves the closed box up by half the height of main over 1 s; for example, a main that is
        // 800 high puts it at (0, 400).
        gift.rectTransform.DOAnchorPos(Vector3.up * (main.gameObject.GetComponent<RectTransform>().rect.height / 2), 1).OnComplete(() =>
        {
            // This shake loops forever and only stops when DOKill runs after the 1.6 s shrink to
            // 0.8 scale.
            gift.rectTransform.DOPunchRotation(Vector3.one * 25, 3f, 10, 1).SetLoops(-1);
            gift.rectTransform.DOScale(0.8f, 1.6f).OnComplete(() =>
            {
                // Kills the looping shake and any other tween on the box before restoring scale
                // and hiding the closed image.
                gift.rectTransform.DOKill();
                gift.rectTransform.localScale = Vector3.one;
                gift.enabled = false;
                // openCg flashes to full and fades out over 0.8 s while the opened box slides left
                // by half the width of main.
                openCg.alpha = 1;
                openCg.DOFade(0, 0.8f);
                giftOpen.rectTransform.DOAnchorPos(Vector3.left * (main.gameObject.GetComponent<RectTransform>().rect.width / 2), 0.8f).OnComplete(() =>
                {
                    // box is the 1-to-3 number from ActionContentImage, not the bundle size.
                    switch (box)
                    {
                        case 1:
                            Deal(ContentCg_1, ContentImage_1);
                            break;
                        case 2:
                            Deal(ContentCg_2, ContentImage_2);
                            break;
                        case 3:
                            Deal(ContentCg_3, ContentImage_3);
                            break;

                        default:
                            break;
                    }
                    // Runs after Deal so the awards are placed before the boxes are put back.
                    Reset(gift, giftOpen);
                });
            });
        });
    }

    /// <summary>
    /// Shows the content group and draws a separate award for each image; every draw changes saved
    /// data through GetEggAwardID.
    /// </summary>
    void Deal(CanvasGroup contentCg, List<Image> contentImages)
    {
        contentCg.alpha = 1;
        for (int i = 0; i < contentImages.Count; i++)
        {
            contentImages[i].sprite = GetAwardSprite(GetEggAwardID());
        }
    }

    void Reset(Image gift, Image giftOpen)
    {
        StopAllCoroutines();

        gift.rectTransform.DOKill();
        // Positions are restored in world space from the tips anchors, and all three box groups
        // are hidden whichever box was opened.
        gift.rectTransform.position = tips.rectTransform.position;
        gift.rectTransform.localScale = Vector3.one;
        gift.rectTransform.localRotation = Quaternion.identity;
        gift.enabled = true;

        openCg.DOKill();
        openCg.alpha = 0;

        giftOpen.DOKill();
        giftOpen.rectTransform.position = tipsOpen.rectTransform.position;
        
        giftCg_1.alpha = 0;
        giftOpenCg_1.alpha = 0;

        giftCg_2.alpha = 0;
        giftOpenCg_2.alpha = 0;

        giftCg_3.alpha = 0;
        giftOpenCg_3.alpha = 0;
    }
}
