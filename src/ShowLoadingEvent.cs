using UnityEngine;
using UnityEngine.Events;

/// <summary>
/// 游戏进度条事件
/// </summary>
public class ShowLoadingEvent : UnityEvent<GameStatusType, bool>
{
}
