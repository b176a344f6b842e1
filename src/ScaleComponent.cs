/*
 * Entitas component holding a 2D scale, which CreateMapSystem uses as tile spacing and size.
 */
using Entitas;
using UnityEngine;

[Game]
public class ScaleComponent : IComponent {

	public Vector2 value;
}
