/*
 * Current gas stage number, advanced after each move phase.
 */
using Entitas;

[Game]
public class GasIndexComponent : IComponent {
    public int Index;
}
