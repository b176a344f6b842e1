/*
 * Entitas game component holding four Vector2 extremes, the largest and smallest along x and along
 * y.
 */
using UnityEngine;
using Entitas;

[Game]
public class CaptureBoundaryComponent : IComponent
{
    public Vector2 maxX;
    public Vector2 minX;
    public Vector2 maxY;
    public Vector2 minY;
}
