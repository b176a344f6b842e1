/*
 * Base length; CurTotalLength multiplies it by the scale per stage.
 */
using Entitas;

[Game]
public class GasTotalLengthComponent : IComponent
{
    public float gasTotalLength;
}
