/*
 * Game component with three float limits: maxValue, minValue and deathValue.
 */
using Entitas;
using UnityEngine;

[Game]
public class CameraDistanceComponent:IComponent
{
    public float maxValue;
    public float minValue;
    public float deathValue;
}
