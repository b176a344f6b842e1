/*
 * Empty marker component; NoviceSystem processes every game entity that carries it.
 */
using UnityEngine;
using Entitas;

[Game]
public class NoviceComponent : IComponent
{

}
