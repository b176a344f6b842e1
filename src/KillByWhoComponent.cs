/*
 * Killer's ID and name; NoHealthSystem treats killerID -1 as a wall death.
 */
using Entitas;
using Entitas.CodeGeneration.Attributes;

[Game]
public class KillByWhoComponent : IComponent
{
    public int killerID;

    public string killerName;
}
