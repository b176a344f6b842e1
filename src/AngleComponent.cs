/*
 * Entitas Game-context component holding one float angle, truncated to int when drawn.
 */
using Entitas;

[Game]
public class AngleComponent : IComponent {

	public float value;

}
