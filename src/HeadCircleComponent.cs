/*
 * Entitas Game-context component holding one Material, stored as its single value.
 */
using Entitas;
using UnityEngine;

[Game]
public class HeadCircleComponent : IComponent {

	public Material value;

}
