/*
 * Game component holding a single float value.
 */
using Entitas;
using UnityEngine;
using UnityEngine.Serialization;

[Game]
public class CameraAComponent:IComponent
{
    public float value;
}
