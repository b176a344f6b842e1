/*
 * Game component holding a single boolean value, with no behaviour.
 */
using UnityEngine;
using Entitas;

[Game]
public class PlayerUpdateCaptureComponent : IComponent
{
    public bool value;
}
