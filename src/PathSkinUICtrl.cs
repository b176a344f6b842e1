/*
 * Shop panel for path skins, with one SkinItemUI slot for each entry of
 * GlobalPersistanceData.Instance.AllPathSkinList, matched by index. Start subscribes to
 * evtShowPathSkin, attaches a TextViewCtrl to each price label, fills the slots and stops their
 * playback. Showing refills the slots and plays them; hiding stops them. init gives each slot a
 * button sprite, label, coin icon and click handler depending on whether the skin is in use,
 * owned, or priced in coins or money. Using a skin, or buying one with coins, updates the
 * persisted data and calls init again, so every button shows the new state.
 */
using Common;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 路线皮肤UI
/// </summary>
public class PathSkinUICtrl : MonoBehaviour
{
    /// <summary>
    /// Slots are indexed by position in AllPathSkinList, so the list must not be longer than this
    /// list of slots.
    /// </summary>
    public List<SkinItemUI> pathSkins;
    /// <summary>
    /// Sprites are found by name, which must equal the skin id as text; for example, id 3 matches a
    /// sprite named "3".
    /// </summary>
    public List<Sprite> pathSkinSprits;
    public List<Sprite> pathEffectSprits;
    public Sprite UsingSprite, OwnSprite, NotOwnSprite;

    public AudioClip TapAudio;
    void Start()
    {
        AddEvent();
        // initText must run before init, because init reads the TextViewCtrl it adds to each price
        // label.
        initText();
        init();
        // Slots start stopped and only play once the show event arrives.
        AllStop();
    }
    void initText()
    {
        for (int i = 0; i < GlobalPersistanceData.Instance.AllPathSkinList.Count; i++)
        {
            pathSkins[i].priceText.gameObject.AddComponent<TextViewCtrl>();
            pathSkins[i].priceText.gameObject.GetComponent<TextViewCtrl>().text = pathSkins[i].priceText;
        }
    }
    /// <summary>
    /// 添加事件
    /// </summary>
    void AddEvent()
    {
        UIEvent.evtShowPathSkin.AddListener(Show);
    }
    /// <summary>
    /// 移除事件
    /// </summary>
    void RemoveEvent()
    {
        UIEvent.evtShowPathSkin.RemoveListener(Show);
    }

    private void OnDestroy()
    {
        // Unhooks from the shared event so a destroyed panel is no longer called.
        RemoveEvent();
    }

    /// <summary>
    /// 显示或者隐藏
    /// </summary>
    /// <param name="show"></param>
    void Show(bool show)
    {
        if (show)
        {
            // Refills before playing, so purchases or changes made since the panel was last shown
            // appear.
            init();
            AllPlay();

        }
        else
        {
            AllStop();
        }
    }

    private void PlayAudio()
    {
        // Plays at the world origin at the volume stored in AudioValue.
        AudioSource.PlayClipAtPoint(TapAudio, Vector3.zero, GlobalPersistanceData.Instance.AudioValue.Value);
    }

    public void AllPlay()
    {
        for (int i = 0; i < pathSkins.Count; i++)
        {
            pathSkins[i].Play();
        }
    }
    public void AllStop()
    {
        for (int i = 0; i < pathSkins.Count; i++)
        {
            pathSkins[i].Stop();
        }
    }
    /// <summary>
    /// 初始化界面
    /// </summary>
    void init()
    {
        // After the first loop shownCount equals the list count; for example, 5 skins and 8 slots
        // leave slots 5 to 7 hidden.
        int shownCount = 0;//记录当前展示了几个
        for (int i = 0; i < GlobalPersistanceData.Instance.AllPathSkinList.Count; ++i)
        {
            pathSkins[i].go.SetActive(true);
            pathSkins[i].skinImage.sprite = GetpathSkinsprite(GlobalPersistanceData.Instance.AllPathSkinList[i].id);
            if (GlobalPersistanceData.Instance.CurrentPathID.Value == GlobalPersistanceData.Instance.AllPathSkinList[i].id)
            {
                // The skin in use gets UsingSprite and text 79, and its listeners are cleared, so
                // clicking it does nothing.
                pathSkins[i].priceBtn.image.sprite = UsingSprite;
                pathSkins[i].priceText.gameObject.GetComponent<TextViewCtrl>().SetID(79);
                // Each branch clears listeners before adding new ones, so repeated init calls do
                // not stack handlers.
                pathSkins[i].priceBtn.onClick.RemoveAllListeners();
                pathSkins[i].coinIcon.enabled = false;
            }
            else
            {
                if (GlobalPersistanceData.Instance.AllPathSkinList[i].owned)
                {
                    pathSkins[i].priceBtn.image.sprite = OwnSprite;
                    pathSkins[i].priceText.gameObject.GetComponent<TextViewCtrl>().SetID(78);
                    pathSkins[i].coinIcon.enabled = false;
                    // The id is copied into a local so the lambda keeps this entry's id instead of
                    // the shared loop variable i.
                    int id = GlobalPersistanceData.Instance.AllPathSkinList[i].id;

                    pathSkins[i].priceBtn.onClick.RemoveAllListeners();
                    pathSkins[i].priceBtn.onClick.AddListener(() => { UseBtnClick(id); });
                    pathSkins[i].priceBtn.onClick.AddListener(PlayAudio);
                }
                else
                {
                    pathSkins[i].priceBtn.image.sprite = NotOwnSprite;

                    PriceType priceType = GlobalPersistanceData.Instance.AllPathSkinList[i].priceType;
                    switch (priceType)
                    {
                        // None changes only the sprite; the text, coin icon and listeners stay as
                        // they were before.
                        case PriceType.None:
                            break;
                        case PriceType.Coin:
                            pathSkins[i].priceText.text = GlobalPersistanceData.Instance.AllPathSkinList[i].priceValue.ToString();
                            pathSkins[i].coinIcon.enabled = true;
                            PathSkin si = GlobalPersistanceData.Instance.AllPathSkinList[i];
                            pathSkins[i].priceBtn.onClick.RemoveAllListeners();
                            pathSkins[i].priceBtn.onClick.AddListener(() => { BuyBtnClick(si, PriceType.Coin); GA_Ctrl.GA_EVENT("TailBuy", si.id, "true Coin"); });
                            pathSkins[i].priceBtn.onClick.AddListener(PlayAudio);
                            break;
                        case PriceType.PayFor:
                            // The label shows the value followed by " $"; for example, a
                            // priceValue of 2 reads "2 $".
                            pathSkins[i].priceText.text = GlobalPersistanceData.Instance.AllPathSkinList[i].priceValue + " $";
                            pathSkins[i].coinIcon.enabled = false;
                            PathSkin si2 = GlobalPersistanceData.Instance.AllPathSkinList[i];
                            pathSkins[i].priceBtn.onClick.RemoveAllListeners();
                            pathSkins[i].priceBtn.onClick.AddListener(() => { BuyBtnClick(si2, PriceType.PayFor); GA_Ctrl.GA_EVENT("TailBuy", si2.id, "true PayFor"); });
                            pathSkins[i].priceBtn.onClick.AddListener(PlayAudio);
                            break;
                        default:
                            break;
                    }
                }

            }

            shownCount++;
        }
        for (int i = shownCount; i < pathSkins.Count; i++)
        {
            pathSkins[i].go.SetActive(false);
        }
    }
    /// <summary>
    /// 使用按钮点击事件
    /// </summary>
    /// <param name="id"></param>
    void UseBtnClick(int id)
    {
        // Saves the choice and rebuilds, so the earlier skin falls back to the owned state and
        // this one shows as in use.
        GlobalPersistanceData.SetCurrentPathID(id);
        init();
        GlobalPersistanceData.SetIsSubscribeSuit(false);
    }
    /// <summary>
    /// 购买按钮点击事件
    /// </summary>
    /// <param name="pathSkin"></param>
    void BuyBtnClick(PathSkin pathSkin, PriceType priceType)
    {
        switch (priceType)
        {
            case PriceType.None:
                break;
            case PriceType.Coin:
                //直接扣金币
                if (GlobalPersistanceData.CostCoin((int)pathSkin.priceValue))
                {
                    // The skin is unlocked and the panel rebuilt, so this slot switches to the
                    // owned "use" state.
                    GlobalPersistanceData.UnlockPath(pathSkin.id);
                    init();
                }
                else
                {
                    Debug.LogError("金币不够");
                }
                break;
            case PriceType.PayFor:
                GA_Ctrl.GA_EVENT("TailBuy", pathSkin.id.ToString(), true);
                break;
            default:
                break;
        }

    }
    /// <summary>
    /// 路线贴皮
    /// </summary>
    /// <param name="id"></param>
    /// <returns></returns>
    Sprite GetpathSkinsprite(int id)
    {
        // Linear search by name; if no sprite matches, the freshly created Sprite is returned.
        Sprite sp = new Sprite();
        for (int i = 0; i < pathSkinSprits.Count; i++)
        {
            if (pathSkinSprits[i].name == id.ToString())
            {
                sp = pathSkinSprits[i];
                break;
            }
        }
        return sp;
    }
    /// <summary>
    /// 路线特效
    /// </summary>
    /// <param name="id"></param>
    /// <returns></returns>
    public Sprite GetpathEffectSprite(int id)
    {
        // Same name lookup as GetpathSkinsprite, applied to the effect sprites and public to other
        // classes.
        Sprite sp = new Sprite();
        for (int i = 0; i < pathEffectSprits.Count; i++)
        {
            if (pathEffectSprits[i].name == id.ToString())
            {
                sp = pathEffectSprits[i];
                break;
            }
        }
        return sp;
    }
}
