/*
 * Game component holding four Vector3 bounds: minX, maxX, minY and maxY.
 */
using Entitas;
using UnityEngine;

[Game]
public class CameraBoundaryComponent : IComponent
{
    public Vector3 minX;
    public Vector3 maxX;
    public Vector3 minY;
    public Vector3 maxY;
}
