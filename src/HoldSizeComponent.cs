/*
 * Number of cells a player holds, recounted by HoldSizeSystem.
 */
using Entitas;

[Game]
public class HoldSizeComponent : IComponent
{
    public int size;
}
