/*
 * False during the static phase, true once the move phase starts.
 */
using Entitas;

[Game]
public class GasStateComponent : IComponent {
    public bool isMove;
}
