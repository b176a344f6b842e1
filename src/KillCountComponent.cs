/*
 * Game-context component holding one integer kill count.
 */
using Entitas;
using Entitas.CodeGeneration.Attributes;

[Game]
public class KillCountComponent : IComponent
{
    public int value;
}
