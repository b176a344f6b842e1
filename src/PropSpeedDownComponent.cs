/*
 * Entitas component in the Game context holding an int, two floats and a list of game entities.
 */
using Entitas;
using System.Collections.Generic;

[Game]
public class PropSpeedDownComponent : IComponent
{
    public int holdOnTime;
    public float downSpeed;
    public float radius;

    public List<GameEntity> otherEntites;
}
