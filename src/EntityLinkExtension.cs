using UnityEngine;

/// <summary>
/// Links a scene object to the GameEntity it stands for, through its EntityLink.
/// </summary>
public static class EntityLinkExtension {

	/// <summary>
	/// The linked entity, or null when nothing is linked.
	/// </summary>
	public static GameEntity GetEntity(this GameObject gameObject) {
		EntityLink link = gameObject.GetComponent<EntityLink>();
		return link != null ? link.entity : null;
	}

	/// <summary>
	/// Also gives the entity its GameObject component, through which DestroyGameObjectSystem and
	/// PoolSystem release the object with the entity.
	/// </summary>
	public static void LinkEntity(this GameObject gameObject, GameEntity entity) {
		EntityLink link = gameObject.GetComponent<EntityLink>();
		if (link == null) {
			link = gameObject.AddComponent<EntityLink>();
		}
		link.entity = entity;
		entity.AddGameObject(gameObject);
	}
}
