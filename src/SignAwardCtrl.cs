/*
 * Shows a row of daily sign-in rewards whose data lives in GlobalPersistanceData, indexed in step
 * with signList. Start first makes sure some slot is dated today (SetDateTime), then Init fills
 * each slot's icon and text from its award type and makes the slot dated today claimable. Claiming
 * through OnBtnClick grants coins or unlocks a skin, marks the slot received and runs Init again
 * to refresh the row. A static instance lets Show and Hide be called without a reference.
 */
using DG.Tweening;
using System;
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class SignAwardCtrl : MonoBehaviour {


    /// <summary>
    /// Set in Awake, so the static Show and Hide work only after this object has woken.
    /// </summary>
    public static SignAwardCtrl instance;
    public List<SignItemCtrl> signList;
    public List<Sprite> skinSpritList;
    public Sprite CoinSprit;
    public CanvasGroup cg;
    public Button GetBtn;
    public Button OpenBtn;
    public Button CloseBtn;
    public Image pointImage;

    void Awake()
    {
        instance = this;
    }

    void Start()
    {
        AddEvent();
        SetDateTime();
        Init();
        UIEvent.evtShowSignRewar.AddListener(() => { Show(); });
    }

    /// <summary>
    /// Returns the sprite whose name equals id, otherwise a new empty sprite.
    /// </summary>
    Sprite GetSkinIcon(string id)
    {
        Sprite sprite = new Sprite();
        for (int i = 0; i < skinSpritList.Count; i++)
        {
            if (skinSpritList[i].name == id)
            {
                sprite = skinSpritList[i];
                break;
            }
        }
        return sprite;
    }

    void Init()
    {
        // The claim button and the red dot start hidden, and only a claimable slot dated today
        // turns them on below.
        GetBtn.interactable = false;
        GetBtn.gameObject.SetActive(false);
        pointImage.enabled = false;
        // Each index i is also read from GlobalPersistanceData, so the stored award list needs at
        // least as many entries as signList.
        for (int i = 0; i < signList.Count; i++)
        {
            switch (GlobalPersistanceData.GetSignAward(i).awardType)
            {
                case AwardType.None:
                    break;
                case AwardType.Coin:
                    {
                        signList[i].GoodImage.sprite = CoinSprit;
                        signList[i].GoodImage.SetNativeSize();
                        signList[i].describText.GetComponent<TextViewCtrl>().enabled = false;
                        signList[i].describText.text = GlobalPersistanceData.GetSignAward(i).awardNum.ToString();
                        signList[i].awardNum = GlobalPersistanceData.GetSignAward(i).awardNum;
                        break;
                    }
                case AwardType.HeadSkin:
                    {
                        signList[i].GoodImage.sprite = GetSkinIcon(GlobalPersistanceData.GetSignAward(i).awardNum.ToString());
                        signList[i].GoodImage.SetNativeSize();
                        // An award number whose first digit is 3 has its icon halved after
                        // SetNativeSize, so 3005 shows at half its native width and height.
                        if (GlobalPersistanceData.GetSignAward(i).awardNum.ToString().Substring(0, 1) == "3")
                        {
                            Vector2 size = signList[i].GoodImage.rectTransform.sizeDelta;
                            signList[i].GoodImage.rectTransform.sizeDelta = size / 2;
                        }
                        signList[i].awardNum = GlobalPersistanceData.GetSignAward(i).awardNum;
                        signList[i].describText.GetComponent<TextViewCtrl>().enabled = true;
                        // For skin awards, the description shows localized text 70 through
                        // TextViewCtrl rather than a number.
                        signList[i].describText.GetComponent<TextViewCtrl>().SetID(70);
                        break;
                    }
                default:
                    break;
            }
            // Exact equality with DateTime.Today, whose time of day is zero, so stored dates must
            // also be at midnight, which SetDateTime ensures.
            if (DateTime.Today == GlobalPersistanceData.GetSignAward(i).datetime)
            {
                // A slot dated today that is unfinished or finished but not yet received becomes
                // Finished and claimable. Listeners are replaced so the button claims only this
                // slot, and copying i into slot keeps the lambda from seeing later values of the
                // loop variable.
                if (GlobalPersistanceData.GetSignRecieveStatu(i) == RecieveStatu.DontFinish || GlobalPersistanceData.GetSignRecieveStatu(i) == RecieveStatu.Finished)
                {
                    GlobalPersistanceData.SetSignRecieveStatu(i, RecieveStatu.Finished);
                    GetBtn.interactable = true;
                    GetBtn.gameObject.SetActive(true);
                    GetBtn.onClick.RemoveAllListeners();
                    int slot = i;
                    GetBtn.onClick.AddListener(() => { OnBtnClick(slot); });
                    pointImage.enabled = true;
                }
            }

            // DontFinish shows the mask, Finished shows neither the mask nor the check mark, and
            // Recieved shows the check mark.
            switch (GlobalPersistanceData.GetSignRecieveStatu(i))
            {
                case RecieveStatu.None:
                    break;
                case RecieveStatu.DontFinish:
                    signList[i].Mask.enabled = true;
                    signList[i].GouGouImage.enabled = false; break;
                case RecieveStatu.Finished:
                    signList[i].Mask.enabled = false;
                    signList[i].GouGouImage.enabled = false; break;
                case RecieveStatu.Recieved:
                    signList[i].Mask.enabled = false;
                    signList[i].GouGouImage.enabled = true; break;
                default:
                    break;
            }
        }

    }

    void OnBtnClick(int i)
    {
        GA_Ctrl.GA_EVENT("HomeScreen", "Signin", true);
        switch (GlobalPersistanceData.GetSignAward(i).awardType)
        {
            case AwardType.None:
                break;
            case AwardType.Coin:
                {
                    GlobalPersistanceData.AddCoin(signList[i].awardNum);
                    break;

                }
            case AwardType.HeadSkin:
                {
                    GlobalPersistanceData.UnLockSkin(signList[i].awardNum);
                    break;
                }
            default:
                break;
        }
        // Marking the slot Recieved before Init means Init's today check no longer matches it, so
        // the button stays hidden.
        GlobalPersistanceData.SetSignRecieveStatu(i, RecieveStatu.Recieved);
        pointImage.enabled = false;
        Init();
    }


    /// <summary>
    /// If no slot is dated today, gives today's date to the first slot not yet received; if every
    /// slot is received, nothing changes. Example: slots 0 and 1 are received and slot 2 is not, so
    /// slot 2 gets today's date and Init offers it.
    /// </summary>
    void SetDateTime()
    {
        bool hasTodaySlot = false;
        for (int i = 0; i < GlobalPersistanceData.Instance.SignAwardList.Count; i++)
        {
            if (GlobalPersistanceData.Instance.SignAwardList[i].datetime == DateTime.Today)
            {
                hasTodaySlot = true;
                break;
            }
        }
        if (!hasTodaySlot)
        {
            for (int i = 0; i < GlobalPersistanceData.Instance.SignAwardList.Count; i++)
            {
                if (GlobalPersistanceData.GetSignRecieveStatu(i) != RecieveStatu.Recieved ){
                    GlobalPersistanceData.SetSignDateTime(i, DateTime.Today);
                    break;
                }
            }
        }
    }

    void OnDestroy()
    {
        RemoveEvent();
    }
    public static void Show()
    {
        instance.cg.DOFade(1, 0.5f);
        instance.cg.blocksRaycasts = true;
        instance.cg.interactable = true;
        NotificationTools.Tools.Init();
        // Clearing the event's listeners means the automatic open set up in Start happens at most
        // once.
        UIEvent.evtShowSignRewar.RemoveAllListeners();
    }
    public static void Hide()
    {
        instance.cg.DOKill();
        instance.cg.alpha = 0;
        instance.cg.blocksRaycasts = false;
        instance.cg.interactable = false;
    }

    private void AddEvent()
    {
        OpenBtn.onClick.AddListener(Show);
        CloseBtn.onClick.AddListener(Hide);
    }
    private void RemoveEvent()
    {
        OpenBtn.onClick.RemoveListener(Show);
        CloseBtn.onClick.RemoveListener(Hide);
        UIEvent.evtShowSignRewar.RemoveAllListeners();
    }
}
