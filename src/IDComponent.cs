/*
 * Game-context integer ID, indexed so entities can be looked up by it.
 */
using Entitas;
using Entitas.CodeGeneration.Attributes;

[Game]
public class IDComponent : IComponent
{
    [EntityIndex]
    public int id;
}
