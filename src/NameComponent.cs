/*
 * Game-context component holding an entity's name string.
 */
using Entitas;
using Entitas.CodeGeneration.Attributes;

[Game]
public class NameComponent : IComponent
{
    public string name;
}
