/*
 * Declares an empty marker component and a component holding one integer.
 */
using Entitas;
using UnityEngine;

[Game]
public class HeadTransformComponent : IComponent
{

}
public class TransformIndexComponent : IComponent
{
    public int value;
}
