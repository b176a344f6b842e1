/*
 * Gas length, shrunk each moving frame by GasActionSystem.
 */
using Entitas;

[Game]
public class GasCurLengthComponent : IComponent
{
    public float gasCurLength;
}
