/*
 * Set by AISystem one tile past a sign; reached within one tile per axis.
 */
using Entitas;
using UnityEngine;

[Game]
public class AITargetComponent : IComponent
{
    public Vector2 value;
}
