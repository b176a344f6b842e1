/*
 * Entitas Game component holding the AI entity's current AIActionType state.
 */
using Entitas;

[Game]
public class AIActionComponent : IComponent
{
    public AIActionType value;
}
