/*
 * Holds static UnityEvent channels for game control, loading, random positions, capture reset,
 * coins, kill streaks and tasks. Senders call Invoke and receivers call AddListener on the same
 * shared instance.
 */
using UnityEngine;
using UnityEngine.Events;

public class GameEvent
{
    #region 游戏控制事件定义
    /// <summary>
    /// 游戏控制事件
    /// </summary>
    public class GameCtrlEvent : UnityEvent<GameStatusType>
    {
    }
    /// <summary>
    /// Static instances live for the program's lifetime, so listeners stay attached until removed
    /// with RemoveListener.
    /// </summary>
    public static GameCtrlEvent evtGameCtrl = new GameCtrlEvent();

    /// <summary>
    /// 游戏init事件
    /// </summary>
    public static UnityEvent gameinitEvt = new UnityEvent();

    /// <summary>
    /// 游戏控制延迟事件
    /// </summary>
    public static GameCtrlDelayEvent evtGameCtrlDelay = new GameCtrlDelayEvent();

    /// <summary>
    /// 游戏控制进度条事件
    /// </summary>
    public static ShowLoadingEvent evtShowLoading = new ShowLoadingEvent();

    /// <summary>
    /// 随机点获取成功事件
    /// </summary>
    public static GetRandomPositionSuccess evtGetRandomPositionSuccess = new GetRandomPositionSuccess();

    /// <summary>
    /// 重置遮罩事件
    /// </summary>
    public class ResetCapture : UnityEvent<int>
    {
    }
    public static ResetCapture evtResetCapture = new ResetCapture();

    /// <summary>
    /// 增加硬币事件
    /// </summary>
    public class AddCoinEvent : UnityEvent<int>
    {
    }
    public static AddCoinEvent evtAddCoin = new AddCoinEvent();

    /// <summary>
    /// 连杀事件
    /// </summary>
    public class LianShaEvent : UnityEvent<bool>
    {
    }
    public static LianShaEvent evtLianSha = new LianShaEvent();
    #endregion

    #region 任务控制事件定义
    /// <summary>
    /// 任务控制事件
    /// </summary>
    public class TaskCtrlEvent : UnityEvent<TaskType, int>
    {
    }
    /// <summary>
    /// Carries a task type and an integer argument to each listener.
    /// </summary>
    public static TaskCtrlEvent evtTaskCtrl = new TaskCtrlEvent();

    /// <summary>
    /// 解锁任务控制事件
    /// </summary>
    public class UnlockTaskEvent : UnityEvent<int>
    {
    }
    /// <summary>
    /// Declared as the base UnityEvent&lt;int&gt;, so callers see only that type's Invoke and
    /// AddListener.
    /// </summary>
    public static UnityEvent<int> evtUnlockTaskCtrl = new UnlockTaskEvent();
    public static UnityEvent evtUnlockSerialCtrl = new UnityEvent();
    #endregion  
}
