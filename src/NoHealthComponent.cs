/*
 * Death flag; true disables the local joystick and triggers NoHealthSystem.
 */
using Entitas;
using Entitas.CodeGeneration.Attributes;

[Game]
public class NoHealthComponent : IComponent
{
    public bool noHealth;
}
