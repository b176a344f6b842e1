using Entitas;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Wall cells by map position, drawn by DrawWallSystem.
/// </summary>
[Game]
public class WallCaptureComponent : IComponent
{
    public Dictionary<Vector2, Map> value;
}
