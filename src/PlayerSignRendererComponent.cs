/*
 * Holds the same kind of draw parameters as the capture renderer: mesh, material, depth, angle,
 * alpha and scale.
 */
using Entitas;
using UnityEngine;
using DG.Tweening;
[Game]
public class PlayerSignRendererComponent : IComponent
{
    public Mesh mesh;
    public Material mat;
    public int depth;
    public int angle;
    public float alpha;
    public Vector2 scale;
}
