/*
 * Holds the trail radius that widens PlayerSignSystem's marking distance.
 */
using Entitas;
using UnityEngine;
using DG.Tweening;
[Game]
public class TrailRadiusComponent : IComponent
{
    public float value;
}
