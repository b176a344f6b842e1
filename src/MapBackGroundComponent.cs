/*
 * Entitas flag component with no data. CreateMapSystem draws the entities that carry it.
 */
using Entitas;

[Game]
public class MapBackGroundComponent : IComponent {

	

}
