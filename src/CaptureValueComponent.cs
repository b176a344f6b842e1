/*
 * Game-context Entitas component that holds one array of floats.
 */
using Entitas;
using Entitas.CodeGeneration.Attributes;

[Game]
public class CaptureValueComponent : IComponent
{
    public float[] value;
}
