/*
 * Holds the speed that PlayerMoveSystem multiplies by direction and frame time.
 */
using UnityEngine;
using Entitas;

 [Game]
public class SpeedComponent : IComponent
{
    public float speed;
}
