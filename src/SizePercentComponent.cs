/*
 * Game component holding one float value, with no behaviour.
 */
using Entitas;
using UnityEngine;
using DG.Tweening;
[Game]
public class SizePercentComponent : IComponent
{
    public float value;
}
