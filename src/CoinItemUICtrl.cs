/*
 * Handles one shop button, configured by awardNum. The value -1 plays a rewarded ad worth 100
 * coins, 0 to 4 buy a coin pack, and 5 and above buy a gift pack through the IAP controller. Start
 * loads the price label from the shop configuration and hooks up the click handler. When the
 * configured type does not match its branch, a click does nothing.
 */
using UnityEngine;
using UnityEngine.UI;
using Entitas;
using UniRx;
using System;

public class CoinItemUICtrl : MonoBehaviour
{
    public Button CoinBtn;
    public Text countText;
    public Text priaceText;
    public int awardNum;

    void Start()
    {
        Init();
        Action();
    }

    void Init()
    {
        // The price label is set only for non-negative awardNum values that have a "shop"
        // configuration entry; the ad button keeps its Inspector text.
        if (awardNum >= 0)
        {
            string index = awardNum.ToString();
            index = "shop" + index;
            if (MyinfoData.getShopConfigure(index) != null)
            {
                priaceText.text = MyinfoData.getShopConfigure(index).HowMuch;
            }
        }
    }
    void Action()
    {
        CoinBtn.onClick.AddListener(() => { Show(); });
    }

    void Show()
    {
        Debug.LogError("awardNum = " + awardNum);
        if (awardNum == -1)
        {
            AdMgr.Instance.ShowReward((bool ret) =>
            {
                // Coins are granted only when the ad callback reports true.
                if (ret)
                {
                    GA_Ctrl.GA_EVENT("coinbuy", "videowatch", true);
                    GlobalPersistanceData.AddCoin(100);
                }
            });
            return;
        }
        string tempString = string.Empty;
        // The coin branch checks the "coin" configuration entry for type "1", even though Init
        // took the label from the "shop" entry.
        if (awardNum <= 4 && MyinfoData.getShopConfigure("coin" + awardNum.ToString()).type == "1")
        {
            // The product id is the prefix plus the pack number, so awardNum 2 buys
            // "hexsnake.coin2".
            tempString = "hexsnake.coin" + awardNum;
            GA_Ctrl.GA_EVENT(tempString, "click", true);
            Debug.Log("shop tempString = " + tempString);
            ZALNERIO.IAPCtrl.BuyProduct(tempString, delegate (bool ret)
            {
                Debug.Log("shop ret = " + ret);
                if (ret == true)
                {
                    GA_Ctrl.GA_EVENT(tempString, "success", true);
                    string temp = string.Empty;
                    // Stripping the prefix turns the product id back into the configuration key,
                    // such as "coin2", whose count string is parsed as the number of coins to add.
                    temp = tempString.Replace("hexsnake.", string.Empty);
                    Debug.Log("shop temp = " + temp);
                    switch (temp)
                    {
                        case "coin1":
                            GlobalPersistanceData.AddCoin(int.Parse(MyinfoData.getShopConfigure(temp).count));
                            break;
                        case "coin2":
                            GlobalPersistanceData.AddCoin(int.Parse(MyinfoData.getShopConfigure(temp).count));
                            break;
                        case "coin3":
                            GlobalPersistanceData.AddCoin(int.Parse(MyinfoData.getShopConfigure(temp).count));
                            break;
                        case "coin4":
                            GlobalPersistanceData.AddCoin(int.Parse(MyinfoData.getShopConfigure(temp).count));
                            break;
                        default:
                            break;
                    }
                }
            });
        }
        else if (awardNum >= 5 && MyinfoData.getShopConfigure("shop" + awardNum.ToString()).type == "2")
        {
            // Gift numbering is offset by 4, so awardNum 5 buys "hexsnake.gift1" and awardNum 7
            // buys "hexsnake.gift3".
            tempString = "hexsnake.gift" + (awardNum - 4).ToString();
            GA_Ctrl.GA_EVENT(tempString, "click", true);
            Debug.Log("shop tempString = " + tempString);
            ZALNERIO.IAPCtrl.BuyProduct(tempString, delegate (bool ret)
            {
                Debug.Log("shop ret = " + ret);
                if (ret == true)
                {
                    GA_Ctrl.GA_EVENT(tempString, "success", true);
                    string temp = string.Empty;
                    temp = tempString.Replace("hexsnake.", string.Empty);
                    Debug.Log("shop temp = " + temp);
                    switch (temp)
                    {
                        // gift1, gift2 and gift3 raise evtGift with 3, 10 and 15; any other gift
                        // number raises nothing.
                        case "gift1":
                            UIEvent.evtGift.Invoke(3);
                            break;
                        case "gift2":
                            UIEvent.evtGift.Invoke(10);
                            break;
                        case "gift3":
                            UIEvent.evtGift.Invoke(15);
                            break;
                        default:
                            break;
                    }
                }
            });
        }
    }
}
