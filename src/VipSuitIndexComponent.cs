/*
 * Single integer component with no context attribute.
 */
using Entitas;

public class VipSuitIndexComponent : IComponent
{
    public int value;
}
