/*
 * Entitas game component holding a single integer id, with no behaviour.
 */
using UnityEngine;
using Entitas;

 [Game]
public class PathColorComponent : IComponent
{
    public int id;
}
