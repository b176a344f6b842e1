/*
 * Set once one player remains, which stops later gas updates.
 */
using Entitas;

[Game]
public class GasWinStateComponent : IComponent {
    public bool winState;
}
