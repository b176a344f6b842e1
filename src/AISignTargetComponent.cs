/*
 * Game component holding a single Vector2 value.
 */
using Entitas;
using UnityEngine;

[Game]
public class AISignTargetComponent : IComponent
{
    public Vector2 value;
}
