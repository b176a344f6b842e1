/*
 * Countdown AISystem decrements each Execute; at zero or below the AI thinks.
 */
using Entitas;

[Game]
public class AICurrentTick:IComponent
{
    public float value;
}
