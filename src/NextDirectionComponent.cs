/*
 * Direction requested by input; NextDirectionSystem copies it into Direction.
 */
using Entitas;
using Entitas.CodeGeneration.Attributes;
using UnityEngine;

[Game]
public class NextDirectionComponent : IComponent
{
    public Vector3 nextDirc;
}
