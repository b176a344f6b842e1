/*
 * Fraction of length kept after a move phase, drawn per stage.
 */
using Entitas;

[Game]
public class GasScaleComponent : IComponent {
    public float scaleComponent;
}
