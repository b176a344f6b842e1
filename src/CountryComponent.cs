/*
 * Entitas component that stores one integer country value for an entity.
 */
using Entitas;
using Entitas.CodeGeneration.Attributes;

public class CountryComponent : IComponent
{

    public int country;
}
