/*
 * Keeps a prop's GameObject tied to its Entitas entity. OnEnable waits 0.1 seconds and then links
 * the entity found on the GameObject. The group handlers added in Start and removed in OnDestroy
 * fire for every prop, so each one acts only on the linked entity. Position updates move the
 * transform with z fixed at 1.5, and direction requests are applied at once.
 */
using UnityEngine;
using System.Collections;

public class PropCtrl : MonoBehaviour {
	private Contexts ctx;
	private GameEntity entity;
	private Vector3 pos;

	public PropType type;


	void Start () {
		ctx = Contexts.sharedInstance;

		ctx.game.GetGroup (GameMatcher.AllOf (GameMatcher.Prop, GameMatcher.Position)).OnEntityUpdated += MoveUpdate;
		ctx.game.GetGroup(GameMatcher.AllOf(GameMatcher.Prop, GameMatcher.NextDirection)).OnEntityUpdated += DireUpdate;
	}

	void OnEnable(){
		StartCoroutine (EntityLink ());
	}

	private IEnumerator EntityLink(){
		yield return new WaitForSeconds (0.1f);
		entity = this.gameObject.GetEntity ();
	}

	void MoveUpdate (Entitas.IGroup<GameEntity> group, GameEntity entity, int index, Entitas.IComponent previousComponent, Entitas.IComponent newComponent)
	{
		if (entity == this.entity) {
			pos = entity.position.value;
			pos.z = 1.5f;
			this.transform.position = pos;
			//限制墙内刷新,捡到个游戏结束了,还在刷的话会报错
			if (!MapTools.instance.inWall (pos + entity.direction.dirc, 1f)) {
				entity.ReplaceNextDirection (GetRandomDirt (entity.direction.dirc));
			}
		}
	}

	void DireUpdate (Entitas.IGroup<GameEntity> group, GameEntity entity, int index, Entitas.IComponent previousComponent, Entitas.IComponent newComponent)
	{
		if (entity == this.entity) {
			entity.ReplaceDirection (entity.nextDirection.nextDirc);
		}
	}

	private Vector2 GetRandomDirt(Vector2 inDirt, int randomAngle = 10)
	{
		return -inDirt;
	}

	void OnDestroy()
	{
		ctx.game.GetGroup (GameMatcher.AllOf (GameMatcher.Prop, GameMatcher.Position)).OnEntityUpdated -= MoveUpdate;
		ctx.game.GetGroup(GameMatcher.AllOf(GameMatcher.Prop, GameMatcher.NextDirection)).OnEntityUpdated -= DireUpdate;
	}
}
