/*
 * When true, GasActionSystem resets its phase counters and clears it.
 */
using Entitas;

[Game]
public class GasRestartComponent : IComponent {
    public bool restart;
}
