/*
 * Game-context Entitas component that holds one array of ints.
 */
using Entitas;
using Entitas.CodeGeneration.Attributes;

[Game]
public class CaptureComponent : IComponent
{
    public int[] value;
}
