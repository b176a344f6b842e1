/*
 * Empty marker component; the movement, sign and render systems build their groups on it.
 */
using UnityEngine;
using Entitas;

 [Game]
public class PlayerComponent : IComponent
{

}
