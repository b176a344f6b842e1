/*
 * Game component holding one integer rank, with no behaviour.
 */
using UnityEngine;
using Entitas;

 [Game]
public class RankComponent : IComponent
{
    public int rank;
}
