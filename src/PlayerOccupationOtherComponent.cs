/*
 * Game-context Entitas component holding one int; CaptureSystem sets it to the capturer's id.
 */
using Entitas;
using Entitas.CodeGeneration.Attributes;

[Game]
public class PlayerOccupationOtherComponent : IComponent
{
    public int value;
}
