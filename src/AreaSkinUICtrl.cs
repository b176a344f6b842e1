/*
 * Fills a shop panel of area skins, pairing each SkinItemUI slot with the entry at the same index
 * in the global AllAreaSkinList. Each slot shows whether its skin is in use, owned or for sale,
 * and its button is wired to use or buy that skin. init rebuilds every slot and runs at Start,
 * when evtShowAreaSkin fires with true, and after each use or coin purchase, so the buttons always
 * match the saved state. Slots beyond the list length are hidden. The event listener added in
 * Start is removed in OnDestroy.
 */
using UnityEngine.UI;
using UnityEngine;
using System.Collections.Generic;

public class AreaSkinUICtrl : MonoBehaviour
{
    /// <summary>
    /// Slot i shows AllAreaSkinList[i], so this list needs at least as many entries as the skin
    /// list or initText and init index past its end.
    /// </summary>
    public List<SkinItemUI> areaSkins;
    /// <summary>
    /// Sprites are looked up by name, matched against the skin id written as a decimal string.
    /// </summary>
    public List<Sprite> areaSkinSprits;
    public Sprite UsingSprite;
    public Sprite OwnSprite;
    public Sprite NotOwnSprite;

    public AudioClip TapAudio;

    void Start()
    {
        AddEvent();
        initText();
        init();
    }

    /// <summary>
    /// Attaches a TextViewCtrl to each price label and points it at that label, so that init can
    /// call SetID on it. Start runs this before init, and init depends on that order.
    /// </summary>
    void initText()
    {
        for (int i = 0; i < GlobalPersistanceData.Instance.AllAreaSkinList.Count; i++)
        {
            areaSkins[i].priceText.gameObject.AddComponent<TextViewCtrl>();
            areaSkins[i].priceText.gameObject.GetComponent<TextViewCtrl>().text = areaSkins[i].priceText;
        }
    }
    void AddEvent()
    {
        // 显示商店界面        
        UIEvent.evtShowAreaSkin.AddListener(Show);
    }

    void RemoveEvent()
    {
        UIEvent.evtShowAreaSkin.RemoveListener(Show);
    }

    void OnDestroy()
    {
        RemoveEvent();
    }

    /// <summary>
    /// Only a true value triggers a rebuild; false is ignored here.
    /// </summary>
    void Show(bool show)
    {
        if (show)
        {
            init();
        }
    }

    void PlayAudio()
    {
        // Plays the tap sound at the world origin at the global audio volume.
        AudioSource.PlayClipAtPoint(TapAudio, Vector3.zero, GlobalPersistanceData.Instance.AudioValue.Value);
    }

    void init()
    {
        // Counts the filled slots, so the loop that follows hides the rest. For example, 5 skins
        // and 8 slots leave slots 5 to 7 inactive.
        int skinIndex = 0;
        for (int i = 0; i < GlobalPersistanceData.Instance.AllAreaSkinList.Count; i++)
        {
            areaSkins[i].go.SetActive(true);
            areaSkins[i].skinImage.sprite = GetareaSkinsprite(GlobalPersistanceData.Instance.AllAreaSkinList[i].id);
            if (GlobalPersistanceData.Instance.CurrentAreaID.Value == GlobalPersistanceData.Instance.AllAreaSkinList[i].id)
            {
                areaSkins[i].priceBtn.image.sprite = UsingSprite;
                areaSkins[i].priceText.gameObject.GetComponent<TextViewCtrl>().SetID(79);
                // The in-use skin's button loses all its listeners, so tapping it does nothing.
                areaSkins[i].priceBtn.onClick.RemoveAllListeners();
                areaSkins[i].coinIcon.enabled = false;
            }
            else
            {
                if (GlobalPersistanceData.Instance.AllAreaSkinList[i].owned)
                {
                    areaSkins[i].priceBtn.image.sprite = OwnSprite;
                    areaSkins[i].priceText.gameObject.GetComponent<TextViewCtrl>().SetID(78);
                    areaSkins[i].coinIcon.enabled = false;
                    // Copied to a local so the lambda captures this skin's id rather than the loop
                    // variable i, which will have moved on by the time of the click.
                    int id = GlobalPersistanceData.Instance.AllAreaSkinList[i].id;
                    areaSkins[i].priceBtn.onClick.RemoveAllListeners();
                    areaSkins[i].priceBtn.onClick.AddListener(() => { UseBtnClick(id); });
                    areaSkins[i].priceBtn.onClick.AddListener(PlayAudio);
                }
                else
                {
                    areaSkins[i].priceBtn.image.sprite = NotOwnSprite;
                    PriceType type = GlobalPersistanceData.Instance.AllAreaSkinList[i].priceType;
                    switch (type)
                    {
                        // A None price leaves the label text and button listeners as an earlier
                        // init left them.
                        case PriceType.None:
                            break;
                        case PriceType.Coin:
                            // Coin prices show the bare number with the coin icon; PayFor prices
                            // show the value with a " $" suffix and no icon.
                            areaSkins[i].priceText.text = GlobalPersistanceData.Instance.AllAreaSkinList[i].priceValue.ToString();
                            areaSkins[i].coinIcon.enabled = true;
                            AreaSkin item0 = GlobalPersistanceData.Instance.AllAreaSkinList[i];
                            areaSkins[i].priceBtn.onClick.RemoveAllListeners();
                            areaSkins[i].priceBtn.onClick.AddListener(() => { BuyBtnClick(item0, PriceType.Coin); GA_Ctrl.GA_EVENT("SkinBuy", item0.id, "true Coin"); });
                            areaSkins[i].priceBtn.onClick.AddListener(PlayAudio);
                            break;
                        case PriceType.PayFor:
                            areaSkins[i].priceText.text = GlobalPersistanceData.Instance.AllAreaSkinList[i].priceValue + " $";
                            areaSkins[i].coinIcon.enabled = false;
                            AreaSkin item = GlobalPersistanceData.Instance.AllAreaSkinList[i];
                            areaSkins[i].priceBtn.onClick.RemoveAllListeners();
                            areaSkins[i].priceBtn.onClick.AddListener(() => { BuyBtnClick(item, PriceType.PayFor); GA_Ctrl.GA_EVENT("SkinBuy", item.id, "true PayFor"); });
                            areaSkins[i].priceBtn.onClick.AddListener(PlayAudio);
                            break;
                        default:
                            break;
                    }

                }
            }
            skinIndex++;
        }
        for (int i = skinIndex; i < areaSkins.Count; i++)
        {
            areaSkins[i].go.SetActive(false);
        }
    }

    void UseBtnClick(int id)
    {
        // Switches the current area and rebuilds the slots so the previously used skin returns to
        // its owned state, then clears the subscribe-suit flag.
        GlobalPersistanceData.SetCurrentAreaID(id);
        init();
        GlobalPersistanceData.SetIsSubscribeSuit(false);
    }

    void BuyBtnClick(AreaSkin areaSkin, PriceType type)
    {
        switch (type)
        {
            case PriceType.None:
                break;
            case PriceType.Coin:
                // Only when CostCoin returns true is the area unlocked and the panel rebuilt;
                // otherwise the code logs an error and nothing changes.
                if (GlobalPersistanceData.CostCoin((int)areaSkin.priceValue))
                {
                    GlobalPersistanceData.UnlockArea(areaSkin.id);
                    init();
                }
                else
                    Debug.LogError("金币不够");
                break;
            case PriceType.PayFor:
                // The PayFor case only sends an analytics event here; it does not unlock anything.
                GA_Ctrl.GA_EVENT("SkinBuy", areaSkin.id.ToString(), true);
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// Searches linearly by sprite name and returns the first match, or a newly created Sprite when
    /// no name matches.
    /// </summary>
    Sprite GetareaSkinsprite(int id)
    {
        Sprite temp = new Sprite();
        for (int i = 0; i < areaSkinSprits.Count; i++)
        {
            if (areaSkinSprits[i].name == id.ToString())
            {
                temp = areaSkinSprits[i];
                break;
            }
        }

        return temp;
    }

}
