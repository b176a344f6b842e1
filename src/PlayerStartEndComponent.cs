/*
 * Holds the start and end map cells of a player's excursion; PlayerSignSystem sets them on leaving
 * and on returning home.
 */
using UnityEngine;
using Entitas;

[Game]
public class PlayerStartEndComponent : IComponent
{
    public Vector2 startMapPosition;
    public Vector2 endMapPosition;
}
