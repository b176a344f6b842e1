/*
 * Entitas component holding the Mesh that CreateMapSystem draws each tile with.
 */
using Entitas;
using UnityEngine;

[Game]
public class MeshComponent : IComponent {

	public Mesh value;
}
