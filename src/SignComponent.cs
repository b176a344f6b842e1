/*
 * Declares sign components: a four-point bounding box read by its extreme coordinates, float and
 * int arrays, and a count.
 */
using UnityEngine;
using Entitas;
using Entitas.CodeGeneration.Attributes;
using System;

[Game]
public class SignBoundaryComponent : IComponent {
    public Vector2 maxX, minX;
    public Vector2 maxY, minY;
}
[Game]
public class SignValueComponent:IComponent{
 public float[] value;
}

public class SignComponent:IComponent{
 [NonSerialized]
 public int []value;
}
public class SignCountComponent:IComponent{
    public int value;
}
