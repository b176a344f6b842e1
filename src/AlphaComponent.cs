/*
 * Entitas Game-context component holding one float, passed as alpha when drawing.
 */
using Entitas;

[Game]
public class AlphaComponent : IComponent {

	public float value;

}
