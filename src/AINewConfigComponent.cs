/// <summary>
/// Stores per-entity values (distances, times, an angle, a size and one flag) as public fields of
/// an Entitas component in the Game context; it holds no logic of its own.
/// </summary>
[Game]
public class AINewConfigComponent : Entitas.IComponent
{
    public float signCount;
    public float signAttackDistance;
    public float signMoveBack;
    public float captureDistance;
    public float captureEscapeDistance;
    public float captureMoveBack;
    public float moveMinDistance;
    public float moveMaxDistance;
    public float waitTime;
    public float currentWaitTime;
    public bool gotoPlayer;
    public float size;
    public float aiSignDistance;
    public float aiSignAngle;
}
