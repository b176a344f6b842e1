/*
 * Empty flag component; AISystem reads it as isAI to select bot players.
 */
using Entitas;

[Game]
public class AIComponent : IComponent
{
    
}
