/*
 * Seconds left in the move phase, lowered once per second.
 */
using Entitas;

[Game]
public class GasMoveTimeComponent : IComponent {
    public int moveTimeComponent;
}
