/*
 * Steering flag; input only steers while it is true, and NoHealthSystem clears it.
 */
using Entitas;
using Entitas.CodeGeneration.Attributes;

[Game]
public class MoveComponent : IComponent
{
    public bool value;
}
