/*
 * Stores the entity's current NoviceType stage, which NoviceSystem reads and advances.
 */
using UnityEngine;
using Entitas;

[Game]
public class NoviceTypeComponent : IComponent
{
    public NoviceType value;
}
