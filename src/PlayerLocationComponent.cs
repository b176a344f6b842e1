/*
 * Holds an entity's current map cell coordinates as a Vector2, replaced by PlayerSignSystem on
 * cell changes.
 */
using Entitas;
using UnityEngine;

 public class PlayerLocationComponent : IComponent
 {
     public Vector2 value;
 }
