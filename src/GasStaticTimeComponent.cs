/*
 * Seconds left in the static phase, lowered once per second.
 */
using Entitas;

[Game]
public class GasStaticTimeComponent : IComponent {
    public int staticTimeComponent;
}
