/*
 * Game-context component holding the direction vector that NextDirectionSystem copies in from
 * NextDirection.
 */
using Entitas;
using Entitas.CodeGeneration.Attributes;
using UnityEngine;

[Game]
public class DirectionComponent : IComponent
{
    public Vector3 dirc;
}
