/*
 * Empty marker component; GasActionSystem selects gas entities by it.
 */
using Entitas;

[Game]
public class GasComponent : IComponent {
}
