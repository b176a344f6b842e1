/*
 * Entitas Game-context component holding one integer length value.
 */
using Entitas;

[Game]
public class LengthComponent : IComponent {

	public int value;

}
