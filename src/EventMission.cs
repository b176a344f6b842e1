/*
 * Provides static, shared UnityEvent channels for mission progress (games counted, coins gained,
 * eggs, games added and skins obtained). Publishers call Invoke with an int or a Skin, and every
 * listener added with AddListener receives that value.
 */
using DarkTonic.MasterAudio;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.UI.Extensions;
using UnityEngine.Events;
using DragonBones;
public class EventMission
{
    public class EventGameCount : UnityEvent<int>
    {

    }
    public class EventAddGetCoin:UnityEvent<int>
    {
        
    }
    public class EventAddEggCount:UnityEvent<int>
    {
        
    }
    public class EventAddGames:UnityEvent<int>
    {
        
    }
    public class EventGetSkin:UnityEvent<Skin>
    {
        
    }

    /// <summary>
    /// These static events are created once when the type loads and are never cleared here, so
    /// listeners stay attached until they are removed.
    /// </summary>
    public static EventGameCount evtAddGameCount = new EventGameCount();
    public static EventAddGetCoin evtAddGetCoin=new EventAddGetCoin();
    public static EventAddEggCount evtAddEggCount=new EventAddEggCount();
    public static EventAddGames evtAddGames=new EventAddGames();
    public static EventGetSkin evtGetSkin=new EventGetSkin();
}
