/*
 * Game-context Entitas component holding a list of int values; CaptureSystem replaces it with its
 * own list.
 */
using Entitas;
using Entitas.CodeGeneration.Attributes;
using System.Collections.Generic;

[Game]
public class PlayerOccupationComponent : IComponent
{
    public List<int> value;
}
