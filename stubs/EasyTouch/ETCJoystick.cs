// Stand-in for EasyTouch Controls' joystick (ETCJoystick) and its registry (ETCInput). The joystick
// holds its onMove (the stick's direction) and onMoveEnd events; the host steers it by invoking
// them itself, while `activated` is true. GetControlJoystick gives the joystick of that name,
// making one on its own GameObject the first time.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;

public class ETCJoystick : MonoBehaviour
{
    [Serializable]
    public class OnMoveHandler : UnityEvent<Vector2>
    {
    }

    [Serializable]
    public class OnMoveEndHandler : UnityEvent
    {
    }

    public OnMoveHandler onMove = new OnMoveHandler();

    public OnMoveEndHandler onMoveEnd = new OnMoveEndHandler();

    public bool activated { get; set; } = true;
}

public static class ETCInput
{
    static readonly Dictionary<string, ETCJoystick> joysticks = new Dictionary<string, ETCJoystick>();

    public static ETCJoystick GetControlJoystick(string ctrlName)
    {
        if (!joysticks.TryGetValue(ctrlName, out ETCJoystick joystick) || joystick == null)
        {
            joystick = new GameObject(ctrlName).AddComponent<ETCJoystick>();
            joysticks[ctrlName] = joystick;
        }
        return joystick;
    }
}
