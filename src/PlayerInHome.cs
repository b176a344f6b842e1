/*
 * Boolean flag that PlayerSignSystem sets true on the player's own captured cells and false on
 * leaving them.
 */
using Entitas;
using UnityEngine;

[Game]
public class PlayerInHome : IComponent
{
    public bool value;
}
