/*
 * Entitas component holding the Material that CreateMapSystem draws each tile with.
 */
using Entitas;
using UnityEngine;

[Game]
public class MaterialComponent : IComponent {

	public Material value;

}
