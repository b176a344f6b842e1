/*
 * Drives the mission panel of the main menu. It shows the current mission's description, a done or
 * not-done mark and a progress/target line, and it counts progress for the coin, egg, login and
 * skin missions. When one of those completes, it pays the reward and moves on to the next mission
 * with a short slide animation. It also shows a skip button once enough games have been started,
 * and a successful rewarded ad skips the mission. Start fills the text once and listens for game
 * status events; on each return to the main UI, Init subscribes to CurrentMission and redraws the
 * panel for the entry at that index in MissionOrderList. Completion sets the mission status, then
 * Anim resets that mission's counter and adds one to CurrentMission, which fires Init's
 * subscription again so the next mission is drawn.
 */
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UniRx;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Every branch calls describeText.GetComponent&lt;TextViewCtrl&gt;(), so describeText needs that
/// component or the SetID calls throw a NullReferenceException.
/// </summary>
public class MissionUICtrl_Menu : MonoBehaviour
{
    public RectTransform bodyRect,hexagonImage;
    public Image gougouImage;
    public Text describeText, statuText;
    public CanvasGroup gougouCg, describeCg, statuCg, cg;
    /// <summary>
    /// gougouImage gets FinishedSprit when GetMissionStatu reports the current mission done at its
    /// current level, and NotFinishSprit otherwise. SetNativeSize follows each swap so the image
    /// takes the new sprite's size.
    /// </summary>
    public Sprite NotFinishSprit, FinishedSprit;
    /// <summary>
    /// Only the y of these positions is read: Anim slides gougouImage, describeText and statuText
    /// to AnimEndrect's y, then snaps them back to AnimStartrect's y, keeping each element's own x.
    /// </summary>
    public RectTransform AnimStartrect, AnimEndrect;
    private Contexts ctx;
    public Button skipBtn;
    /// <summary>
    /// Toggled by ShowSkip and HideSkip; hiding also turns off interactable and blocksRaycasts, so
    /// skipBtn cannot be clicked while invisible.
    /// </summary>
    public CanvasGroup skipCg;
    /// <summary>
    /// Holds the mission8 configuration read at the moment of completion, so WaitGetCoin pays from
    /// those values two frames later, after Anim has reset the coin counter and advanced the
    /// mission.
    /// </summary>
    private Mission_8_Configure config8;
    /// <summary>
    /// missionSubscription is replaced on every Init call; the login and skin subscriptions are
    /// created in the mission11 and mission12 branches and disposed by RemoveEvent.
    /// </summary>
    private System.IDisposable missionSubscription, accLoginSubscription, skinCountSubscription;
    // Start is called before the first frame update
    void Start()
    {
        ctx = Contexts.sharedInstance;
        // Runs once before any game status event arrives, so the panel has a description and
        // progress line from the start; it sets no sprite and fills no placeholders.
        InitText();
        // StartMenu counts started games for the skip button and calls Init whenever the main UI
        // is entered.
        GameEvent.evtGameCtrl.AddListener(StartMenu);
        // The skip button follows the counter; with a threshold of 3, values 0 to 2 hide it and 3
        // or more show it.
        GlobalPersistanceData.Instance.GameCount_SkipMission.Subscribe(value=>
        {
            if (value>=MyinfoData.GameCount_SkipMission)
            {
                ShowSkip();
            }
            else
            {
                HideSkip();
            }
        });
        skipBtn.onClick.AddListener(()=>
        {
            // Only a true result skips the mission; any other result just logs an error and leaves
            // the current mission in place.
            AdMgr.Instance.ShowReward((ret)=>
            {
                if (ret)
                {
                    GlobalPersistanceData.SkipMission();
                }
                else
                {
                    Debug.LogError("跳过任务的广告呢？？");
                }
            });
        });
    }

    /// <summary>
    /// Runs on each return to the main UI and binds the panel to CurrentMission. Each call disposes
    /// the subscription of the last call before it adds its own.
    /// </summary>
    void Init()
    {
        if (missionSubscription!=null)
        {
            missionSubscription.Dispose();
        }
        missionSubscription=GlobalPersistanceData.Instance.CurrentMission.Subscribe(x => 
        {
            // Emissions that arrive while the game is not in the Menu state are dropped, so the
            // panel keeps its last content until the next Init.
            if (GlobalPersistanceData.Instance.CurrentGameStatu.Value!=GameOrMenu.Menu)
            {
                return;
            }
            // x is used as an index into MissionOrderList, and that entry's Order string picks the
            // branch; an Order that matches no case leaves the panel unchanged.
            switch (GlobalPersistanceData.Instance.MissionOrderList[x].Order)
            {
                case "mission1":
                    // The done mark is looked up at the mission's current level, so raising the
                    // level can show the not-done sprite again for the same mission.
                    if (GlobalPersistanceData.GetMissionStatu("mission1",GlobalPersistanceData.GetMissionLevel("mission1")))
                    {
                        gougouImage.sprite = FinishedSprit;
                    }
                    else
                    {
                        gougouImage.sprite = NotFinishSprit;
                    }
                    gougouImage.SetNativeSize();
                    // SetID comes first because the Replace calls below work on whatever text
                    // SetID leaves in describeText.
                    describeText.GetComponent<TextViewCtrl>().SetID(1);
                    // Every "%" in the description becomes the configured kill count.
                    describeText.text=describeText.text.Replace("%",MyinfoData.getMission_1_Configure(GlobalPersistanceData.GetMissionLevel("mission1")).killCount);
                    // Shows best/target; a best of 4 with a killCount of "10" gives "4/10".
                    statuText.text=GlobalPersistanceData.Instance.BestKillCount_mission.Value+"/"+MyinfoData.getMission_1_Configure(GlobalPersistanceData.GetMissionLevel("mission1")).killCount;
                    break;
                case "mission2":
                    if (GlobalPersistanceData.GetMissionStatu("mission2",GlobalPersistanceData.GetMissionLevel("mission2")))
                    {
                        gougouImage.sprite = FinishedSprit;
                    }
                    else
                    {
                        gougouImage.sprite = NotFinishSprit;
                    }
                    gougouImage.SetNativeSize();
                    describeText.GetComponent<TextViewCtrl>().SetID(2);
                    // Any text that already equals the configured size percent is removed first.
                    // The next line then turns each "%" into that value followed by "%"; with
                    // "30", a "%" becomes "30%".
                    describeText.text=describeText.text.Replace(MyinfoData.getMission_2_Configure(GlobalPersistanceData.GetMissionLevel("mission2")).sizePercent,string.Empty);
                    describeText.text=describeText.text.Replace("%",MyinfoData.getMission_2_Configure(GlobalPersistanceData.GetMissionLevel("mission2")).sizePercent+"%");
                    statuText.text=GlobalPersistanceData.Instance.BestSizePercent_mission.Value+"/"+MyinfoData.getMission_2_Configure(GlobalPersistanceData.GetMissionLevel("mission2")).sizePercent;
                    break;
                case "mission3":
                    if (GlobalPersistanceData.GetMissionStatu("mission3",GlobalPersistanceData.GetMissionLevel("mission3")))
                    {
                        gougouImage.sprite = FinishedSprit;
                    }
                    else
                    {
                        gougouImage.sprite = NotFinishSprit;
                    }
                    gougouImage.SetNativeSize();
                    describeText.GetComponent<TextViewCtrl>().SetID(3);
                    describeText.text=describeText.text.Replace(MyinfoData.getMission_3_Configure(GlobalPersistanceData.GetMissionLevel("mission3")).sizePercent,string.Empty);
                    describeText.text=describeText.text.Replace("%",MyinfoData.getMission_3_Configure(GlobalPersistanceData.GetMissionLevel("mission3")).sizePercent+"%");
                    // After the percent placeholder, each "#" becomes the kill target.
                    describeText.text=describeText.text.Replace("#",MyinfoData.getMission_3_Configure(GlobalPersistanceData.GetMissionLevel("mission3")).killCount);
                    // int.Parse makes the target numeric, so a non-numeric killCount throws
                    // FormatException before the status text changes.
                    statuText.text=GlobalPersistanceData.Instance.BestKillCount_mission.Value+"/"+int.Parse(MyinfoData.getMission_3_Configure(GlobalPersistanceData.GetMissionLevel("mission3")).killCount);
                    break;
                case "mission4":
                    if (GlobalPersistanceData.GetMissionStatu("mission4",GlobalPersistanceData.GetMissionLevel("mission4")))
                    {
                        gougouImage.sprite = FinishedSprit;
                    }
                    else
                    {
                        gougouImage.sprite = NotFinishSprit;
                    }
                    gougouImage.SetNativeSize();
                    describeText.GetComponent<TextViewCtrl>().SetID(4);
                    // Both "#" and "%" are filled with the same rank value.
                    describeText.text=describeText.text.Replace("#",MyinfoData.getMission_4_Configure(GlobalPersistanceData.GetMissionLevel("mission4")).rank);
                    describeText.text=describeText.text.Replace("%",MyinfoData.getMission_4_Configure(GlobalPersistanceData.GetMissionLevel("mission4")).rank);
                    statuText.text=GlobalPersistanceData.Instance.BestRank_mission.Value+"/"+MyinfoData.getMission_4_Configure(GlobalPersistanceData.GetMissionLevel("mission4")).rank;
                    break;
                case "mission5":
                    if (GlobalPersistanceData.GetMissionStatu("mission5",GlobalPersistanceData.GetMissionLevel("mission5")))
                    {
                        gougouImage.sprite = FinishedSprit;
                    }
                    else
                    {
                        gougouImage.sprite = NotFinishSprit;
                    }
                    gougouImage.SetNativeSize();
                    describeText.GetComponent<TextViewCtrl>().SetID(5);
                    // "%" becomes the prop count and "#" becomes the localized prop name from
                    // GetPropText; an unmatched prop type puts an empty string in place of "#".
                    describeText.text=describeText.text.Replace("%",MyinfoData.getMission_5_Configure(GlobalPersistanceData.GetMissionLevel("mission5")).getPropCount);
                    describeText.text=describeText.text.Replace("#",GetPropText(MyinfoData.getMission_5_Configure(GlobalPersistanceData.GetMissionLevel("mission5")).propType));
                    statuText.text=GlobalPersistanceData.Instance.EatSpecificProp.Value+"/"+MyinfoData.getMission_5_Configure(GlobalPersistanceData.GetMissionLevel("mission5")).getPropCount;
                    break;
                case "mission6":
                    if (GlobalPersistanceData.GetMissionStatu("mission6",GlobalPersistanceData.GetMissionLevel("mission6")))
                    {
                        gougouImage.sprite = FinishedSprit;
                    }
                    else
                    {
                        gougouImage.sprite = NotFinishSprit;
                    }
                    gougouImage.SetNativeSize();
                    describeText.GetComponent<TextViewCtrl>().SetID(6);
                    // "%" becomes the game count and "#" becomes the localized mode name from
                    // GetModelText; an unmatched mode leaves "#" replaced by an empty string.
                    describeText.text=describeText.text.Replace("%",MyinfoData.getMission_6_Configure(GlobalPersistanceData.GetMissionLevel("mission6")).gameCount);
                    describeText.text=describeText.text.Replace("#",GetModelText(MyinfoData.getMission_6_Configure(GlobalPersistanceData.GetMissionLevel("mission6")).gameModel));
                    statuText.text=GlobalPersistanceData.Instance.GameCount_mission.Value+"/"+MyinfoData.getMission_6_Configure(GlobalPersistanceData.GetMissionLevel("mission6")).gameCount;
                    break;
                case "mission7":
                    if (GlobalPersistanceData.GetMissionStatu("mission7",GlobalPersistanceData.GetMissionLevel("mission7")))
                    {
                        gougouImage.sprite = FinishedSprit;
                    }
                    else
                    {
                        gougouImage.sprite = NotFinishSprit;
                    }
                    gougouImage.SetNativeSize();
                    describeText.GetComponent<TextViewCtrl>().SetID(7);
                    // Only "#" is filled here, with the alive time; a "%" in this description
                    // stays as it is.
                    describeText.text=describeText.text.Replace("#",MyinfoData.getMission_7_Configure(GlobalPersistanceData.GetMissionLevel("mission7")).aliveTime);
                    statuText.text=GlobalPersistanceData.Instance.BestAlive_mission.Value+"/"+MyinfoData.getMission_7_Configure(GlobalPersistanceData.GetMissionLevel("mission7")).aliveTime;
                    break;
                case "mission8":
                // The branch does nothing unless missionStatuDic has a mission8 entry. Without
                // that entry, no coin listener is attached and the panel keeps its previous
                // content.
                if (GlobalPersistanceData.Instance.MissionStatus.Value.missionStatuDic.ContainsKey("mission8"))
                {
                    // RemoveEvent runs before AddListener so repeated CurrentMission emissions
                    // leave exactly one AddGetCoin listener. It also drops listeners and
                    // subscriptions left by an earlier mission.
                    RemoveEvent();
                    EventMission.evtAddGetCoin.AddListener(AddGetCoin);
                    if (GlobalPersistanceData.GetMissionStatu("mission8",GlobalPersistanceData.GetMissionLevel("mission8")))
                    {
                        gougouImage.sprite = FinishedSprit;
                    }
                    else
                    {
                        gougouImage.sprite = NotFinishSprit;
                    }
                    gougouImage.SetNativeSize();
                    describeText.GetComponent<TextViewCtrl>().SetID(8);
                    describeText.text=describeText.text.Replace("#",MyinfoData.getMission_8_Configure(GlobalPersistanceData.GetMissionLevel("mission8")).getCoin);
                    // From here on, coin progress is counted and completed by AddGetCoin, not by
                    // this branch.
                    Mission_8_Configure data=MyinfoData.getMission_8_Configure(GlobalPersistanceData.GetMissionLevel("mission8"));
                    statuText.text=GlobalPersistanceData.Instance.GetCoin_mission.Value+"/"+data.getCoin;
                }
                    break;
                case "mission9":
                if (GlobalPersistanceData.Instance.MissionStatus.Value.missionStatuDic.ContainsKey("mission9"))
                {
                    RemoveEvent();
                    // Egg progress and completion are handled by AddEggCount once it is attached
                    // here.
                    EventMission.evtAddEggCount.AddListener(AddEggCount);
                    if (GlobalPersistanceData.GetMissionStatu("mission9",GlobalPersistanceData.GetMissionLevel("mission9")))
                    {
                        gougouImage.sprite = FinishedSprit;
                    }
                    else
                    {
                        gougouImage.sprite = NotFinishSprit;
                    }
                    gougouImage.SetNativeSize();
                    describeText.GetComponent<TextViewCtrl>().SetID(9);
                    describeText.text=describeText.text.Replace("#",MyinfoData.getMission_9_Configure(GlobalPersistanceData.GetMissionLevel("mission9")).eggCount);
                    Mission_9_Configure data=MyinfoData.getMission_9_Configure(GlobalPersistanceData.GetMissionLevel("mission9"));
                    statuText.text=GlobalPersistanceData.Instance.EggCount_mission.Value+"/"+data.eggCount;
                }
                    break;
                case "mission10":
                // Mission10 is only displayed: this branch attaches no listener and runs no
                // completion check, so the panel just shows Games_mission against the target.
                if (GlobalPersistanceData.Instance.MissionStatus.Value.missionStatuDic.ContainsKey("mission10"))
                {
                    if (GlobalPersistanceData.GetMissionStatu("mission10",GlobalPersistanceData.GetMissionLevel("mission10")))
                    {
                        gougouImage.sprite = FinishedSprit;
                    }
                    else
                    {
                        gougouImage.sprite = NotFinishSprit;
                    }
                    gougouImage.SetNativeSize();
                    describeText.GetComponent<TextViewCtrl>().SetID(10);
                    describeText.text=describeText.text.Replace("#",MyinfoData.getMission_10_Configure(GlobalPersistanceData.GetMissionLevel("mission10")).games);
                    Mission_10_Configure data=MyinfoData.getMission_10_Configure(GlobalPersistanceData.GetMissionLevel("mission10"));
                    statuText.text=GlobalPersistanceData.Instance.Games_mission.Value+"/"+data.games;
                }
                    break;
                case "mission11":
                    // Also drops the coin, egg and skin listeners and the last login and skin
                    // subscriptions, since logins are counted through the subscription below.
                    RemoveEvent();
                    accLoginSubscription=GlobalPersistanceData.Instance.AccLogin_mission.Subscribe(accDay =>
                    {
                        // The subscription can outlive this branch when CurrentMission moves to a
                        // mission whose branch does not call RemoveEvent. This guard stops it from
                        // drawing over that other mission.
                        if (GlobalPersistanceData.Instance.MissionOrderList[GlobalPersistanceData.Instance.CurrentMission.Value].Order!="mission11")
                        {
                            return;
                        }
                        if (GlobalPersistanceData.GetMissionStatu("mission11",GlobalPersistanceData.GetMissionLevel("mission11")))
                        {
                            gougouImage.sprite = FinishedSprit;
                        }
                        else
                        {
                            gougouImage.sprite = NotFinishSprit;
                        }
                        gougouImage.SetNativeSize();
                        describeText.GetComponent<TextViewCtrl>().SetID(11);
                        describeText.text=describeText.text.Replace("%",MyinfoData.getMission_11_Configure(GlobalPersistanceData.GetMissionLevel("mission11")).login);
                        describeText.text=describeText.text.Replace("#",MyinfoData.getMission_11_Configure(GlobalPersistanceData.GetMissionLevel("mission11")).login);
                        Mission_11_Configure data=MyinfoData.getMission_11_Configure(GlobalPersistanceData.GetMissionLevel("mission11"));
                        statuText.text=accDay+"/"+data.login;
                        // With a login target of "7", an accDay of 7 or more completes the
                        // mission. The inner status check keeps later emissions at or above 7 from
                        // paying the reward twice.
                        if (accDay>=int.Parse(data.login))
                        {
                            if (!GlobalPersistanceData.GetMissionStatu("mission11",GlobalPersistanceData.GetMissionLevel("mission11")))
                            {
                                describeText.GetComponent<TextViewCtrl>().SetID(11);
                                statuText.text=accDay+"/"+data.login;
                                GetReward(data.RewardType,data.Reward);
                                // The status is set before Anim starts; Anim's AddCurrentMission
                                // then moves the panel on, and its reset of AccLogin_mission to 0
                                // re-emits into this subscription.
                                GlobalPersistanceData.SetMissionStatus("mission11",true);
                                gougouImage.sprite = FinishedSprit;
                                gougouImage.SetNativeSize();
                                StartCoroutine(Anim("mission11"));
                            }
                        }
                    });
                    break;
                case "mission12":
                    RemoveEvent();
                    // GetSkin counts only skins that match the configured type and rarity. The
                    // subscription below redraws the panel and completes the mission from that
                    // count.
                    EventMission.evtGetSkin.AddListener(GetSkin);
                    skinCountSubscription=GlobalPersistanceData.Instance.GetSkinCount_mission.Subscribe(count=>
                    {
                        if (GlobalPersistanceData.Instance.MissionOrderList[GlobalPersistanceData.Instance.CurrentMission.Value].Order!="mission12")
                        {
                            return;
                        }
                        if (GlobalPersistanceData.GetMissionStatu("mission12",GlobalPersistanceData.GetMissionLevel("mission12")))
                        {
                            gougouImage.sprite = FinishedSprit;
                        }
                        else
                        {
                            gougouImage.sprite = NotFinishSprit;
                        }
                        gougouImage.SetNativeSize();
                        // TextView chooses a description ID from the configured skin type and
                        // rarity instead of a fixed ID; no placeholders are filled for this
                        // mission.
                        TextView();
                        Mission_12_Configure data=MyinfoData.getMission_12_Configure(GlobalPersistanceData.GetMissionLevel("mission12"));
                        statuText.text=count+"/"+data.getCount;
                        // A count of 2 against a getCount of "2" completes the mission: it pays
                        // the reward, sets the status and starts Anim("mission12"), which resets
                        // the skin count to 0.
                        if (count>=int.Parse(data.getCount))
                        {
                            if (!GlobalPersistanceData.GetMissionStatu("mission12",GlobalPersistanceData.GetMissionLevel("mission12")))
                            {
                                statuText.text=count+"/"+data.getCount;
                                GetReward(data.RewardType,data.Reward);
                                GlobalPersistanceData.SetMissionStatus("mission12",true);
                                gougouImage.sprite = FinishedSprit;
                                gougouImage.SetNativeSize();
                                StartCoroutine(Anim("mission12"));
                            }
                        }
                    });
                    break;
            }
        });
    }
    /// <summary>
    /// Sets the same description IDs and progress lines as Init's branches, but with no sprite, no
    /// placeholder filling and no missionStatuDic checks. Mission12 always gets ID 12 here, rather
    /// than the one TextView would pick.
    /// </summary>
    void InitText()
    {
        switch (GlobalPersistanceData.Instance.MissionOrderList[GlobalPersistanceData.Instance.CurrentMission.Value].Order)
        {
            case "mission1":
                describeText.GetComponent<TextViewCtrl>().SetID(1);
                
                statuText.text=GlobalPersistanceData.Instance.BestKillCount_mission.Value+"/"+MyinfoData.getMission_1_Configure(GlobalPersistanceData.GetMissionLevel("mission1")).killCount;
                break;
            case "mission2":
                describeText.GetComponent<TextViewCtrl>().SetID(2);
                statuText.text=GlobalPersistanceData.Instance.BestSizePercent_mission.Value+"/"+MyinfoData.getMission_2_Configure(GlobalPersistanceData.GetMissionLevel("mission2")).sizePercent;
                break;
            case "mission3":
                describeText.GetComponent<TextViewCtrl>().SetID(3);
                statuText.text=GlobalPersistanceData.Instance.BestKillCount_mission.Value+"/"+int.Parse(MyinfoData.getMission_3_Configure(GlobalPersistanceData.GetMissionLevel("mission3")).killCount);
                break;
            case "mission4":
                describeText.GetComponent<TextViewCtrl>().SetID(4);
                statuText.text=GlobalPersistanceData.Instance.BestRank_mission.Value+"/"+MyinfoData.getMission_4_Configure(GlobalPersistanceData.GetMissionLevel("mission4")).rank;
                break;
            case "mission5":
                describeText.GetComponent<TextViewCtrl>().SetID(5);
                statuText.text=GlobalPersistanceData.Instance.EatSpecificProp.Value+"/"+MyinfoData.getMission_5_Configure(GlobalPersistanceData.GetMissionLevel("mission5")).getPropCount;
                break;
            case "mission6":
                describeText.GetComponent<TextViewCtrl>().SetID(6);
                statuText.text=GlobalPersistanceData.Instance.GameCount_mission.Value+"/"+MyinfoData.getMission_6_Configure(GlobalPersistanceData.GetMissionLevel("mission6")).gameCount;
                break;
            case "mission7":
                describeText.GetComponent<TextViewCtrl>().SetID(7);
                statuText.text=GlobalPersistanceData.Instance.BestAlive_mission.Value+"/"+MyinfoData.getMission_7_Configure(GlobalPersistanceData.GetMissionLevel("mission7")).aliveTime;
                break;
            case "mission8":
                describeText.GetComponent<TextViewCtrl>().SetID(8);
                Mission_8_Configure data=MyinfoData.getMission_8_Configure(GlobalPersistanceData.GetMissionLevel("mission8"));
                statuText.text=GlobalPersistanceData.Instance.GetCoin_mission.Value+"/"+data.getCoin;
                break;
            case "mission9":
                describeText.GetComponent<TextViewCtrl>().SetID(9);
                Mission_9_Configure data9=MyinfoData.getMission_9_Configure(GlobalPersistanceData.GetMissionLevel("mission9"));
                statuText.text=GlobalPersistanceData.Instance.EggCount_mission.Value+"/"+data9.eggCount;
                break;
            case "mission10":
                describeText.GetComponent<TextViewCtrl>().SetID(10);
                Mission_10_Configure data10=MyinfoData.getMission_10_Configure(GlobalPersistanceData.GetMissionLevel("mission10"));
                statuText.text=GlobalPersistanceData.Instance.Games_mission.Value+"/"+data10.games;
                break;
            case "mission11":
                describeText.GetComponent<TextViewCtrl>().SetID(11);
                Mission_11_Configure data11=MyinfoData.getMission_11_Configure(GlobalPersistanceData.GetMissionLevel("mission11"));
                // The login count is read straight from AccLogin_mission, with no completion
                // check; completion only happens through Init's mission11 subscription.
                statuText.text=GlobalPersistanceData.Instance.AccLogin_mission.Value+"/"+data11.login;
                break;
            case "mission12":
                describeText.GetComponent<TextViewCtrl>().SetID(12);
                Mission_12_Configure data12=MyinfoData.getMission_12_Configure(GlobalPersistanceData.GetMissionLevel("mission12"));
                statuText.text=GlobalPersistanceData.Instance.GetSkinCount_mission.Value+"/"+data12.getCount;
                break;
        }
    }
    /// <summary>
    /// Makes the skip button visible and clickable.
    /// </summary>
    void ShowSkip()
    {
        skipCg.alpha = 1;
        skipCg.interactable = true;
        skipCg.blocksRaycasts = true;
    }
    /// <summary>
    /// Hides the skip button and stops it from taking clicks or raycasts.
    /// </summary>
    void HideSkip()
    {
        skipCg.alpha = 0;
        skipCg.interactable = false;
        skipCg.blocksRaycasts = false;
    }
    /// <summary>
    /// Maps one of the three configured mode strings to localized text 33, 34 or 35 in the current
    /// language; any other string returns string.Empty.
    /// </summary>
    string GetModelText(string s)
    {
        var value=string.Empty;
        switch (s)
        {
            case "无尽模式":
                value=MyinfoData.getText(33,GlobalPersistanceData.Instance.CurrentLanguage.Value);
                break;
            case "道具模式":
                value=MyinfoData.getText(34,GlobalPersistanceData.Instance.CurrentLanguage.Value);
                break;
            case "大逃杀模式":
                value=MyinfoData.getText(35,GlobalPersistanceData.Instance.CurrentLanguage.Value);
                break;
        }
        return value;
    }
    /// <summary>
    /// Maps one of the four configured prop strings to localized text 29 to 32 in the current
    /// language; any other string returns string.Empty.
    /// </summary>
    string GetPropText(string s)
    {
        var value=string.Empty;
        switch (s)
        {
            case "加速":
                value=MyinfoData.getText(29,GlobalPersistanceData.Instance.CurrentLanguage.Value);
                break;
            case "护盾":
                value=MyinfoData.getText(30,GlobalPersistanceData.Instance.CurrentLanguage.Value);
                break;
            case "变大":
                value=MyinfoData.getText(31,GlobalPersistanceData.Instance.CurrentLanguage.Value);
                break;
             case "减速":
                value=MyinfoData.getText(32,GlobalPersistanceData.Instance.CurrentLanguage.Value);
                break;
        }
        return value;
    }
    /// <summary>
    /// Plays the completion slide and then advances. After a 0.5 second pause, the three elements
    /// tween to AnimEndrect's y over one second, then jump back to AnimStartrect's y. The mission
    /// argument decides which counter is reset before CurrentMission moves on.
    /// </summary>
    IEnumerator Anim(string mission="")
    {
        // Kills any running tweens first so a second Anim started during the first does not
        // compete for the same transforms.
        AnimKill();
        yield return new WaitForSeconds(0.5f);
        gougouImage.rectTransform.DOMoveY(AnimEndrect.position.y,1f);
        describeText.rectTransform.DOMoveY(AnimEndrect.position.y,1f);
        statuText.rectTransform.DOMoveY(AnimEndrect.position.y,1f);
        yield return new WaitForSeconds(1f);
        // The 1 second wait matches the tween length. Killing the tweens again here guarantees the
        // snap-back below is not overwritten by a tween still in progress.
        AnimKill();
        gougouImage.rectTransform.position=new Vector3(gougouImage.rectTransform.position.x,AnimStartrect.position.y);
        describeText.rectTransform.position=new Vector3(describeText.rectTransform.position.x,AnimStartrect.position.y);
        statuText.rectTransform.position=new Vector3(statuText.rectTransform.position.x,AnimStartrect.position.y);
        // Only the four missions that complete in this class have cases. Any other argument,
        // including the default empty string, just resets the positions.
        switch (mission)
        {
            case "mission8":
                // The coin counter is reset and the mission advanced before WaitGetCoin pays the
                // reward, which is why the reward reads config8 and does not reload the
                // configuration.
                GlobalPersistanceData.SetGetCoin_mission(0);
                GlobalPersistanceData.AddCurrentMission(1);
                StartCoroutine(WaitGetCoin());
                break;
            case "mission9":
                GlobalPersistanceData.SetEggCount_mission(0);
                GlobalPersistanceData.AddCurrentMission(1);
                break;
            case "mission11":
                GlobalPersistanceData.SetaccLogin_mission(0);
                GlobalPersistanceData.AddCurrentMission(1);
                break;
            case "mission12":
                GlobalPersistanceData.SetGetSkinCount_mission(0);
                GlobalPersistanceData.AddCurrentMission(1);
                break;
        }
    }
    /// <summary>
    /// Stops the DOTween tweens on all three animated transforms.
    /// </summary>
    void AnimKill()
    {
        gougouImage.rectTransform.DOKill();
        describeText.rectTransform.DOKill();
        statuText.rectTransform.DOKill();
    }

    /// <summary>
    /// Handles game status events. Starts and restarts add one to the skip counter, and both main
    /// UI states rebuild the panel through Init. The other states do nothing here.
    /// </summary>
    void StartMenu(GameStatusType type)
    {
        switch (type)
        {
            case GameStatusType.none:
                break;
            case GameStatusType.startGame:
                // Each new game adds one toward the skip threshold; the subscription in Start
                // shows the button once it is reached.
                GlobalPersistanceData.AddGameCount_SkipMission(1);
                break;
            case GameStatusType.inGaming:
                break;
            case GameStatusType.reviveToGame:
                break;
            case GameStatusType.reStartGame:
                GlobalPersistanceData.AddGameCount_SkipMission(1);
                break;
            case GameStatusType.gotoReviveUI:
                break;
            case GameStatusType.gotoGameOverUI:
                break;
            // Falls through, so both the first entry to the main UI and later returns run Init.
            case GameStatusType.firstGotoMainUI:
            case GameStatusType.gotoMainUI:
                Init();
                break;
        }
    }

    /// <summary>
    /// Waits ten seconds, then raises evtAddGames and evtAddGameCount with 1 each.
    /// </summary>
    IEnumerator WaitSecond()
    {
        yield return new WaitForSeconds(10);
        EventMission.evtAddGames.Invoke(1);
        EventMission.evtAddGameCount.Invoke(1);
    }

    /// <summary>
    /// Counts a skin only when both its type and quality equal the values GetSkinType and
    /// GetSkinQuality read from the current mission12 level.
    /// </summary>
    void GetSkin(Skin skin)
    {
        if (skin.skinType==GetSkinType()&&skin.skinQuality==GetSkinQuality())
        {
            GlobalPersistanceData.AddGetSkinCount_mission(1);
        }
    }
    /// <summary>
    /// Converts the configured mission12 skin type string to a SkinType; an unmatched string yields
    /// SkinType.None.
    /// </summary>
    SkinType GetSkinType()
    {
        SkinType type=SkinType.None;
        switch (MyinfoData.getMission_12_Configure(GlobalPersistanceData.GetMissionLevel("mission12")).Skintype)
        {
            case "头部":
                type=SkinType.HeadSkin;
                break;
            case "领地":
                type=SkinType.AreaSkin;
                break;
            case "拖尾":
                type=SkinType.PathSkin;
                break;
        }
        return type;
    }
    /// <summary>
    /// Converts the configured mission12 rarity string to a SkinQuality; an unmatched string yields
    /// SkinQuality.None.
    /// </summary>
    SkinQuality GetSkinQuality()
    {
        SkinQuality quality=SkinQuality.None;
        switch (MyinfoData.getMission_12_Configure(GlobalPersistanceData.GetMissionLevel("mission12")).SkinRarity)
        {
            case "普通":
                quality=SkinQuality.General;
                break;
            case "高级":
                quality=SkinQuality.High;
                break;
            case "稀有":
                quality=SkinQuality.Rare;
                break;
            case "史诗":
                quality=SkinQuality.Epic;
                break;
        }
        return quality;
    }

    /// <summary>
    /// Picks description ID 12 plus 4 times the type row plus the rarity column. For example, the
    /// second type with the third rarity gives 12 + 4 + 2 = 18. An unmatched type or rarity calls
    /// no SetID, so the previous description stays.
    /// </summary>
    void TextView()
    {
        switch (MyinfoData.getMission_12_Configure(GlobalPersistanceData.GetMissionLevel("mission12")).Skintype)
        {
            case "头部":
                switch (MyinfoData.getMission_12_Configure(GlobalPersistanceData.GetMissionLevel("mission12")).SkinRarity)
                {
                    case "普通":
                        describeText.GetComponent<TextViewCtrl>().SetID(12);
                        break;
                    case "高级":
                        describeText.GetComponent<TextViewCtrl>().SetID(13);
                        break;
                    case "稀有":
                        describeText.GetComponent<TextViewCtrl>().SetID(14);
                        break;
                    case "史诗":
                        describeText.GetComponent<TextViewCtrl>().SetID(15);
                        break;
                }
                break;
            case "领地":
                switch (MyinfoData.getMission_12_Configure(GlobalPersistanceData.GetMissionLevel("mission12")).SkinRarity)
                {
                    case "普通":
                        describeText.GetComponent<TextViewCtrl>().SetID(16);
                        break;
                    case "高级":
                        describeText.GetComponent<TextViewCtrl>().SetID(17);
                        break;
                    case "稀有":
                        describeText.GetComponent<TextViewCtrl>().SetID(18);
                        break;
                    case "史诗":
                        describeText.GetComponent<TextViewCtrl>().SetID(19);
                        break;
                }
                break;
            case "拖尾":
                switch (MyinfoData.getMission_12_Configure(GlobalPersistanceData.GetMissionLevel("mission12")).SkinRarity)
                {
                    case "普通":
                        describeText.GetComponent<TextViewCtrl>().SetID(20);
                        break;
                    case "高级":
                        describeText.GetComponent<TextViewCtrl>().SetID(21);
                        break;
                    case "稀有":
                        describeText.GetComponent<TextViewCtrl>().SetID(22);
                        break;
                    case "史诗":
                        describeText.GetComponent<TextViewCtrl>().SetID(23);
                        break;
                }
                break;
        }
    }
    /// <summary>
    /// Listener for evtAddEggCount, attached only in Init's mission9 branch. It adds the eggs,
    /// updates the progress line and completes the mission once the target is reached.
    /// </summary>
    void AddEggCount(int value)//9
    {
        GlobalPersistanceData.AddEggCount_mission(value);
        Mission_9_Configure data9=MyinfoData.getMission_9_Configure(GlobalPersistanceData.GetMissionLevel("mission9"));
        statuText.text=GlobalPersistanceData.Instance.EggCount_mission.Value+"/"+data9.eggCount;
        // With an eggCount target of "5", reaching a stored count of 5 or more completes the
        // mission. Unlike the coin mission, the reward is paid immediately, before Anim resets the
        // count to 0.
        if (GlobalPersistanceData.Instance.EggCount_mission.Value>=int.Parse(MyinfoData.getMission_9_Configure(GlobalPersistanceData.GetMissionLevel("mission9")).eggCount))
        {
            if (!GlobalPersistanceData.GetMissionStatu("mission9",GlobalPersistanceData.GetMissionLevel("mission9")))
            {
                GetReward(data9.RewardType,data9.Reward);
                GlobalPersistanceData.SetMissionStatus("mission9",true);
                gougouImage.sprite = FinishedSprit;
                gougouImage.SetNativeSize();
                StartCoroutine(Anim("mission9"));
            }
        }
    }
    /// <summary>
    /// Listener for evtAddGetCoin, attached only in Init's mission8 branch. It adds the coins,
    /// updates the progress line and, on reaching the target, marks the mission done and starts
    /// Anim.
    /// </summary>
    void AddGetCoin(int coin)//8
    {
        GlobalPersistanceData.AddGetCoin_mission(coin);
        Mission_8_Configure data8=MyinfoData.getMission_8_Configure(GlobalPersistanceData.GetMissionLevel("mission8"));
        statuText.text=GlobalPersistanceData.Instance.GetCoin_mission.Value+"/"+data8.getCoin;
        // A target of "100" is reached once the stored coin total is 100 or more; the status check
        // stops a second completion while Anim is still running.
        if (GlobalPersistanceData.Instance.GetCoin_mission.Value>=int.Parse(MyinfoData.getMission_8_Configure(GlobalPersistanceData.GetMissionLevel("mission8")).getCoin))
        {
            if (!GlobalPersistanceData.GetMissionStatu("mission8",GlobalPersistanceData.GetMissionLevel("mission8")))
            {
                // The reward is not paid here. It is stored for WaitGetCoin, which Anim starts
                // after it resets the counter and advances the mission.
                config8=data8;
                GlobalPersistanceData.SetMissionStatus("mission8",true);
                gougouImage.sprite = FinishedSprit;
                gougouImage.SetNativeSize();
                StartCoroutine(Anim("mission8"));
            }
        }
    }
    /// <summary>
    /// Waits two frames after Anim's counter reset and mission advance, then pays the mission8
    /// reward from config8.
    /// </summary>
    IEnumerator WaitGetCoin()
    {
        yield return null;
        yield return null;
        GetReward(config8.RewardType,config8.Reward);
    }
    /// <summary>
    /// The parameter is ignored; all three mission listeners and both mission subscriptions are
    /// always removed.
    /// </summary>
    void RemoveEvent(int mission=0)
    {
        // RemoveListener on a listener that was never added does nothing, so this can run before
        // the first mission branch attaches anything.
        EventMission.evtAddGetCoin.RemoveListener(AddGetCoin);
        EventMission.evtAddEggCount.RemoveListener(AddEggCount);
        EventMission.evtGetSkin.RemoveListener(GetSkin);
        if (accLoginSubscription!=null)
        {
            accLoginSubscription.Dispose();
        }
        if (skinCountSubscription!=null)
        {
            skinCountSubscription.Dispose();
        }
    }

    /// <summary>
    /// Only one reward type string is paid here: it parses the reward as an int and passes it to
    /// AddCoin. Any other type pays nothing, and a non-numeric value throws FormatException.
    /// </summary>
    void GetReward(string rewardType, string rewardValue)
    {
        if (rewardType == "金币")
        {
            GlobalPersistanceData.AddCoin(int.Parse(rewardValue));
        }
    }
}
