using UnityEngine;
using UnityEngine.Events;

/// <summary>
/// 获取随机点成功事件
/// </summary>
public class GetRandomPositionSuccess : UnityEvent<string, Map>
{
}
