/*
 * Static UnityEvent hubs that pass UI signals between components without direct references. Each
 * nested class fixes a generic UnityEvent to its argument types so it can be instantiated. The
 * paired static field is the one shared instance that listeners add to and callers invoke.
 * Listeners stay registered until they are removed, so a listening component has to remove its
 * handler when it is destroyed, as VipBuyUICtrl does with evtVipBuyShow.
 */
using UnityEngine;
using UnityEngine.Events;
using DarkTonic.MasterAudio;

public class UIEvent
{
	public class EventShowHeadSkin: UnityEvent<bool>{}
	public static EventShowHeadSkin evtShowHeadSkin = new EventShowHeadSkin();

	public class EventShowAreaSkin: UnityEvent<bool>{}
	public static EventShowAreaSkin evtShowAreaSkin = new EventShowAreaSkin();

	public class EventShowPathSkin: UnityEvent<bool>{}
	public static EventShowPathSkin evtShowPathSkin = new EventShowPathSkin();

	public class EventRevivePanel: UnityEvent<bool>{}
	public static EventRevivePanel evtRevivePanel = new EventRevivePanel();

	public class EventGameOverPanel: UnityEvent<bool>{}
	public static EventGameOverPanel evtGameOverPanel = new EventGameOverPanel();

	public class EventGetGiftStatu: UnityEvent<bool>{ };
	public static EventGetGiftStatu evtGetGiftStatu = new EventGetGiftStatu();

	public class GiftEvent: UnityEvent<int>{ };
	public static GiftEvent evtGift = new GiftEvent();

	public class BeginBtnEvent : UnityEvent<bool, bool>{ };
	public static BeginBtnEvent evtBeginbtn = new BeginBtnEvent();

	public class EventSkinDemoStatu: UnityEvent<int, bool>{ };
	public static EventSkinDemoStatu evtSkinDemoStatu = new EventSkinDemoStatu();

	public class SkinDemoBuyEvent: UnityEvent<bool>{ };
	public static SkinDemoBuyEvent evtSkinDemoBuy = new SkinDemoBuyEvent();

	public class EventTwistEggVideo: UnityEvent<bool>{}
	public static EventTwistEggVideo evtTwistEggVideo = new EventTwistEggVideo();

	public class EventShowSignRewar: UnityEvent{};
	public static EventShowSignRewar evtShowSignRewar = new EventShowSignRewar();

	/// <summary>
	/// VipBuyUICtrl invokes this with true after a successful subscription purchase.
	/// </summary>
	public class EventNoAdsRestore: UnityEvent<bool>{};
	public static EventNoAdsRestore evtNoAdsRestore = new EventNoAdsRestore();

	public class EventSubscribeSwitch: UnityEvent<bool>{};
	public static EventSubscribeSwitch evtSubscribeSwitch = new EventSubscribeSwitch();


	/// <summary>
	/// Parameterless request to open the purchase panel; VipBuyUICtrl.Show ignores it once
	/// IsSubscribeOpen is above 0.
	/// </summary>
	public class EventVipBuyShow:UnityEvent{};
	public static EventVipBuyShow evtVipBuyShow = new EventVipBuyShow();
}
