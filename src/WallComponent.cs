using Entitas;

/// <summary>
/// Flag component marking the wall entity that CreateWallSystem draws.
/// </summary>
[Game]
public class WallComponent : IComponent
{
}
