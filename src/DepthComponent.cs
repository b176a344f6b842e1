/*
 * Entitas Game-context component holding one float depth, truncated to int when drawn.
 */
using Entitas;

[Game]
public class DepthComponent : IComponent {

	public float value;

}
