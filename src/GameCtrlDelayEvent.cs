using UnityEngine;
using UnityEngine.Events;

/// <summary>
/// 游戏控制延迟事件
/// </summary>
public class GameCtrlDelayEvent : UnityEvent<GameStatusType, float, float, GameEntity>
{
}
