/*
 * Game component storing which AIRandomAngleType rotation sense the AI uses.
 */
using Entitas;

[Game]
public class AIAngleTypeComponent : IComponent
{
    public AIRandomAngleType value;
}
