/*
 * Think interval reloaded into AICurrentTick; also subtracted from the respawn wait.
 */
using Entitas;

[Game]
public class AITick : IComponent
{
    public float value;
}
