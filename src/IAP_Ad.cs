/*
 * Connects ad results to in-game rewards. ADPlaySuccess and ADPlayFailed unmute all audio, then
 * resolve the oldest pending AdCallback in callbackList by calling Done or Failed and removing it,
 * so callbacks are answered first in, first out. The AdCallback subclasses turn each outcome into
 * coins, skin unlocks, revives, mission skips or UI events. A reactive flag tracks whether a
 * rewarded video can play, and RmInterAds advances a stage stored in PlayerPrefs.
 */
using System;
using DarkTonic.MasterAudio;
using UnityEngine;
using System.Collections.Generic;
using UniRx;

public class IAP_Ad

{
    /// <summary>
    /// Subscribers can observe this to follow whether a rewarded video is ready; it starts false
    /// until SetIsVideoADPlayable is called.
    /// </summary>
    public static ReactiveProperty<bool> IsVideoADPlayable = new ReactiveProperty<bool>(false);

    public static void SetIsVideoADPlayable(bool Playable)
    {
        IsVideoADPlayable.Value = Playable;
    }
    
    /// <summary>
    /// Base for per-ad result handlers; both hooks do nothing by default, so subclasses override
    /// only the outcomes they need.
    /// </summary>
    public class AdCallback
    {
        public virtual void Done()
        {
            
        }

        public virtual void Failed()
        {
            
        }
    }

    /// <summary>
    /// Pending callbacks in order; index 0 is the one resolved by the next success or failure
    /// report.
    /// </summary>
    private static List<AdCallback> callbackList=new List<AdCallback>();

    /// <summary>
    /// Passes the action to AdMgr.Instance unchanged; the bool it receives comes from there.
    /// </summary>
    public static void ShowInterAd(Action<bool> interAction)
    {
        AdMgr.Instance.ShowInterstitialChange(interAction);
    }
    public static void ADPlaySuccess()
    {
        Debug.Log("play success enter reward");
        MusicCtrl.UnMute();
        // Done runs before RemoveAt, so if Done throws, the entry stays at the head of the queue
        // and is resolved again by the next report; with an empty queue only the unmute and log
        // happen.
        if (callbackList.Count > 0)
        {
            Debug.Log("play success enter reward2");
            callbackList[0].Done();
            callbackList.RemoveAt(0);
        }
    }

    /// <summary>
    /// Mirrors ADPlaySuccess but calls Failed on the oldest callback.
    /// </summary>
    public static void ADPlayFailed()
    {
        MusicCtrl.UnMute();
        if (callbackList.Count > 0)
        {
            callbackList[0].Failed();
            callbackList.RemoveAt(0);
        }
    }

    /// <summary>
    /// Advances a PlayerPrefs stage from 0 (the GetInt default) to 1 to 2, and stage 2 is final and
    /// returns at once. Coins above 1 jump straight to 2; otherwise each call moves one stage. For
    /// example, coins 0.5 twice goes 0 to 1 to 2, coins 1.5 once goes to 2, and exactly 1 counts as
    /// not above.
    /// </summary>
    public static void RmInterAds(double coins)
    {
        if (PlayerPrefs.GetInt("RmInterAds") == 2)
        {
            return;
        }

        if (coins > 1d)
        {
            PlayerPrefs.SetInt("RmInterAds", 2);
        }
        else
        {
            if (PlayerPrefs.GetInt("RmInterAds") == 1)
            {
                PlayerPrefs.SetInt("RmInterAds", 2);
            }
            else
            {
                PlayerPrefs.SetInt("RmInterAds", 1);
            }
        }
    }

    public static void BuyFailed(string id)
    {
        
    }
    
    /// <summary>
    /// Unlocks skin id only when the ad completes; failure changes nothing.
    /// </summary>
    public class AdCallbackSkin : AdCallback
    {
        int id;

        public AdCallbackSkin(int id)
        {
            this.id = id;
        }

        public override void Done()
        {

            GlobalPersistanceData.UnLockSkin(id);
        }

        public override void Failed()
        {
        }
    }

    /// <summary>
    /// Grants Count coins only on completion; failure only logs.
    /// </summary>
    public class AdCallbackCoin : AdCallback
    {
        int Count;
        public string GoodName;
        public AdCallbackCoin(int count,String goodName)
        {
            Count = count;
            GoodName = goodName;
        }

        public override void Done()
        {
            GlobalPersistanceData.AddCoin(Count);
            Debug.LogError("看完广告了增加金币"+Count);
        }

        public override void Failed()
        {
            Debug.LogError("看广告失败了，没有金币");
        }
    }
    
    /// <summary>
    /// Adds no coins in this method. It reports the gift result to analytics and sends
    /// evtGetGiftStatu false on success and true on failure.
    /// </summary>
    public class AdCallbackGiftCoin : AdCallback
    {
        int Count;

        public AdCallbackGiftCoin(int count)
        {
            Count = count;
        }

        public override void Done()
        {
            Debug.LogError("看完广告了增加金币"+Count);
            GA_Ctrl.GA_EVENT("HomeScreen","Gift",true);
            UIEvent.evtGetGiftStatu.Invoke(false);
        }

        public override void Failed()
        {
            GA_Ctrl.GA_EVENT("HomeScreen","Gift",false);
            UIEvent.evtGetGiftStatu.Invoke(true);
            Debug.LogError("看广告失败了，没有金币");
        }
    }
    
    /// <summary>
    /// Adds Count exactly as given, so the caller decides the extra amount; success also logs an
    /// analytics click.
    /// </summary>
    public class AdCallbackDoubleCoin : AdCallback
    {
        int Count;

        public AdCallbackDoubleCoin(int count)
        {
            Count = count;
        }

        public override void Done()
        {
            GlobalPersistanceData.AddCoin(Count);
            Debug.LogError("看完广告了增加双倍金币"+Count);
            GA_Ctrl.GA_EVENT("SettlementScreen", "SettlementexperiencegiftClick", true);
        }

        public override void Failed()
        {
            Debug.LogError("广告呢？？");
        }
    }
    
    /// <summary>
    /// Steers game state: a finished ad sends reviveToGame, and a failed one sends gotoGameOverUI.
    /// </summary>
    public class AdCallbackRevive : AdCallback
    {

        public AdCallbackRevive()
        {
            
        }

        public override void Done()
        {
            GameEvent.evtGameCtrl.Invoke(GameStatusType.reviveToGame);
            Debug.LogError("复活成功");
        }

        public override void Failed()
        {
            GameEvent.evtGameCtrl.Invoke(GameStatusType.gotoGameOverUI);
            Debug.LogError("复活失败");
        }
    }
    
    /// <summary>
    /// Skips the mission only on success; failure only logs.
    /// </summary>
    public class AdCallbackSkipMission : AdCallback
    {

        public AdCallbackSkipMission()
        {
            
        }

        public override void Done()
        {
            GlobalPersistanceData.SkipMission();
        }

        public override void Failed()
        {        
            Debug.LogError("跳过任务的广告呢？？");

        }
    }
    
    /// <summary>
    /// Sends the stored from value back through evtSkinDemoStatu with the outcome, so the listener
    /// can tell which request is being answered.
    /// </summary>
    public class AdCallbackSkinDemoPlay : AdCallback
    {
        int from;
        public AdCallbackSkinDemoPlay(int from)
        {
            this.from = from;
        }

        public override void Done()
        {
            UIEvent.evtSkinDemoStatu.Invoke(from,true);
            Debug.LogError("可以试用皮肤成功");
        }

        public override void Failed()
        {
            UIEvent.evtSkinDemoStatu.Invoke(from,false);
            Debug.LogError("试用皮肤失败");
        }
    }
    
    /// <summary>
    /// Reports the outcome through evtTwistEggVideo: true on success, false on failure.
    /// </summary>
    public class AdCallbackEggTwistPlay : AdCallback
    {
        public AdCallbackEggTwistPlay()
        {
        }

        public override void Done()
        {
            UIEvent.evtTwistEggVideo.Invoke(true);
            Debug.LogError("可以试用皮肤成功");
        }

        public override void Failed()
        {
            UIEvent.evtTwistEggVideo.Invoke(false);
            Debug.LogError("试用皮肤失败");
        }
    }
}
