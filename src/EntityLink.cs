/*
 * Links a scene object to the game entity it represents.
 */
using UnityEngine;

public class EntityLink : MonoBehaviour {

	public GameEntity entity;
	
}
