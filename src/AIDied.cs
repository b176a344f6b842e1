/*
 * Game component carrying a single bool flag named died.
 */
using Entitas;

[Game]
public class AIDied:IComponent
{
    public bool died;
}
