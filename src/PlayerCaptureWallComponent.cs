/*
 * Game-context Entitas component holding a list of Vector2 values.
 */
using Entitas;
using Entitas.CodeGeneration.Attributes;
using System.Collections.Generic;
using UnityEngine;

[Game]
public class PlayerCaptureWallComponent : IComponent
{
    public List<Vector2> value;
}
