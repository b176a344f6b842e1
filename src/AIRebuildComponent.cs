/*
 * Flag AISystem raises once a dead AI's respawn wait has run out.
 */
using Entitas;

[Game]
public class AIRebuildComponent : IComponent
{
}
