/*
 * Entitas component holding a world position, also read by the camera.
 */
using Entitas;
using UnityEngine;

[Game]
public class PositionComponent : IComponent {

	public Vector3 value;
}
