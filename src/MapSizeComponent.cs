/*
 * Entitas component holding the map's two integer dimensions, used for tile counts.
 */
using Entitas;

[Game]
public class MapSizeComponent : IComponent {

	public int wight;
	public int height;

}
