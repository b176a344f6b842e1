/*
 * Game-context component that links an entity to a Unity GameObject.
 */
using Entitas;
using Entitas.CodeGeneration.Attributes;
using UnityEngine;

[Game]
public class GameObjectComponent : IComponent
{
    public GameObject value;
}
