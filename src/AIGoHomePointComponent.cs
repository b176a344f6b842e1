/*
 * Tile AISystem steers toward for attacks, player seeking and retreats.
 */
using Entitas;

[Game]
public class AIGoHomePointComponent : IComponent
{
    public Map value;
}
