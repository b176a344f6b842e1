/*
 * Game component pairing an integer value with a Unity Sprite; plain data only.
 */
using Entitas;
using UnityEngine;
using DG.Tweening;
[Game]
public class PathIDComponent : IComponent
{
    public int value;
    public Sprite sprite;
}
