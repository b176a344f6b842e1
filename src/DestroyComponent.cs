/*
 * Flag with no data; setting it triggers both destroy systems.
 */
using Entitas;
using Entitas.CodeGeneration.Attributes;
using UnityEngine;

[Game]
public class DestroyComponent : IComponent
{

}
